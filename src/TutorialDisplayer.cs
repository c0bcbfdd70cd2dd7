/*
 * Shows the tutorial panel on the first run, detected by FirstTimePlayKey missing from
 * PlayerPrefs, and hides it on later runs.
 */
#pragma warning disable 649

namespace FitIt3D 
{
	using UnityEngine;

	public class TutorialDisplayer : MonoBehaviour
	{
		[SerializeField]
		private MiscSetting miscSetting;

		protected virtual void Awake()
		{
			if (!PlayerPrefs.HasKey(miscSetting.FirstTimePlayKey))
			{
				ShowTutorialPanel();
				// Only the key's presence is checked later, so the stored value is never read.
				PlayerPrefs.SetString(miscSetting.FirstTimePlayKey, "WellaZo");
			}
			else
			{
				HideTutorialPanel();
			}

		}
 
		public void ShowTutorialPanel() {
			miscSetting.TutorialPanel.SetActive(true);
		}
 
		public void HideTutorialPanel() {
			miscSetting.TutorialPanel.SetActive(false);
		}
	}
}
