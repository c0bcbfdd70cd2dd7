namespace FitIt3D 
{
	public enum GameState
	{
		Playing,
		GameOver
	}
}
