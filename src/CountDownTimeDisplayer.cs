/*
 * Drives the time slider from the CountDownTimer. Each second it shows the fraction of time
 * remaining, and each next-board request refills it to full.
 */
#pragma warning disable 649

namespace FitIt3D 
{
	using System;
	using UnityEngine;

	public class CountDownTimeDisplayer : MonoBehaviour
	{
		[SerializeField]
		private BoardSetting boardSetting;
		
		[SerializeField]
		private MiscSetting miscSetting;
		
		private Action<BoardLevel> OnNextBoardRequestHandler;
        
		protected virtual void Awake()
		{
			OnNextBoardRequestHandler = _ =>
			{
				ResetDisplay();
			}; 
			
			BoardLevelHandler.OnNextBoardRequest += OnNextBoardRequestHandler;
			
			miscSetting.CountDownTimer.OnOneSecondPassed += UpdateTimeDisplay;
		}

		protected virtual void OnDestroy()
		{
			BoardLevelHandler.OnNextBoardRequest -= OnNextBoardRequestHandler;
		}

		protected virtual void UpdateTimeDisplay(float passedTime, float totalTime)
		{
			// After 3 of 10 seconds the fill is 1 - 3/10 = 0.7, and when time runs out it reaches
			// 0.
			miscSetting.TimeSlider.fillAmount = 1 - passedTime / totalTime;
		}

		protected virtual void ResetDisplay()
		{
			miscSetting.TimeSlider.fillAmount = 1;
		}
	}
}
