/*
 * Plays the tick sound each time the shared CountDownTimer reports a passed second, ignoring the
 * elapsed and total times passed to it.
 */
#pragma warning disable 649

namespace FitIt3D 
{
	using UnityEngine;

	public class CountDownSoundPlayer : MonoBehaviour
	{
		[SerializeField]
		private MiscSetting miscSetting;
        
		protected virtual void Awake()
		{
			miscSetting.CountDownTimer.OnOneSecondPassed += (paramOne, paramTwo) =>
			{
				SoundManager.Instance.PlaySound(SoundManager.Instance.tick);

			}; 

		}
		
	}
}
