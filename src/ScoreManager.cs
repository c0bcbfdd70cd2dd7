namespace FitIt3D 
{
	public class ScoreManager : Singleton<ScoreManager>
	{
		public int Score { get; private set; }

		public void AddScore(int amount)
		{
			Score += amount;
		}
	}
}
