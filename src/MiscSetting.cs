#pragma warning disable 649

namespace FitIt3D 
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// The clock, the tutorial and the coins, set in the scene.
	/// </summary>
	public class MiscSetting : MonoBehaviour
	{
		[SerializeField]
		private CountDownTimer countDownTimer;

		[SerializeField]
		private Image timeSlider;

		[SerializeField, Tooltip("PlayerPrefs key that marks the tutorial as seen.")]
		private string firstTimePlayKey = "FirstTimePlay";

		[SerializeField]
		private GameObject tutorialPanel;

		[SerializeField]
		private Coin coinPrefab;

		[SerializeField, Tooltip("Coins a collected coin gives.")]
		private int rewardAmount = 1;

		[SerializeField]
		private float rotateSpeed = 5f;

		[SerializeField, Tooltip("Chance, from 0 to 1, that a new board gets a coin."), Range(0, 1)]
		private float coinSpawnRate = 0.3f;

		public CountDownTimer CountDownTimer
		{
			get { return countDownTimer; }
		}

		public Image TimeSlider
		{
			get { return timeSlider; }
		}

		public string FirstTimePlayKey
		{
			get { return firstTimePlayKey; }
		}

		public GameObject TutorialPanel
		{
			get { return tutorialPanel; }
		}

		public Coin CoinPrefab
		{
			get { return coinPrefab; }
		}

		public int RewardAmount
		{
			get { return rewardAmount; }
		}

		public float RotateSpeed
		{
			get { return rotateSpeed; }
		}

		public float CoinSpawnRate
		{
			get { return coinSpawnRate; }
		}
	}
}
