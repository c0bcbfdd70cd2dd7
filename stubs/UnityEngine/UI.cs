// Stand-in for the game engine's UI and scene API (UnityEngine.UI, UnityEngine.SceneManagement), as
// far as the game's scripts use them. Not the engine itself.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public float fillAmount { get; set; } = 1f;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The scene is built anew at the start of the next frame; objects not kept by
	/// DontDestroyOnLoad end first.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Host.LoadScene(sceneName);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Host.LoadScene(sceneBuildIndex);
		}
	}
}
