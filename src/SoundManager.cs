namespace FitIt3D 
{
	using UnityEngine;

	/// <summary>
	/// The game's clips, played through the AudioSource on the same object.
	/// </summary>
	public class SoundManager : Singleton<SoundManager>
	{
		public AudioClip tick;
		public AudioClip gameOver;
		public AudioClip oneMoveSuccess;
		public AudioClip oneBoardClear;
		public AudioClip earnedCoin;

		public void PlaySound(AudioClip clip)
		{
			PlaySound(clip, false, true, 1f);
		}

		public void PlaySound(AudioClip clip, bool loop, bool oneShot, float volume)
		{
			var audioSource = GetComponent<AudioSource>();
			audioSource.loop = loop;
			audioSource.volume = volume;
			if (oneShot)
			{
				audioSource.PlayOneShot(clip);
			}
			else
			{
				audioSource.clip = clip;
				audioSource.Play();
			}
		}
	}
}
