/*
 * Checks the extension methods that count free rows and columns, list permutations and
 * combinations, walk every pick from a list of lists and mask a 2D array, plus IntVector2 equality
 * and the Singleton base as seen through ScoreManager. Each test builds a small input and compares
 * it with outputs listed by hand. Dispose quits the stub host, destroying every object, so each
 * test starts with no singleton left over.
 */
namespace FitIt3D.Tests
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using Xunit;

	/// <summary>
	/// MathExtension, IntVector2 and Singleton, which the game's jobs rest on.
	/// </summary>
	public class RuleTests : IDisposable
	{
		public void Dispose()
		{
			Application.Quit();
		}

		[Fact]
		public void FreeRowsAndColumnsAreCountedOnArraysOfRowThenColumn()
		{
			// One tile in row 0, column 2, as BoardMovement's [y, x] arrays hold it.
			var tiles = new string[3, 3];
			tiles[0, 2] = "tile";
			// Columns 0 and 1 are empty before the tile in column 2, giving 2; from the right the
			// tile's column comes first, giving 0. From the bottom, rows 2 and 1 are empty, giving
			// 2.
			Assert.Equal(2, tiles.GetFreeColumnFromLeft());
			Assert.Equal(0, tiles.GetFreeColumnFromRight());
			Assert.Equal(0, tiles.GetFreeRowFromTop());
			Assert.Equal(2, tiles.GetFreeRowFromBottom());

			var empty = new string[2, 2];
			// With no tile at all, the count is the full width or height, not -1.
			Assert.Equal(2, empty.GetFreeColumnFromLeft());
			Assert.Equal(2, empty.GetFreeRowFromBottom());
			Assert.Throws<ArgumentNullException>(() => ((string[,])null).GetFreeRowFromTop());

			// Two rows of three columns.
			var wide = new string[2, 3];
			// The result is 3, not 2, so columns are read from the second dimension.
			Assert.Equal(3, wide.GetFreeColumnFromLeft());
			wide[0, 2] = "tile";
			Assert.Equal(0, wide.GetFreeColumnFromRight());
			Assert.Equal(0, wide.GetFreeRowFromTop());
			// Only row 1 is below the tile, so there is 1 free row from the bottom.
			Assert.Equal(1, wide.GetFreeRowFromBottom());
		}

		[Fact]
		public void PermutationsAndCombinationsListEachOrderOrChoiceOnce()
		{
			var permutations = new List<int> { 1, 2, 3 }.Permutations(2).Select(p => string.Join("", p)).ToList();
			Assert.Equal(new[] { "12", "13", "21", "23", "31", "32" }, permutations);
			// Lengths 1, 2 and 3: 3 singles, 6 pairs and 6 triples, with no empty permutation
			// counted.
			Assert.Equal(3 + 6 + 6, new List<int> { 1, 2, 3 }.AllPossiblePermutations().Count());

			var combinations = new[] { 1, 2, 3, 4 }.Combinations(2).Select(c => string.Join("", c));
			Assert.Equal(new[] { "12", "13", "14", "23", "24", "34" }, combinations);
		}

		[Fact]
		public void DynamicLoopGoesThroughEveryPickOfOneFromEachList()
		{
			var data = new List<List<int>> { new List<int> { 1, 2 }, new List<int> { 3 }, new List<int> { 4, 5 } };
			var picks = data.IterateDynamicLoop().Select(p => string.Join("", p)).ToList();
			// The first list changes slowest and the last fastest.
			Assert.Equal(new[] { "134", "135", "234", "235" }, picks);

			var keptPicks = data.IterateDynamicLoop().ToList();
			// This would fail if the loop yielded one shared list and changed it in place, because
			// every kept pick would then show the last one.
			Assert.Equal(picks, keptPicks.Select(p => string.Join("", p)));
		}

		[Fact]
		public void CutSpecificValueKeepsOnlyThatValue()
		{
			var cut = new[,] { { 1, 2 }, { 2, 3 } }.CutSpecificValue(2);
			// Every cell that is not 2 becomes the default value, 0 for int and null for string.
			Assert.Equal(new[,] { { 0, 2 }, { 2, 0 } }, cut);
			Assert.Equal(new[,] { { null, "tile" } }, new[,] { { null, "tile" } }.CutSpecificValue("tile"));
		}

		[Fact]
		public void IntVector2sAreEqualByTheirCoordinates()
		{
			var a = new IntVector2(1, 2);
			Assert.True(a == new IntVector2(1, 2));
			Assert.True(a != new IntVector2(2, 1));
			Assert.True(a.Equals(new IntVector2(1, 2)));
			// Comparing with an object of another type gives false, not an exception.
			Assert.False(a.Equals("[1 : 2]"));
			Assert.Equal(a.GetHashCode(), new IntVector2(1, 2).GetHashCode());
		}

		[Fact]
		public void SingletonKeepsOneInstance()
		{
			var first = new GameObject("first").AddComponent<ScoreManager>();
			var second = new GameObject("second").AddComponent<ScoreManager>();
			Assert.Same(first, ScoreManager.Instance);
			// The second instance's object is destroyed, so it equals null under Object's
			// overloaded ==.
			Assert.True(second == null);

			Application.Quit();
			// After Quit has destroyed every object, Instance gives an object other than the first
			// one, and the same one on each further read.
			Assert.NotSame(first, ScoreManager.Instance);
			Assert.Same(ScoreManager.Instance, ScoreManager.Instance);
		}
	}
}
