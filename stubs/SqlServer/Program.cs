// Zastępstwo (stand-in) serwera Microsoft SQL Server dla sklepu 007, nie sam serwer: nasłuchuje
// na 127.0.0.1:1433, dokąd prowadzi "Data Source=.", i mówi tylko tyle protokołu TDS, ile
// potrzebuje System.Data.SqlClient z Mono. Polecenia i ich parametry wykonuje SQLite
// (Mono.Data.Sqlite) w bazie budowanej przy starcie ze skryptu podanego w wierszu poleceń.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
	class Program
	{
		private static SqliteConnection baza;
		private static readonly DateTime poczatekDat = new DateTime(1900, 1, 1);
		// Typy kolumn wyniku i ich opisy TDS: INTN, INTN, FLTN, DATETIMN, a wszystko inne NVARCHAR.
		private static readonly Type[] typy = { typeof(int), typeof(long), typeof(double), typeof(DateTime) };
		private static readonly byte[][] opisyTypow = { new byte[] { 0x26, 4 }, new byte[] { 0x26, 8 },
			new byte[] { 0x6D, 8 }, new byte[] { 0x6F, 8 }, new byte[] { 0xE7, 0x40, 0x1F, 0x15, 0x04, 0xD0, 0, 0 } };

		static void Main(string[] args)
		{
			// The database lives only in memory and is rebuilt from the script at each start, so
			// rows written by clients are lost when the process ends, unlike SQL Server, which
			// keeps them.
			baza = new SqliteConnection("Data Source=:memory:");
			baza.Open();
			new SqliteCommand(File.ReadAllText(args[0]), baza).ExecuteNonQuery();
			TcpListener serwer = new TcpListener(IPAddress.Loopback, 1433);
			serwer.Start();
			Console.WriteLine("Zastępstwo SQL Server czeka na 127.0.0.1:1433");
			while (true)
			{
				TcpClient klient = serwer.AcceptTcpClient();
				new Thread(() => Obsluz(klient.GetStream())) { IsBackground = true }.Start();
			}
		}

		private static void Obsluz(NetworkStream strumien)
		{
			try
			{
				while (true)
				{
					byte typ;
					byte[] dane = Czytaj(strumien, out typ);
					MemoryStream odpowiedz = new MemoryStream();
					BinaryWriter w = new BinaryWriter(odpowiedz, Encoding.Unicode);
					lock (baza)
					{
						try
						{
							switch (typ)
							{
								case 0x12: // PRELOGIN: wersja, szyfrowanie niedostępne
									w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 2 });
									break;
								case 0x10: // LOGIN7: ENVCHANGE (polskie sortowanie), LOGINACK, DONE
									w.Write(new byte[] { 0xE3, 8, 0, 7, 5, 0x15, 0x04, 0xD0, 0, 0, 0 });
									w.Write((byte)0xAD);
									w.Write((ushort)(1 + 4 + 1 + 2 * 9 + 4));
									w.Write(new byte[] { 1, 0x74, 0, 0, 4, 9 });
									w.Write("SqlServer".ToCharArray());
									w.Write(new byte[] { 15, 0, 0, 0 });
									Koniec(w, 0xFD, 0, 0);
									break;
								case 0x01: // SQL batch
									int naglowki = BitConverter.ToInt32(dane, 0);
									Wykonaj(w, new SqliteCommand(Encoding.Unicode.GetString(dane, naglowki, dane.Length - naglowki), baza), 0xFD);
									break;
								case 0x03: // RPC sp_executesql
									Wykonaj(w, Rpc(dane), 0xFE);
									break;
								default:
									throw new NotSupportedException("Nieobsługiwany pakiet TDS 0x" + typ.ToString("X2"));
							}
						}
						catch (Exception e)
						{
							odpowiedz.SetLength(0);
							Blad(w, e.Message);
							Koniec(w, (byte)(typ == 0x03 ? 0xFE : 0xFD), 2, 0);
						}
					}
					Wyslij(strumien, odpowiedz.ToArray());
				}
			}
			catch (IOException)
			{
				// klient zamknął połączenie
			}
		}

		// Łączy pakiety jednego żądania (status 0x01 ma ostatni z nich).
		private static byte[] Czytaj(Stream s, out byte typ)
		{
			MemoryStream dane = new MemoryStream();
			byte[] naglowek = new byte[8];
			do
			{
				CzytajDokladnie(s, naglowek);
				typ = naglowek[0];
				byte[] czesc = new byte[(naglowek[2] << 8 | naglowek[3]) - 8];
				CzytajDokladnie(s, czesc);
				dane.Write(czesc, 0, czesc.Length);
			} while ((naglowek[1] & 1) == 0);
			return dane.ToArray();
		}

		private static void CzytajDokladnie(Stream s, byte[] bufor)
		{
			for (int i = 0, n; i < bufor.Length; i += n)
				if ((n = s.Read(bufor, i, bufor.Length - i)) == 0) throw new EndOfStreamException();
		}

		private static void Wyslij(Stream s, byte[] dane)
		{
			byte numer = 1;
			int i = 0;
			while (true)
			{
				int n = Math.Min(4088, dane.Length - i);
				bool ostatni = i + n == dane.Length;
				s.Write(new byte[] { 4, (byte)(ostatni ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, numer++, 0 }, 0, 8);
				s.Write(dane, i, n);
				i += n;
				if (ostatni) return;
			}
		}

		// sp_executesql: polecenie, deklaracje parametrów, potem same parametry (int, nvarchar, datetime).
		private static SqliteCommand Rpc(byte[] dane)
		{
			SqliteCommand polecenie = new SqliteCommand(baza);
			int p = BitConverter.ToInt32(dane, 0) + 6; // ALL_HEADERS, FF FF, numer procedury, opcje
			for (int nr = 0; p < dane.Length; nr++)
			{
				string nazwa = Encoding.Unicode.GetString(dane, p + 1, 2 * dane[p]);
				p += 2 + 2 * dane[p];
				byte typ = dane[p++];
				object wartosc = null;
				if (typ == 0xE7)
				{
					int dlugosc = BitConverter.ToUInt16(dane, p + 7);
					p += 9;
					if (dlugosc != 0xFFFF)
					{
						wartosc = Encoding.Unicode.GetString(dane, p, dlugosc);
						p += dlugosc;
					}
				}
				else if (typ == 0x26 || typ == 0x6F)
				{
					int dlugosc = dane[p + 1];
					p += 2;
					if (typ == 0x6F && dlugosc == 8)
						wartosc = poczatekDat.AddDays(BitConverter.ToInt32(dane, p)).AddTicks(BitConverter.ToUInt32(dane, p + 4) * 100000L / 3);
					else if (dlugosc == 4)
						wartosc = BitConverter.ToInt32(dane, p);
					else if (dlugosc == 8)
						wartosc = BitConverter.ToInt64(dane, p);
					p += dlugosc;
				}
				else
					throw new NotSupportedException("Nieobsługiwany typ parametru 0x" + typ.ToString("X2"));

				// The second sp_executesql parameter, the declaration list, is skipped, and each
				// value keeps the type it arrived with. SQL Server instead checks and converts the
				// parameters against those declarations.
				if (nr == 0)
					polecenie.CommandText = (string)wartosc;
				else if (nr > 1)
					polecenie.Parameters.AddWithValue(nazwa, wartosc);
			}
			return polecenie;
		}

		private static void Wykonaj(BinaryWriter w, SqliteCommand polecenie, byte znacznikKonca)
		{
			using (SqliteDataReader r = polecenie.ExecuteReader())
			{
				long wiersze = r.RecordsAffected;
				if (r.FieldCount > 0)
				{
					int[] rodzaje = new int[r.FieldCount];
					w.Write((byte)0x81);
					w.Write((ushort)r.FieldCount);
					for (int i = 0; i < r.FieldCount; i++)
					{
						rodzaje[i] = Array.IndexOf(typy, r.GetFieldType(i));
						// A column of any type outside the four listed goes out as NVARCHAR text,
						// where SQL Server would describe it by its own type.
						if (rodzaje[i] < 0) rodzaje[i] = 4;
						w.Write(0);
						w.Write((ushort)9);
						w.Write(opisyTypow[rodzaje[i]]);
						w.Write((byte)r.GetName(i).Length);
						w.Write(r.GetName(i).ToCharArray());
					}
					for (wiersze = 0; r.Read(); wiersze++)
					{
						w.Write((byte)0xD1);
						for (int i = 0; i < r.FieldCount; i++)
							Wartosc(w, rodzaje[i], r.GetValue(i));
					}
				}
				Koniec(w, znacznikKonca, 0x10, wiersze);
			}
		}

		private static void Wartosc(BinaryWriter w, int rodzaj, object v)
		{
			if (v is DBNull)
			{
				if (rodzaj == 4) w.Write((ushort)0xFFFF);
				else w.Write((byte)0);
				return;
			}
			switch (rodzaj)
			{
				case 0: w.Write((byte)4); w.Write(Convert.ToInt32(v)); break;
				case 1: w.Write((byte)8); w.Write(Convert.ToInt64(v)); break;
				case 2: w.Write((byte)8); w.Write(Convert.ToDouble(v)); break;
				case 3:
					DateTime d = (DateTime)v;
					w.Write((byte)8);
					w.Write((d.Date - poczatekDat).Days);
					w.Write((uint)(d.TimeOfDay.Ticks * 3 / 100000));
					break;
				default:
					string s = Convert.ToString(v);
					w.Write((ushort)(2 * s.Length));
					w.Write(s.ToCharArray());
					break;
			}
		}

		private static void Blad(BinaryWriter w, string komunikat)
		{
			w.Write((byte)0xAA);
			w.Write((ushort)(4 + 1 + 1 + 2 + 2 * komunikat.Length + 1 + 1 + 4));
			// Every failure goes out as error number 50000 with class 16 and the exception
			// message, whatever failed. SQL Server reports the number and severity of the actual
			// error.
			w.Write(50000);
			w.Write((byte)1);
			w.Write((byte)16);
			w.Write((ushort)komunikat.Length);
			w.Write(komunikat.ToCharArray());
			w.Write(new byte[] { 0, 0, 0, 0, 0, 0 }); // nazwa serwera, nazwa procedury, numer wiersza
		}

		private static void Koniec(BinaryWriter w, byte znacznik, ushort status, long liczba)
		{
			w.Write(znacznik);
			w.Write(status);
			w.Write((ushort)0);
			w.Write(liczba);
		}
	}
}
