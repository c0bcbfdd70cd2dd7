namespace FitIt3D.Example
{
	using System;
	using System.Collections.Concurrent;
	using System.Diagnostics;
	using System.Linq;
	using System.Text;
	using System.Threading;
	using UnityEngine;
	using Object = UnityEngine.Object;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;

	/// <summary>
	/// Does the engine's part: loads the scene, runs the frames in real time, passes typed taps in,
	/// and shows the board as text.
	/// </summary>
	public static class Program
	{
		private const string Commands = "top, bottom, left, right, middle: tap a side; help, close: the tutorial panel; restart; log; quit";

		public static void Main()
		{
			Console.WriteLine("Commands: " + Commands);
			var commands = new BlockingCollection<string>();
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null) commands.Add(line.Trim().ToLowerInvariant());
				commands.Add("quit");
			}) { IsBackground = true }.Start();

			Scene.Register();
			SceneManager.LoadScene(Scene.Name);
			var clock = Stopwatch.StartNew();
			var lastFrame = 0.0;
			var drawAt = double.MaxValue;
			var lastState = GameState.Playing;
			BoardSpawner.SpawnMovableInput += ready =>
			{
				// The old board as it ended, before it is cleared; the new one once its coin, if any,
				// has come.
				if (!ready && drawAt != double.MaxValue) Console.WriteLine(Draw());
				drawAt = ready ? clock.Elapsed.TotalSeconds + Object.FindObjectOfType<BoardSetting>().NextBoardRequestDelayTime + 0.1 : double.MaxValue;
			};

			while (true)
			{
				var now = clock.Elapsed.TotalSeconds;
				Host.Frame((float)(now - lastFrame));
				lastFrame = now;

				var state = GameManager.Instance.GameState;
				if (now >= drawAt || state != lastState)
				{
					Console.WriteLine(Draw());
					drawAt = double.MaxValue;
					lastState = state;
				}

				while (commands.TryTake(out var command))
				{
					if (command == "quit") return;
					if (Run(command))
					{
						var boardSetting = Object.FindObjectOfType<BoardSetting>();
						var board = boardSetting.Board;
						// Once the last tile of the side has slid.
						drawAt = now + boardSetting.MoveDelayTime * board.GridSize * board.GridSize + boardSetting.MoveTime + 0.1;
					}
				}
				Thread.Sleep(20);
			}
		}

		/// <summary>Carries out a command; true for a tap.</summary>
		public static bool Run(string command)
		{
			switch (command)
			{
				case "top":
				case "bottom":
				case "left":
				case "right":
				case "middle":
					var layoutPosition = (LayoutPosition)Enum.Parse(typeof(LayoutPosition), command, true);
					// The engine sends OnMouseDown to the object clicked: a slot of that group.
					var slot = Object.FindObjectsOfType<Tile>().First(t => t.LayoutPosition == layoutPosition && t.GetComponent<TileMovement>() == null);
					slot.gameObject.SendMessage("OnMouseDown");
					return true;
				case "help":
				case "close":
					var tutorialDisplayer = Object.FindObjectOfType<TutorialDisplayer>();
					if (command == "help") tutorialDisplayer.ShowTutorialPanel();
					else tutorialDisplayer.HideTutorialPanel();
					Console.WriteLine(Draw());
					break;
				case "restart":
					Object.FindObjectOfType<SceneLoader>().LoadScene(Scene.Name);
					break;
				case "log":
					Object.FindObjectOfType<Board>().LogAllInputLayoutPosition();
					break;
				default:
					Console.WriteLine("Unknown command '" + command + "'. Commands: " + Commands);
					break;
			}
			return false;
		}

		/// <summary>
		/// The board seen from above, a cell for each tile's place: '.' an empty slot, '#' a tile,
		/// '$' a coin; then the status line.
		/// </summary>
		public static string Draw()
		{
			var board = Object.FindObjectOfType<Board>();
			var size = board.GridSize * 3;
			var cells = new char[size, size];
			foreach (var tile in Object.FindObjectsOfType<Tile>().OrderBy(t => t.GetComponent<TileMovement>() != null))
			{
				Mark(cells, board, tile.transform.position, tile.GetComponent<TileMovement>() == null ? '.' : '#');
			}
			foreach (var coin in Object.FindObjectsOfType<Coin>())
			{
				Mark(cells, board, coin.transform.position, '$');
			}

			var text = new StringBuilder();
			for (var row = 0; row < size; row++)
			{
				for (var column = 0; column < size; column++)
				{
					text.Append(' ').Append(cells[row, column] == '\0' ? ' ' : cells[row, column]);
				}
				text.AppendLine();
			}
			var tutorialPanel = Object.FindObjectOfType<MiscSetting>().TutorialPanel;
			text.AppendFormat("{0}x{0} | score {1} | coins {2} | time {3:0%} | {4}{5}", board.GridSize, ScoreManager.Instance.Score,
			                  CoinManager.Instance.Coins, Object.FindObjectOfType<Image>().fillAmount, GameManager.Instance.GameState,
			                  tutorialPanel.activeSelf ? " | tutorial shown" : "");
			return text.ToString();
		}

		private static void Mark(char[,] cells, Board board, Vector3 position, char mark)
		{
			var column = (int)Math.Floor((position.x - board.LeftFirstPos.x) / board.TileSize.x);
			var row = (int)Math.Floor((board.TopFirstPos.y - position.z) / board.TileSize.y);
			if (row >= 0 && column >= 0 && row < cells.GetLength(0) && column < cells.GetLength(1)) cells[row, column] = mark;
		}
	}
}
