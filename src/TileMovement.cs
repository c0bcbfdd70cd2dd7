namespace FitIt3D 
{
	using System.Collections;
	using UnityEngine;

	/// <summary>
	/// Slides a side's tile toward the centre, and tells which centre cell it reaches after a
	/// number of steps.
	/// </summary>
	public class TileMovement : MonoBehaviour
	{
		public enum MoveType
		{
			None,
			Success,
			Fail
		}

		public float MoveTime { get; set; }

		private Tile tile;

		protected virtual void Awake()
		{
			tile = GetComponent<Tile>();
		}

		/// <summary>
		/// Slides the tile moveSteps tiles toward the centre over MoveTime.
		/// </summary>
		public void Move(int moveSteps, float tileSize, MoveType moveType, int gridSize)
		{
			if (moveType == MoveType.None) return;

			StartCoroutine(Slide(GetDirection() * (moveSteps * tileSize)));
		}

		public bool CanEnterMiddleLayout(int moveStep, int gridSizeMaxIndex)
		{
			var coordinate = GetNewCoordinateWithMoveSteps(moveStep, 0, gridSizeMaxIndex + 1);

			return coordinate.x >= 0 && coordinate.x <= gridSizeMaxIndex && coordinate.y >= 0 && coordinate.y <= gridSizeMaxIndex;
		}

		/// <summary>
		/// The centre cell the tile stands on after moveStep steps; a side's group lies gridSize
		/// steps from the centre.
		/// </summary>
		public IntVector2 GetNewCoordinateWithMoveSteps(int moveStep, int middleLayoutStepDistance, int gridSize)
		{
			var cell = tile.Coordinate;
			switch (tile.LayoutPosition)
			{
				case LayoutPosition.Left: return new IntVector2(cell.x + moveStep - gridSize, cell.y);
				case LayoutPosition.Right: return new IntVector2(cell.x - moveStep + gridSize, cell.y);
				case LayoutPosition.Top: return new IntVector2(cell.x, cell.y + moveStep - gridSize);
				case LayoutPosition.Bottom: return new IntVector2(cell.x, cell.y - moveStep + gridSize);
				default: throw new System.ArgumentException("Unexpected layoutPosition: " + tile.LayoutPosition);
			}
		}

		private Vector3 GetDirection()
		{
			switch (tile.LayoutPosition)
			{
				case LayoutPosition.Left: return Vector3.right;
				case LayoutPosition.Right: return Vector3.left;
				case LayoutPosition.Top: return Vector3.back;
				case LayoutPosition.Bottom: return Vector3.forward;
				default: throw new System.ArgumentException("Unexpected layoutPosition: " + tile.LayoutPosition);
			}
		}

		protected virtual IEnumerator Slide(Vector3 offset)
		{
			var startPosition = transform.position;

			var t = 0f;
			while (t < MoveTime)
			{
				t += Time.deltaTime;
				transform.position = startPosition + offset * Mathf.Lerp(0f, 1f, t / MoveTime);

				yield return null;
			}
			transform.position = startPosition + offset;
		}
	}
}
