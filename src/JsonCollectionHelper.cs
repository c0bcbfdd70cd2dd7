/*
 * Offers the same save and load methods as the binary helper, but uses Unity's JsonUtility to
 * write text files or read TextAssets. JsonUtility cannot take a bare array or list as its
 * top-level value. Every value is therefore wrapped in a DataHolder whose datas field carries it.
 * Failures are logged and reported as false, with default(T) in the out parameter.
 */
namespace FitIt3D 
{
	using System;
	using System.IO;
	using UnityEngine;

	public class JsonCollectionHelper : ISerializeHelper
	{
		[Serializable]
		private class DataHolder<T>
		{
			public T datas;

			public DataHolder(T datas)
			{
				this.datas = datas;
			}
		}

		public bool TrySave<T>(string savePath, string saveName, T param) where T : new()
		{
			if (!typeof(T).IsSerializable)
			{
				Debug.LogError("Error: object should be marked as serializable first.");
				return false;
			}
			
			var savePathName = Path.Combine(savePath, saveName);
			
			try
			{
				var dataHolder = new DataHolder<T>(param);
				var jsonDatas = JsonUtility.ToJson(dataHolder);
				// WriteAllText overwrites any existing file at this path.
				File.WriteAllText(savePathName, jsonDatas);
				Debug.Log("All datas have been saved into " + savePathName);
				
				return true;
			}
			catch (Exception exception)
			{
				Debug.LogError(string.Format("Error when try to save {0} into {1}: {2}.", param, savePathName, exception.Message));
				
				return false;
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
			
			try
			{
				var dataHolder = JsonUtility.FromJson<DataHolder<T>>(loadTextAsset.text);
				// Text that parses but lacks the datas key gives a default datas value and still
				// returns true.
				param = dataHolder.datas;

				return true;
			}
			catch (Exception exception)
			{
				Debug.LogError(string.Format("Error {0} occur when try to load {1} from the resource folder", exception.Message, loadPath));
				param = default(T);
				return false;
			}
		}
		
		public bool TryLoad<T>(string loadPath, string saveName, out T param) where T : new()
		{
			var loadPathName = Path.Combine(loadPath, saveName);
			if (!File.Exists(loadPathName))
			{
				Debug.LogWarning(string.Format("Load error, coundn't find {0} in {1}", saveName, loadPathName));
				param = default(T);
				return false;
			}

			try
			{
				var jsonDatas = File.ReadAllText(loadPathName);
				var dataHolder = JsonUtility.FromJson<DataHolder<T>>(jsonDatas);
				param = dataHolder.datas;
				Debug.Log("All datas have been loaded from. " + loadPathName);

				return true;
			}
			catch (Exception exception)
			{
				param = default(T);
				Debug.Log(string.Format("Error when try to load {0} from {1}: {2}.", param, loadPathName, exception.Message));
				return false;
			}
		}

	}
}
