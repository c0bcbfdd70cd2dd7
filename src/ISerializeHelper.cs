namespace FitIt3D 
{
	public interface ISerializeHelper
	{
		bool TrySave<T>(string savePath, string saveName, T param) where T : new();

		bool TryResourcesLoad<T>(string loadPath, out T param) where T : new();

		bool TryLoad<T>(string loadPath, string saveName, out T param) where T : new();
	}
}
