namespace FitIt3D 
{
	public class CoinManager : Singleton<CoinManager>
	{
		public int Coins { get; private set; }

		public void AddCoins(int amount)
		{
			Coins += amount;
		}
	}
}
