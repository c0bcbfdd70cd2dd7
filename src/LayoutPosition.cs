namespace FitIt3D 
{
	/// <summary>
	/// The five groups of a board: the four sides and the centre (Middle).
	/// </summary>
	public enum LayoutPosition
	{
		None,
		Left,
		Right,
		Top,
		Bottom,
		Middle
	}
}
