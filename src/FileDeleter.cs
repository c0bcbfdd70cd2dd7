/*
 * Deletes a named save file, from Application.persistentDataPath by default, and returns whether
 * there was a file to delete. A missing file is only logged.
 */
namespace FitIt3D 
{
	using System.IO;
	using UnityEngine;

	public static class FileDeleter
	{
		public static bool DeleteSaveFile(string fileName)
		{
			return DeleteSaveFile(Application.persistentDataPath, fileName);
		}

		public static bool DeleteSaveFile(string filePath, string fileName)
		{
			var deletePathName = Path.Combine(filePath, fileName);

			if (!File.Exists(deletePathName))
			{
				Debug.Log(string.Format("Error when try to delete {0} in {1}.", fileName, deletePathName));
				return false;
			}
			
			File.Delete(deletePathName);
			Debug.Log(string.Format("Deleted {0} successfully in {1}.", fileName, deletePathName));
			
			return true;
		}
			
	}
}
