namespace FitIt3D 
{
	using System.Collections.Generic;

	/// <summary>
	/// One solvable board: for each side, the cells of its group (x column, y row) that start with
	/// a tile.
	/// </summary>
	[System.Serializable]
	public class Grid
	{
		public List<IntVector2> left = new List<IntVector2>();
		public List<IntVector2> right = new List<IntVector2>();
		public List<IntVector2> top = new List<IntVector2>();
		public List<IntVector2> bottom = new List<IntVector2>();
	}
}
