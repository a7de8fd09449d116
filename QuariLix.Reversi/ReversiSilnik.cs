namespace QuariLix.Reversi
{
	/// <summary>
	/// Silnik gry Reversi: plansza 8x8, gracz 1 (zielony) zaczyna, gracz 2 (brązowy).
	/// </summary>
	public class ReversiSilnik
	{
		private int[,] plansza = new int[8,8];
		private int numerGracza = 1;

		public ReversiSilnik()
		{
			plansza[3,3] = plansza[4,4] = 2;
			plansza[3,4] = plansza[4,3] = 1;
		}

		// i - kolumna, j - wiersz; 0 puste pole, 1 i 2 pionki graczy
		public int this[int i, int j]
		{
			get { return plansza[i,j]; }
		}

		public int NumerGraczaWykonujacegoNastepnyRuch()
		{
			return numerGracza;
		}

		// Zwraca liczbę pionków przeciwnika zamkniętych pionkiem na polu (i,j); gdy odwroc, zmienia ich kolor.
		protected int PolozPionek(int i, int j, bool odwroc)
		{
			if (plansza[i,j] != 0) return 0;
			int razem = 0;
			for (int di=-1; di<=1; di++)
				for (int dj=-1; dj<=1; dj++)
				{
					int x = i+di, y = j+dj, n = 0;
					while (x>=0 && x<8 && y>=0 && y<8 && plansza[x,y] == 3-numerGracza)
					{
						x += di;
						y += dj;
						n++;
					}
					if (n == 0 || x<0 || x>7 || y<0 || y>7 || plansza[x,y] != numerGracza) continue;
					razem += n;
					if (odwroc)
						for (int k=0; k<=n; k++) plansza[i+k*di, j+k*dj] = numerGracza;
				}
			return razem;
		}

		public bool UstawPionek(int i, int j)
		{
			if (PolozPionek(i, j, true) == 0) return false;
			Pass();
			return true;
		}

		public bool CzyMozliwyRuch()
		{
			for (int i=0; i<8; i++)
				for (int j=0; j<8; j++)
					if (PolozPionek(i, j, false) > 0) return true;
			return false;
		}

		public void Pass()
		{
			numerGracza = 3 - numerGracza;
		}

		// 0 - gra trwa, 1 - plansza zapełniona, 2 - żaden z graczy nie może wykonać ruchu
		public int CzyKoniec(int[] wyniki)
		{
			int[] liczby = new int[3];
			foreach (int pole in plansza) liczby[pole]++;
			if (wyniki != null) liczby.CopyTo(wyniki, 0);
			if (liczby[0] == 0) return 1;
			if (CzyMozliwyRuch()) return 0;
			Pass();
			bool ruchPrzeciwnika = CzyMozliwyRuch();
			Pass();
			return ruchPrzeciwnika ? 0 : 2;
		}

		public static string SymbolPola(int i, int j)
		{
			return (char)('A' + i) + (j+1).ToString();
		}
	}
}
