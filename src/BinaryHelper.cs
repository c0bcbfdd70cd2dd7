/*
 * Saves and loads objects of any serializable type with BinaryFormatter, either to a file in a
 * given folder or from a TextAsset in the Resources folder. Each method logs through Unity's Debug
 * log instead of throwing, and returns a bool to report success. On failure the out parameter is
 * set to default(T). The stream is closed in a finally block, so it is released whether
 * serialization succeeds or fails.
 */
namespace FitIt3D 
{
	using System;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;
	using UnityEngine;

	public class BinaryHelper : ISerializeHelper
	{
		public bool TrySave<T>(string savePath, string saveName, T param) where T : new()
		{
			// Only the top-level type's [Serializable] flag is checked here. A non-serializable
			// nested field still fails later inside Serialize, and the catch below handles it.
			if (!typeof(T).IsSerializable)
			{
				Debug.LogError("Error: object should be marked as serializable first.");
				return false;
			}
			
			var savePathName = Path.Combine(savePath, saveName);
			var binaryFormatter = new BinaryFormatter();
			// FileMode.Create truncates any existing file of the same name before anything is
			// written.
			var saveFileStream = new FileStream(savePathName, FileMode.Create);
			
			try 
			{
				binaryFormatter.Serialize(saveFileStream, param);
				Debug.Log("All datas have been saved into " + savePathName);
				
				return true;
			} 
			catch (Exception exception)
			{
				Debug.LogError(string.Format("Error {0} occur when try to save into {1}", exception.Message, savePathName));

				return false;
			}
			finally
			{
				saveFileStream.Close();
			}
		}

		public bool TryResourcesLoad<T>(string loadPath, out T param) where T : new()
		{
			var loadTextAsset = Resources.Load<TextAsset>(loadPath);
			if (loadTextAsset == null)
			{
				Debug.LogError("Can't find the " + loadPath + " in the resource folder.");

				param = default(T);
				return false;
			}
			
			var binaryFormatter = new BinaryFormatter();
			// The asset's raw bytes are wrapped in a memory stream, so the same deserializer reads
			// Resources data and files alike.
			var loadFileStream = new MemoryStream(loadTextAsset.bytes);
			
			try
			{
				param = (T)binaryFormatter.Deserialize(loadFileStream);
				return true;
			}
			catch (Exception exception)
			{
				Debug.LogError(string.Format("Error {0} occur when try to load {1} from the resource folder", exception.Message, loadPath));
				param = default(T);
				return false;
			}
			finally
			{	
				loadFileStream.Close();	
			}
		}
		
		public bool TryLoad<T>(string loadPath, string saveName, out T param) where T : new()
		{
			var loadPathName = Path.Combine(loadPath, saveName);
			// A missing file returns false with a warning before any stream is opened.
			if (!File.Exists(loadPathName))
			{
				Debug.LogWarning(string.Format("Load error, coundn't find {0} in {1}", saveName, loadPathName));
				param = default(T);
				return false;
			}
			
			var binaryFormatter = new BinaryFormatter();
			var loadFileStream = new FileStream(loadPathName, FileMode.Open);
			
			try
			{
				// The cast throws if the file holds another type, and the catch below handles that
				// like any read error.
				param = (T)binaryFormatter.Deserialize(loadFileStream);
				Debug.Log("All datas have been loaded from. " + loadPathName);

				return true;
			}
			catch (Exception exception)
			{
				Debug.LogError(string.Format("Error {0} occur when try to load {1}", exception, loadPathName));
				param = default(T);
				return false;
			}
			finally
			{
				loadFileStream.Close();
			}
		}
	}
}
