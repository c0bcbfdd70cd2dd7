/*
 * Counts down each board's TotalTime in one-second steps, starting again on every next-board
 * request. Each step raises OnOneSecondPassed with the elapsed and total seconds. When time runs
 * out it invokes the board handler's OnBoardFail, and a board failure from any source stops the
 * count.
 */
#pragma warning disable 649

namespace FitIt3D 
{
	using System;
	using System.Collections;
	using UnityEngine;

	public class CountDownTimer : MonoBehaviour
	{
		[SerializeField]
		private BoardSetting boardSetting;
		
		protected float totalTime;
		
		protected float passedTime;

		public Action<float, float> OnOneSecondPassed;
		
		private Coroutine runningCoroutine;
        
		protected virtual void Awake()
		{
			passedTime = 0;
			
			BoardLevelHandler.OnNextBoardRequest += OnNextBoardRequestHandler;

			boardSetting.BoardLevelHandler.OnBoardFail += StopAllCoroutines;
		}

		protected virtual void OnDestroy()
		{
			BoardLevelHandler.OnNextBoardRequest -= OnNextBoardRequestHandler;
		}

		private void OnNextBoardRequestHandler(BoardLevel boardLevel)
		{
			// Stops the previous board's count, so two coroutines never advance passedTime
			// together.
			if (runningCoroutine != null) StopCoroutine(runningCoroutine);

			UpdateNewCounterValues(boardLevel.TotalTime);
			
			runningCoroutine = StartCoroutine(StartCounting());
		}

		protected virtual IEnumerator StartCounting()
		{
			while (passedTime < totalTime)
			{
				// passedTime is raised before the wait. With TotalTime 3 the callbacks report 1, 2
				// and 3, and the failure fires one second after the last.
				passedTime++;

				OnOneSecondPassed?.Invoke(passedTime, totalTime);
				
				yield return new WaitForSeconds(1f);
			}
			
			//Pass time without any removal, count it as fail
			boardSetting.BoardLevelHandler.OnBoardFail();
		}

		private void UpdateNewCounterValues(float totalTime)
		{
			this.totalTime = totalTime;
			passedTime = 0;
		}
	}
}
