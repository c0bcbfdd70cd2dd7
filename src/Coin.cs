/*
 * Implements a collectible coin. Its first collision starts the fly-up animation, plays the coin
 * sound and credits RewardAmount through CoinManager, and later collisions do nothing.
 */
#pragma warning disable 649

namespace FitIt3D 
{
	using UnityEngine;

	public class Coin : MonoBehaviour
	{
		[SerializeField]
		private CoinMovement coinMovement;

		public int RewardAmount { get; set; }

		private bool collected;
		
		public float RotateSpeed
		{
			get { return coinMovement.RotateSpeed; }
			set { coinMovement.RotateSpeed = value; }
		}
		
		public void OnCollisionEnter(Collision collision)
		{
			CollisionEnterHandle();
		}

		protected void CollisionEnterHandle()
		{
			// Keeps repeat contacts from paying twice.
			if (collected) return;
			collected = true;

			coinMovement.GoUp();
			SoundManager.Instance.PlaySound(SoundManager.Instance.earnedCoin);
			CoinManager.Instance.AddCoins(RewardAmount);
		}
	}
}
