/*
 * Provides collection and 2D-array helpers. The enumeration helpers return lazy LINQ or iterator
 * sequences. AllPossiblePermutations chains Permutations for every length from 1 to the list size,
 * and Combinations picks subsets in source order. IterateDynamicLoop walks the cartesian product
 * of several lists, like nested loops whose depth is set at runtime, and the recursive
 * IncrementLoopState drives it. The array helpers either copy out one value or count empty edge
 * rows and columns of a grid whose empty cells are null.
 */
#pragma warning disable 649

namespace FitIt3D 
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public static class MathExtension
	{
		/// <summary>
		///		Generate all possible permutations from a list of elements.
		/// </summary>
		public static IEnumerable<IEnumerable<T>> AllPossiblePermutations<T>(this List<T> layouts)
		{
			// For [a, b] this yields [a], [b], [a, b], [b, a]. An empty list yields nothing.
			for (int i = 1; i <= layouts.Count; i++)
			{
				foreach (var permutation in Permutations(layouts, i))
				{
					yield return permutation;
				}
			}
			
		}
		public static IEnumerable<IEnumerable<T>> Combinations<T>(this IEnumerable<T> elements, int length)
		{
			// Each element e is followed only by combinations of the elements after it, so order
			// is kept and each subset appears once. [a,b,c] with length 2 gives [a,b], [a,c],
			// [b,c]. Length 0 yields one empty sequence, and a length above the count yields none.
			return length == 0 ? new[] { new T[0] } :
				elements.SelectMany((e, i) =>
					elements.Skip(i + 1).Combinations(length - 1).Select(c => new[] {e}.Concat(c)));
		}

		/// <summary>
		///		Return all possible permutations from a selected list of elements.
		/// </summary>
		public static IEnumerable<IEnumerable<T>> Permutations<T>(this IEnumerable<T> list, int length)
		{
			// length must be at least 1, since the recursion stops only at 1. Equal values count
			// as one element, so a list holding a twice gives no length-2 permutation.
			if (length == 1) return list.Select(t => new T[] { t }).ToArray();

			// Each shorter permutation is extended by every element not yet in it. Over [a,b,c],
			// [a] becomes [a,b] and [a,c].
			return Permutations(list, length - 1)
				.SelectMany(t => list.Where(e => !t.Contains(e)),
					(t1, t2) => t1.Concat(new T[] { t2 }));
		}

		public static IEnumerable<IEnumerable<T>> IterateDynamicLoop<T>(this IList<List<T>> data)
		{
			var dataLength = data.Count;
			var lastLoopIndex = dataLength - 1;
			// counters holds the current index into each list, and the last list changes fastest.
			// For [[1,2],[x,y]] the results are [1,x], [1,y], [2,x], [2,y]. Every inner list must
			// be non-empty, or the first read is out of range. An empty outer list yields one
			// empty sequence.
			var counters = new int[dataLength];
			var bounds = data.Select(x => x.Count).ToArray();

			do
			{
				// The row is materialized with ToArray, so it keeps its values after counters
				// change on the next step.
				yield return Enumerable.Range(0, dataLength).Select(x => data[x][counters[x]]).ToArray();
			}
			while (IncrementLoopState(counters, bounds, ref lastLoopIndex));
		}

		/// <summary>
		/// Work with IterateDynamicLoop
		/// </summary>
		private static bool IncrementLoopState(IList<int> counters, IList<int> bounds, ref int loopIndex)
		{
			// A carry past the first list means every combination has been produced, which ends
			// the loop.
			if (loopIndex < 0) return false;

			// Works like an odometer. When a counter reaches its list's count it resets to 0 and
			// the carry moves one list to the left. loopIndex is then restored, so the next step
			// starts again at the last list.
			++counters[loopIndex];
			var result = true;
			if (counters[loopIndex] >= bounds[loopIndex])
			{
				counters[loopIndex] = 0;
				--loopIndex;
				result = IncrementLoopState(counters, bounds, ref loopIndex);
				++loopIndex;
			}

			return result;
		}

		public static T[,] CutSpecificValue<T>(this T[,] source2DArray, T specificValue)
		{
			// Cells that do not equal specificValue stay default(T). For int with specificValue 5,
			// the grid [5, 3] becomes [5, 0].
			var resultArray = new T[source2DArray.GetLength(0), source2DArray.GetLength(1)];
			for (var i = 0; i < source2DArray.GetLength(0); i++)
			{
				for (var j = 0; j < source2DArray.GetLength(1); j++)
				{
					if (Equals(source2DArray[i, j], specificValue))
						resultArray[i, j] = specificValue;
				}
			}
			
			return resultArray;
		}
			
		/// <summary>
		/// Counts empty columns from the left edge, where a column is empty only if every cell in
		/// it is null. If the first filled cell is in column 2, the result is 2. A grid with no
		/// non-null cell returns its column count. For a non-nullable value type T no cell is null,
		/// so the result is 0.
		/// </summary>
		public static int GetFreeColumnFromLeft<T>(this T[,] multiDimensionalArray)
		{
			if (multiDimensionalArray == null)
				throw new ArgumentNullException();

			var columnIndex = 0;

			for (int i = 0; i < multiDimensionalArray.GetLength(1); i++)
			{
				bool isFreeColumn = true;

				//Search every element in a specific column
				for (int j = 0; j < multiDimensionalArray.GetLength(0); j++)
				{
					if (multiDimensionalArray[j, i] != null)
					{
						isFreeColumn = false;

						//Not a free column, break this loop
						break;
					}
				}

				if (!isFreeColumn) return columnIndex;

				columnIndex++;
			}

			return columnIndex;
		}

		/// <summary>
		/// Mirrors the left scan, counting empty columns inward from the last column.
		/// </summary>
		public static int GetFreeColumnFromRight<T>(this T[,] multiDimensionalArray)
		{
			if (multiDimensionalArray == null)
				throw new ArgumentNullException();
			
			var columnIndex = 0;

			for (int i = multiDimensionalArray.GetLength(1) - 1; i >= 0; i--)
			{
				bool isFreeColumn = true;

				//Search every element in a specific column
				for (int j = multiDimensionalArray.GetLength(0) - 1; j >= 0; j--)
				{
					if (multiDimensionalArray[j, i] != null)
					{
						isFreeColumn = false;

						//Not a free column, break this loop
						break;
					}
				}

				if (!isFreeColumn) return columnIndex;

				columnIndex++;
			}

			return columnIndex;
		}

		/// <summary>
		/// Makes the same count over rows, starting from row 0. The first index is the row.
		/// </summary>
		public static int GetFreeRowFromTop<T>(this T[,] multiDimensionalArray)
		{
			if (multiDimensionalArray == null)
				throw new ArgumentNullException();
			
			var rowIndex = 0;

			for (int i = 0; i < multiDimensionalArray.GetLength(0); i++)
			{
				bool isFreeRow = true;

				//Search every element in a specific row
				for (int j = 0; j < multiDimensionalArray.GetLength(1); j++)
				{
					if (multiDimensionalArray[i, j] != null)
					{
						isFreeRow = false;

						//Not a free row, break this loop
						break;
					}
				}

				if (!isFreeRow) return rowIndex;

				rowIndex++;
			}

			return rowIndex;
		}
		/// <summary>
		/// Counts empty rows upward from the last row.
		/// </summary>
		public static int GetFreeRowFromBottom<T>(this T[,] multiDimensionalArray)
		{
			if (multiDimensionalArray == null)
				throw new ArgumentNullException();

			var rowIndex = 0;

			for (int i = multiDimensionalArray.GetLength(0) - 1; i >= 0; i--)
			{
				bool isFreeRow = true;

				//Search every element in a specific row
				for (int j = multiDimensionalArray.GetLength(1) - 1; j >= 0; j--)
				{
					if (multiDimensionalArray[i, j] != null)
					{
						isFreeRow = false;

						//Not a free row, break this loop
						break;
					}
				}

				if (!isFreeRow) return rowIndex;

				rowIndex++;
			}

			return rowIndex;
		}
	}
}
