/*
 * Spawns at most one coin per board. Each next-board request clears the previous coin and starts a
 * coroutine. That coroutine waits the board delay, then waits until BoardSpawner reports that
 * spawning is allowed. It then places a coin above a random cell of the middle layout, with
 * probability CoinSpawnRate. A board failure also clears the coin. ClearOldCoin stops all of this
 * component's coroutines, so a pending spawn from an earlier board is cancelled before the new one
 * starts.
 */
#pragma warning disable 649

namespace FitIt3D 
{
	using System;
	using System.Collections;
	using UnityEngine;

	public class CoinSpawner : MonoBehaviour
	{
		[SerializeField]
		private BoardSetting boardSetting;

		[SerializeField]
		private MiscSetting miscSetting;
		
		private Action<BoardLevel> OnNextBoardRequestHandler;
		
		private Board board;
		
		private Coin spawnedCoin;

		private bool canSpawn;

		private void OnEnable()
		{
			BoardSpawner.SpawnMovableInput += SetCanSpawn;
		}

		private void OnDisable()
		{
			BoardSpawner.SpawnMovableInput -= SetCanSpawn;
		}

		private void SetCanSpawn(bool value)
		{
			canSpawn = value;
		}

		protected virtual void Awake()
		{
			board = boardSetting.Board;

			// Handlers run in the order they were added, so the old coin and any pending spawn are
			// cleared before the new spawn coroutine starts.
			OnNextBoardRequestHandler += _ =>
			{
				ClearOldCoin();
			};
			
			OnNextBoardRequestHandler += _ =>
			{
				StartCoroutine(SpawnCoin());	
			};
			
			BoardLevelHandler.OnNextBoardRequest += OnNextBoardRequestHandler;

			boardSetting.BoardLevelHandler.OnBoardFail += ClearOldCoin;
		}

		protected virtual void OnDestroy()
		{
			BoardLevelHandler.OnNextBoardRequest -= OnNextBoardRequestHandler;
		}

		private IEnumerator SpawnCoin()
		{
			yield return new WaitForSeconds(boardSetting.NextBoardRequestDelayTime);
			while (!canSpawn) yield return null;

			var randomFloat = UnityEngine.Random.Range(0.0f, 1.0f);
			// The float Range includes both ends. With CoinSpawnRate 0.3, a roll of 0.5 skips the
			// coin and a roll of 0.2 spawns it.
			if(randomFloat > miscSetting.CoinSpawnRate) yield break;

			//Generate random coordinate in the board
			var randomCoordinate = new IntVector2(UnityEngine.Random.Range(0, board.GridSize), 
			                                  UnityEngine.Random.Range(0, board.GridSize));
			
			var middleLayout = board.GetInputLayoutFromLayoutPosition(LayoutPosition.Middle);

			if (middleLayout == null)
			{
				Debug.LogError("Null middleLayout");
				yield break;
			}
			
			// Integer Random.Range excludes its upper bound, so both indices fall in
			// 0..GridSize-1. The coin's y is half the coin prefab's z scale, plus the input tile's
			// y scale, plus 0.1, which puts it just above the tile.
			var spawnTransform = middleLayout[randomCoordinate.x, randomCoordinate.y];
			
			//Instantiate a new coin right above the board
			spawnedCoin = Instantiate(miscSetting.CoinPrefab,
				new Vector3(spawnTransform.position.x,
					(miscSetting.CoinPrefab.transform.localScale.z * 0.5f) + boardSetting.InputTilePrefab.transform.localScale.y + 0.1f,
					spawnTransform.position.z),
				miscSetting.CoinPrefab.transform.rotation);

			spawnedCoin.RewardAmount = miscSetting.RewardAmount;
			spawnedCoin.RotateSpeed = miscSetting.RotateSpeed;
		}

		private void ClearOldCoin()
		{
			StopAllCoroutines();
			if(spawnedCoin != null) Destroy(spawnedCoin.gameObject);
		}

	}
}
