namespace FitIt3D 
{
	using UnityEngine;

	/// <summary>
	/// A slot or a movable tile: the group it belongs to and its cell in that group.
	/// </summary>
	public class Tile : MonoBehaviour
	{
		public LayoutPosition LayoutPosition { get; set; }

		public IntVector2 Coordinate { get; set; }
	}
}
