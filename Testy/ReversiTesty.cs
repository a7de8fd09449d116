/*
 * Tests the Reversi engine by playing moves written as square symbols and comparing board states,
 * the player to move and the piece counts that CzyKoniec fills in. Graj replays a move list and
 * asserts each move was legal. Plansza flattens the board row by row into a string, so two states
 * compare with one equality. The last test loads the engine from a separately built assembly,
 * using names read from the form's private static fields.
 */
using System;
using System.IO;
using System.Reflection;
using QuariLix.Reversi;
using Xunit;

namespace Testy
{
	public class ReversiTesty
	{
		// Rozgrywa ruchy zapisane symbolami pól, np. "C4".
		public static ReversiSilnikAI Graj(params string[] ruchy)
		{
			ReversiSilnikAI silnik = new ReversiSilnikAI();
			foreach (string ruch in ruchy)
				Assert.True(silnik.UstawPionek(ruch[0] - 'A', ruch[1] - '1'), ruch);
			return silnik;
		}

		private static string Plansza(ReversiSilnik silnik)
		{
			string opis = "";
			for (int j = 0; j < 8; j++)
				for (int i = 0; i < 8; i++)
					opis += silnik[i, j];
			return opis;
		}

		[Fact]
		public void Otwarcie_RuchOdwracaPionekIOddajeKolej()
		{
			ReversiSilnik silnik = new ReversiSilnik();
			Assert.Equal(2, silnik[3, 3]);
			Assert.Equal(1, silnik[3, 4]);
			Assert.Equal(1, silnik.NumerGraczaWykonujacegoNastepnyRuch());
			Assert.True(silnik.UstawPionek(2, 3));
			Assert.Equal(1, silnik[2, 3]);
			Assert.Equal(1, silnik[3, 3]);
			Assert.Equal(2, silnik.NumerGraczaWykonujacegoNastepnyRuch());
			int[] wyniki = new int[3];
			Assert.Equal(0, silnik.CzyKoniec(wyniki));
			// Counts are empty, player 1, player 2. C4 placed one piece and flipped one, so player
			// 1 has 4, player 2 has 1, and 59 squares stay empty.
			Assert.Equal(new[] { 59, 4, 1 }, wyniki);
		}

		[Fact]
		public void NiedozwolonyRuch_NicNieZmienia()
		{
			ReversiSilnik silnik = new ReversiSilnik();
			string przed = Plansza(silnik);
			Assert.False(silnik.UstawPionek(0, 0));   // nie zamyka żadnej linii
			Assert.False(silnik.UstawPionek(3, 3));   // pole zajęte
			Assert.False(silnik.UstawPionek(2, 2));   // styka się tylko z własnym pionkiem
			Assert.Equal(przed, Plansza(silnik));
			Assert.Equal(1, silnik.NumerGraczaWykonujacegoNastepnyRuch());
		}

		[Fact]
		public void RuchZamykajacyKilkaLinii_OdwracaWszystkie()
		{
			ReversiSilnik silnik = Graj("C4", "C3", "D3", "C5", "B4");
			Assert.Equal(2, silnik.NumerGraczaWykonujacegoNastepnyRuch());
			Assert.True(silnik.UstawPionek(4, 2));   // E3: w lewo, w lewo w dół i w dół
			Assert.Equal(2, silnik[3, 2]);
			Assert.Equal(2, silnik[3, 3]);
			Assert.Equal(2, silnik[4, 3]);
		}

		[Fact]
		public void Pass_OddajeKolejBezRuchu()
		{
			ReversiSilnik silnik = new ReversiSilnik();
			string przed = Plansza(silnik);
			silnik.Pass();
			Assert.Equal(2, silnik.NumerGraczaWykonujacegoNastepnyRuch());
			Assert.Equal(przed, Plansza(silnik));
		}

