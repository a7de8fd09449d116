namespace QuariLix.Reversi
{
	/// <summary>
	/// Silnik Reversi, który proponuje ruch gracza wykonującego następny ruch.
	/// </summary>
	public class ReversiSilnikAI : ReversiSilnik
	{
		// Ruch {i, j}, który odwraca najwięcej pionków; null, gdy ruchu nie ma.
		public int[] ProponujNajlepszyRuch()
		{
			int[] najlepszy = null;
			int najwiecej = 0;
			for (int i=0; i<8; i++)
				for (int j=0; j<8; j++)
				{
					int n = PolozPionek(i, j, false);
					if (n > najwiecej)
					{
						najwiecej = n;
						najlepszy = new int[] { i, j };
					}
				}
			return najlepszy;
		}
	}
}
