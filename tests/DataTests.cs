/*
 * Checks the grids the game ships and the helpers that read and write them. For each size the
 * JSON, XML and binary resources are loaded and compared through Describe. GetRandomGrid is
 * checked for its cell count and coordinate range. Each helper then saves to a temp folder, loads
 * the file back, rejects a corrupt copy, and FileDeleter removes it. Parallel runs are turned off
 * because every test shares Host's static object, coroutine and scene lists, which Dispose clears
 * through Application.Quit.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FitIt3D.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using UnityEngine;
	using Xunit;

	/// <summary>
	/// The grids the game ships, the helpers that read and write them, and BoardDataProvider.
	/// </summary>
	public class DataTests : IDisposable
	{
		public void Dispose()
		{
			Application.Quit();
		}

		/// <summary>
		/// Joins cells with commas, the four sides with bars and grids with slashes, so two lists
		/// give the same string only if every grid has the same cells in the same order on each
		/// side.
		/// </summary>
		private static string Describe(List<Grid> grids)
		{
			return string.Join("/", grids.Select(g => string.Join("|", new[] { g.left, g.right, g.top, g.bottom }.Select(s => string.Join(",", s)))));
		}

		[Fact]
		public void ShippedGridsLoadAlikeInEachFormat()
		{
			foreach (var size in new[] { "2x2", "3x3" })
			{
				Assert.True(new JsonCollectionHelper().TryResourcesLoad(size + "json", out List<Grid> json));
				Assert.True(new XmlHelper().TryResourcesLoad(size + "xml", out List<Grid> xml));
				Assert.True(new BinaryHelper().TryResourcesLoad(size + "binary", out List<Grid> binary));
				Assert.NotEmpty(json);
				Assert.Equal(Describe(json), Describe(xml));
				Assert.Equal(Describe(json), Describe(binary));
			}
			// A size with no shipped resource gives false and leaves the out list null.
			Assert.False(new XmlHelper().TryResourcesLoad("4x4xml", out List<Grid> missing));
			Assert.Null(missing);
		}

		[Fact]
		public void GetRandomGridGivesAGridOfTheLevelsSize()
		{
			var provider = new GameObject("BoardDataProvider").AddComponent<BoardDataProvider>();
			// AddComponent has already sent Awake and OnEnable; this frame sends Start before
			// GetRandomGrid is called.
			Host.Frame(0.02f);

			foreach (var size in new[] { 2, 3 })
			{
				var grid = provider.GetRandomGrid(Level(size));
				var cells = grid.left.Concat(grid.right).Concat(grid.top).Concat(grid.bottom).ToList();
				// A grid of size n spreads exactly n*n cells over its four sides; for size 2 that
				// is 4, each with x and y below 2.
				Assert.Equal(size * size, cells.Count);
				Assert.All(cells, c => Assert.True(c.x < size && c.y < size));
			}
			Assert.Null(provider.GetRandomGrid(null));
			// A null level gives null, but a size with no shipped grids throws instead.
			Assert.Throws<ArgumentException>(() => provider.GetRandomGrid(Level(4)));
		}

		private static BoardLevel Level(int gridSize)
		{
			var level = ScriptableObject.CreateInstance<BoardLevel>();
			// gridSize is private, so reflection sets it.
			typeof(BoardLevel).GetField("gridSize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(level, gridSize);
			return level;
		}

		[Fact]
		public void EachHelperSavesAndLoadsAFileBackAndFileDeleterDeletesIt()
		{
			var folder = Directory.CreateTempSubdirectory().FullName;
			new JsonCollectionHelper().TryResourcesLoad("3x3json", out List<Grid> grids);

			foreach (var helper in new ISerializeHelper[] { new JsonCollectionHelper(), new XmlHelper(), new BinaryHelper() })
			{
				Assert.True(helper.TrySave(folder, "grids", grids));
				Assert.True(helper.TryLoad(folder, "grids", out List<Grid> loaded));
				Assert.Equal(Describe(grids), Describe(loaded));

				// Overwrites the save with text that no format can read, so TryLoad must return
				// false rather than throw.
				File.WriteAllText(Path.Combine(folder, "grids"), "not a save");
				Assert.False(helper.TryLoad(folder, "grids", out loaded));

				Assert.True(FileDeleter.DeleteSaveFile(folder, "grids"));
				Assert.False(File.Exists(Path.Combine(folder, "grids")));
				// Deleting again, once the file is gone, gives false.
				Assert.False(FileDeleter.DeleteSaveFile(folder, "grids"));
				Assert.False(helper.TryLoad(folder, "grids", out loaded));
			}
		}
	}
}
