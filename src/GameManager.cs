#pragma warning disable 649

namespace FitIt3D 
{
	using UnityEngine;

	/// <summary>
	/// Starts a game when the scene starts, and leaves Playing when a board fails.
	/// </summary>
	public class GameManager : Singleton<GameManager>
	{
		[SerializeField]
		private BoardSetting boardSetting;

		public GameState GameState { get; private set; }

		protected virtual void Start()
		{
			boardSetting.BoardLevelHandler.OnBoardFail += () => { GameState = GameState.GameOver; };

			GameState = GameState.Playing;
			boardSetting.BoardLevelHandler.StartNewGame();
		}
	}
}
