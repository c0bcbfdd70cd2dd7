/*
 * Drives the example scene frame by frame through Host.Frame. The static constructor registers the
 * scene once. Each test's constructor seeds Random so the same boards come up, asks for the scene
 * and runs one frame so the load, Awake and Start happen; Dispose quits, destroying every object.
 * Play taps sides through Program.Run, then lets half a second of frames pass so each slide ends.
 * The tests read the board, the time bar Image and the GameManager, ScoreManager and CoinManager
 * singletons, comparing positions as x,z strings with two decimals so that float noise cannot fail
 * them.
 */
namespace FitIt3D.Tests
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using FitIt3D.Example;
	using UnityEngine;
	using Object = UnityEngine.Object;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;
	using Xunit;

	/// <summary>
	/// The game's jobs, through the scene that the example builds, driven frame by frame.
	/// </summary>
	public class SceneTests : IDisposable
	{
		private const float FrameTime = 0.05f;
		// With this seed the first board (2x2) is cleared by these taps, then the second one.
		private const int Seed = 1;
		private static readonly string[] FirstBoard = { "right", "left", "top", "bottom" };
		private static readonly string[] SecondBoard = { "left", "right", "top", "bottom" };
		/// <summary>
		/// Same order as the side lists in each shipped grid, so the string joined from these sides
		/// can be matched against a shipped grid's string.
		/// </summary>
		private static readonly LayoutPosition[] Sides = { LayoutPosition.Left, LayoutPosition.Right, LayoutPosition.Top, LayoutPosition.Bottom };

		static SceneTests()
		{
			Scene.Register();
		}

		public SceneTests()
		{
			UnityEngine.Random.InitState(Seed);
			SceneManager.LoadScene(Scene.Name);
			Host.Frame(FrameTime);
		}

		public void Dispose()
		{
			Application.Quit();
		}

		private static void Run(float seconds)
		{
			// Rounding absorbs float error in the division: Run(0.9f) is 18 frames and Run(1f) is
			// 20, never 19.
			for (var frames = Math.Round(seconds / FrameTime); frames > 0; frames--) Host.Frame(FrameTime);
		}

		/// <summary>Taps each side in turn, letting its slide end.</summary>
		private static void Play(params string[] sides)
		{
			foreach (var side in sides)
			{
				Program.Run(side);
				Run(0.5f);
			}
		}

		private static string Place(Vector3 position)
		{
			// y is left out because the board lies in the x-z plane.
			return string.Format("{0:F2},{1:F2}", position.x, position.z);
		}

		private static List<string> TilePlaces()
		{
			return Object.FindObjectsOfType<TileMovement>().Select(t => Place(t.transform.position)).OrderBy(p => p).ToList();
		}

		[Fact]
		public void NewGameLaysOutABoardFromAShippedGridAndStartsTheClock()
		{
			var board = Object.FindObjectOfType<Board>();
			Assert.Equal(2, board.GridSize);
			new JsonCollectionHelper().TryResourcesLoad("2x2json", out List<Grid> grids);
			var shipped = grids.Select(g => string.Join("|", new[] { g.left, g.right, g.top, g.bottom }.Select(cells => string.Join(",", cells))));
			var laidOut = Sides.Select(side =>
			{
				var tiles = board.GetMovableTilesFromLayoutPosition(side);
				// Walks the cells row by row; tiles are indexed [y, x] but listed as IntVector2(x,
				// y), as in the shipped grids.
				return string.Join(",", from y in Enumerable.Range(0, 2) from x in Enumerable.Range(0, 2) where tiles[y, x] != null select new IntVector2(x, y));
			});
			Assert.Contains(string.Join("|", laidOut), shipped);

			// Each slot at its cell's centre, each tile on its slot.
			var t = board.TileSize.x;
			foreach (var (side, firstPos) in new[] { (LayoutPosition.Middle, board.MidFirstPos), (LayoutPosition.Left, board.LeftFirstPos),
			                                         (LayoutPosition.Right, board.RightFirstPos), (LayoutPosition.Top, board.TopFirstPos),
			                                         (LayoutPosition.Bottom, board.BottomFirstPos) })
			{
				var slots = board.GetInputLayoutFromLayoutPosition(side);
				for (var y = 0; y < 2; y++)
				{
					for (var x = 0; x < 2; x++)
					{
						// Rows run down the board in z. For cell (1, 0) the slot is at x =
						// firstPos.x + 1.5t and z = firstPos.y - 0.5t.
						Assert.Equal(Place(new Vector3(firstPos.x + t * (x + 0.5f), 0, firstPos.y - t * (y + 0.5f))), Place(slots[y, x].position));
						// The middle group holds no tiles, so only its slots are checked.
						var tile = side == LayoutPosition.Middle ? null : board.GetMovableTilesFromLayoutPosition(side)[y, x];
						if (tile != null) Assert.Equal(Place(slots[y, x].position), Place(tile.transform.position));
					}
				}
			}

			var timeBar = Object.FindObjectOfType<Image>();
			// After the constructor's single frame the bar already reads 0.9, and one more second
			// takes it to 0.8.
			Assert.Equal(0.9f, timeBar.fillAmount, 3);
			Run(1f);
			Assert.Equal(0.8f, timeBar.fillAmount, 3);
		}

		[Fact]
		public void ATapThatLandsEveryTileOfASideMarksItsCellsAndMovesTheTilesThere()
		{
			var board = Object.FindObjectOfType<Board>();
			var tiles = board.GetMovableTilesFromLayoutPosition(LayoutPosition.Right).Cast<Tile>().Where(t => t != null).ToList();

			Play("right");

			var slots = board.GetInputLayoutFromLayoutPosition(LayoutPosition.Middle);
			// MiddleExistCheck is indexed [x, y], while the slot array is [y, x].
			var markedPlaces = from y in Enumerable.Range(0, 2) from x in Enumerable.Range(0, 2) where board.MiddleExistCheck[x, y] select Place(slots[y, x].position);
			Assert.Equal(markedPlaces.OrderBy(p => p), tiles.Select(t => Place(t.transform.position)).OrderBy(p => p));
			Assert.NotEmpty(tiles);
			Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
		}

		[Fact]
		public void AFullCentreScoresBringsTheNextBoardAndMovesOnAfterTheLevelsLength()
		{
			Play(FirstBoard);
			// Two extra frames let the score and the next board come in after the last slide.
			Run(0.1f);
			Assert.Equal(1, ScoreManager.Instance.Score);
			Assert.Equal(2, Object.FindObjectOfType<Board>().GridSize);
			Assert.DoesNotContain(true, Object.FindObjectOfType<Board>().MiddleExistCheck.Cast<bool>());

			Play(SecondBoard);
			Run(0.1f);
			Assert.Equal(2, ScoreManager.Instance.Score);
			Assert.Equal(3, Object.FindObjectOfType<Board>().GridSize);
			// The bar has been reset for the new 3x3 board and reads 0.95 at this point.
			Assert.Equal(1 - 1 / 20f, Object.FindObjectOfType<Image>().fillAmount, 3);
		}

		[Fact]
		public void AMoveThatLeavesATileOutsideEndsTheGameAfterTheDelayAndLaterTapsAreIgnored()
		{
			Play("right", "bottom");
			Program.Run("left");
			// 18 frames after the failing tap the game is still running; 4 more frames, 1.1 s in
			// all, bring GameOver.
			Run(0.9f);
			Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
			Run(0.2f);
			Assert.Equal(GameState.GameOver, GameManager.Instance.GameState);

			var places = TilePlaces();
			Play("top");
			// After GameOver a tap leaves every tile where it was.
			Assert.Equal(places, TilePlaces());
		}

		[Fact]
		public void TheClockFillsTheTimeBarDownEachSecondAndEndsTheGameAtTotalTime()
		{
			var timeBar = Object.FindObjectOfType<Image>();
			for (var second = 1; second <= 10; second++)
			{
				// At the start of second k the bar reads 1 - k/10, from 0.9 down to 0 at the
				// tenth; GameOver comes once that tenth second has run.
				Assert.Equal(1 - second / 10f, timeBar.fillAmount, 3);
				Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
				Run(1f);
			}
			Assert.Equal(GameState.GameOver, GameManager.Instance.GameState);
		}

		[Fact]
		public void ACoinOnTheCentreIsCollectedByATileSlidingIntoIt()
		{
			var miscSetting = Object.FindObjectOfType<MiscSetting>();
			// With coinSpawnRate raised to 1, a coin is on the board 0.6 s later.
			Scene.Set(miscSetting, "coinSpawnRate", 1f);
			Run(0.6f);
			var coin = Object.FindObjectOfType<Coin>();
			Assert.NotNull(coin);
			var coins = CoinManager.Instance.Coins;

			Play(FirstBoard);
			Run(0.4f);
			Assert.Equal(coins + miscSetting.RewardAmount, CoinManager.Instance.Coins);
			// The collected coin is destroyed, so it equals null.
			Assert.True(coin == null);
		}

		[Fact]
		public void TheTutorialShowsOnTheFirstStartOnly()
		{
			// With PlayerPrefs cleared, this load counts as a first start; the second load, by
			// index this time, must leave the panel hidden.
			PlayerPrefs.DeleteAll();
			SceneManager.LoadScene(Scene.Name);
			Host.Frame(FrameTime);
			Assert.True(Object.FindObjectOfType<MiscSetting>().TutorialPanel.activeSelf);

			SceneManager.LoadScene(0);
			Host.Frame(FrameTime);
			Assert.False(Object.FindObjectOfType<MiscSetting>().TutorialPanel.activeSelf);
		}

		[Fact]
		public void LoadSceneStartsTheSceneOverAndKeepsTheCoins()
		{
			Play(FirstBoard);
			Assert.Equal(1, ScoreManager.Instance.Score);
			var oldBoard = Object.FindObjectOfType<Board>();
			var coins = CoinManager.Instance.Coins;

			Program.Run("restart");
			// The restart only takes effect at the start of the next frame, which destroys every
			// object not kept by DontDestroyOnLoad before the scene is rebuilt.
			Host.Frame(FrameTime);
			Assert.True(oldBoard == null);
			Assert.Equal(0, ScoreManager.Instance.Score);
			Assert.Equal(coins, CoinManager.Instance.Coins);
			Assert.Equal(GameState.Playing, GameManager.Instance.GameState);
			Assert.Equal(0.9f, Object.FindObjectOfType<Image>().fillAmount, 3);
		}

		[Fact]
		public void BoardSizeUpdaterPutsTheGroupsCornersWhereItsCommentSays()
		{
			// Boundaries -3 and 3: groups of size 2, Top at (-1, 3).
			var board = Object.FindObjectOfType<Board>();
			Assert.Equal(2f, board.LayoutGroupSize);
			var corners = new[] { board.TopFirstPos, board.BottomFirstPos, board.LeftFirstPos, board.RightFirstPos, board.MidFirstPos };
			// Mid sits at (-1, 1); Left is one group width of 2 further left (x -3), Right one
			// further right (x 1), Top 2 above it (y 3) and Bottom 2 below it (y -1).
			Assert.Equal(new[] { "-1,3", "-1,-1", "-3,1", "1,1", "-1,1" }, corners.Select(c => c.x + "," + c.y));
		}
	}
}
