namespace FitIt3D 
{
	using System;
	using UnityEngine;

	public class TileInputReceiver : MonoBehaviour
	{
		public static Action<Tile> OnATileClicked;

		private void OnMouseDown()
		{
			OnATileClicked?.Invoke(GetComponent<Tile>());
		}
	}
}
