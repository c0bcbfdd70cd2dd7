/*
 * Exposes SceneManager.LoadScene, by scene name or build index, as instance methods a component
 * can call.
 */
#pragma warning disable 649

namespace FitIt3D
{
	using UnityEngine;
	using UnityEngine.SceneManagement;

	public class SceneLoader : MonoBehaviour
	{
		public void LoadScene(string sceneName)
		{
			SceneManager.LoadScene(sceneName);
		}

		public void LoadScene(int sceneIndex)
		{
			SceneManager.LoadScene(sceneIndex);
		}
	}
}