		[Fact]
		public void CzyKoniec_ZadenGraczNieMozeRuszyc()
		{
			ReversiSilnikAI silnik = Graj("C4", "C3", "C2", "B4", "A5", "F4", "G4", "C5", "D6");
			int[] wyniki = new int[3];
			Assert.Equal(2, silnik.CzyKoniec(wyniki));
			Assert.Equal(new[] { 51, 13, 0 }, wyniki);
			Assert.False(silnik.CzyMozliwyRuch());
			Assert.Null(silnik.ProponujNajlepszyRuch());
		}

		[Fact]
		public void CzyKoniec_ZapelnionaPlansza()
		{
			ReversiSilnikAI silnik = new ReversiSilnikAI();
			// CzyKoniec returns 0 while either player can move, so the current player passes first
			// when only the opponent can. The moves come from the greedy proposal, so the game and
			// its final counts are deterministic.
			while (silnik.CzyKoniec(null) == 0)
			{
				if (!silnik.CzyMozliwyRuch()) silnik.Pass();
				int[] ruch = silnik.ProponujNajlepszyRuch();
				Assert.True(silnik.UstawPionek(ruch[0], ruch[1]));
			}
			int[] wyniki = new int[3];
			Assert.Equal(1, silnik.CzyKoniec(wyniki));
			Assert.Equal(new[] { 0, 19, 45 }, wyniki);
		}

		[Fact]
		public void SymbolPola_KolumnaLiteraWierszLiczba()
		{
			Assert.Equal("A1", ReversiSilnik.SymbolPola(0, 0));
			Assert.Equal("C4", ReversiSilnik.SymbolPola(2, 3));
			Assert.Equal("H8", ReversiSilnik.SymbolPola(7, 7));
		}

		[Fact]
		public void ProponujNajlepszyRuch_OdwracaNajwiecejPionkow()
		{
			string[] ruchy = { "C4", "C3", "D3", "C5", "B4" };
			int[] wyniki = new int[3];
			int najwiecej = 0;
			for (int i = 0; i < 8; i++)
				for (int j = 0; j < 8; j++)
				{
					// A fresh engine is replayed for each trial square, because a successful
					// UstawPionek changes both the board and the turn.
					ReversiSilnik proba = Graj(ruchy);
					if (!proba.UstawPionek(i, j)) continue;
					proba.CzyKoniec(wyniki);
					// Player 2 moves after these five moves, so wyniki[2] grows with each flipped
					// piece, and its maximum marks the best move.
					najwiecej = Math.Max(najwiecej, wyniki[2]);
				}
			ReversiSilnikAI silnik = Graj(ruchy);
			int[] ruch = silnik.ProponujNajlepszyRuch();
			Assert.True(silnik.UstawPionek(ruch[0], ruch[1]));
			silnik.CzyKoniec(wyniki);
			Assert.Equal(najwiecej, wyniki[2]);
		}

		[Fact]
		public void ReversiDynDLL_WczytujeSilnikZPlikuIProponujeRuch()
		{
			Type forma = typeof(ReversiDynDLL.WinForm);
			Func<string, string> stala = nazwa => (string)forma.GetField(nazwa, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			// The DLL is expected two folders above the test output, in the bin folder of the
			// 006_ReversiDynDLL project.
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "006_ReversiDynDLL", "bin");

			Assembly zbior = Assembly.LoadFrom(Path.Combine(folder, stala("nazwaPlikuDLL")));
			object obiekt = zbior.CreateInstance(stala("nazwaKlasyRSAI"));
			MethodInfo metoda = zbior.GetType(stala("nazwaKlasyRSAI")).GetMethod(stala("nazwaMetodyPNR"));
			Assert.Equal(stala("typMetodyPNR"), metoda.ReturnType.ToString());
			Assert.Empty(metoda.GetParameters());
			int[] wspolrzedne = (int[])metoda.Invoke(obiekt, null);
			Assert.True(new ReversiSilnik().UstawPionek(wspolrzedne[0], wspolrzedne[1]));
		}
	}
}
