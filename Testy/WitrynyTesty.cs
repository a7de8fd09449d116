/*
 * Tests two sites served on local ports through a small HTTP client that keeps cookies, follows
 * redirects and posts forms back with their hidden fields. Przegladarka keeps the last page and
 * its final address, so each Odeslij posts to wherever the previous response landed. Element and
 * Opcje read values from that page with regular expressions. Reversi tests compare the site with a
 * local ReversiSilnikAI playing the same moves, and shop tests compare pages with the SQL script
 * and known logins.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using QuariLix.Reversi;
using Xunit;

namespace Testy
{
	// Przeglądarka na potrzeby testów: ciasteczka, przekierowania i odesłanie formularza z jego ukrytymi polami.
	public class Przegladarka
	{
		private readonly CookieContainer ciasteczka = new CookieContainer();
		/// <summary>
		/// Adres is the final address after redirects and Strona the body of the last response;
		/// each request overwrites both. Tests read Adres to see whether a login succeeded.
		/// </summary>
		public string Adres, Strona;

		public Przegladarka(string adres)
		{
			Wyslij(adres, null);
		}

		private void Wyslij(string adres, string dane)
		{
			HttpWebRequest zadanie = (HttpWebRequest)WebRequest.Create(adres);
			zadanie.CookieContainer = ciasteczka;
			if (dane != null)
			{
				zadanie.Method = "POST";
				zadanie.ContentType = "application/x-www-form-urlencoded";
				byte[] bajty = Encoding.ASCII.GetBytes(dane);
				zadanie.GetRequestStream().Write(bajty, 0, bajty.Length);
			}
			using (HttpWebResponse odpowiedz = (HttpWebResponse)zadanie.GetResponse())
			using (StreamReader czytnik = new StreamReader(odpowiedz.GetResponseStream(), Encoding.UTF8))
			{
				Adres = odpowiedz.ResponseUri.ToString();
				Strona = czytnik.ReadToEnd();
			}
		}

		// Odsyła formularz strony z polami ukrytymi i podanymi parami nazwa, wartość.
		public void Odeslij(params string[] pola)
		{
			NameValueCollection dane = new NameValueCollection();
			// The pattern needs the attribute order type, name, id, value, so hidden fields
			// rendered in any other order are not resent.
			foreach (Match m in Regex.Matches(Strona, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\""))
				dane[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
			// Pairs are applied after the hidden fields, so a given name replaces a hidden value.
			// An odd count leaves the last name without a value and throws.
			for (int k = 0; k < pola.Length; k += 2)
				dane[pola[k]] = pola[k + 1];
			Wyslij(Adres, string.Join("&", dane.AllKeys.Select(n => n + "=" + HttpUtility.UrlEncode(dane[n]))));
		}

		public string Element(string id)
		{
			// The id goes into the pattern unescaped, and the backreference requires the same tag
			// name to close. The lazy match stops at the first such closing tag. A missing element
			// yields an empty string.
			return Regex.Match(Strona, "<(\\w+)[^>]* id=\"" + id + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline).Groups[2].Value;
		}

		public string[] Opcje(string id)
		{
			return Regex.Matches(Element(id), "<option[^>]*>(.*?)</option>").Cast<Match>().Select(m => HttpUtility.HtmlDecode(m.Groups[1].Value)).ToArray();
		}
	}

	public class WitrynyTesty
	{
		private const string Reversi = "http://127.0.0.1:8005/", Sklep = "http://127.0.0.1:8007/";

		private static Przegladarka Zaloguj(string identyfikator)
		{
			Przegladarka p = new Przegladarka(Reversi + "Logowanie.aspx");
			p.Odeslij("textBox1", identyfikator, "button1", "Zaloguj");
			return p;
		}

		[Fact]
		public void Reversi_RuchGraczaIOdpowiedzKomputera()
		{
			// A fresh GUID-based name keeps each run from hitting the taken-identifier check.
			Przegladarka p = Zaloguj("Gracz" + Guid.NewGuid().ToString("N"));
			p.Odeslij("checkBox1", "on", "button3", "Graj");
			Assert.EndsWith("/Reversi.aspx", p.Adres);

			ReversiSilnikAI silnik = new ReversiSilnikAI();
			int[] ruch = silnik.ProponujNajlepszyRuch();
			// Board fields are taken in row-major order, so column i and row j sit at index j*8+i.
			// The opening proposal, C4 at (2, 3), is index 26.
			string pole = Regex.Matches(p.Element("table1"), "name=\"([^\"]+)\"")[ruch[1] * 8 + ruch[0]].Groups[1].Value;
			p.Odeslij(pole, "");

			Assert.True(silnik.UstawPionek(ruch[0], ruch[1]));
			int[] odpowiedz = silnik.ProponujNajlepszyRuch();
			Assert.True(silnik.UstawPionek(odpowiedz[0], odpowiedz[1]));
			int[] wyniki = new int[3];
			silnik.CzyKoniec(wyniki);
			Assert.Equal(new[] { ReversiSilnik.SymbolPola(ruch[0], ruch[1]) }, p.Opcje("listBox1"));
			Assert.Equal(new[] { ReversiSilnik.SymbolPola(odpowiedz[0], odpowiedz[1]) }, p.Opcje("listBox2"));
			Assert.Equal(wyniki[1].ToString(), p.Element("label5"));
			Assert.Equal(wyniki[2].ToString(), p.Element("label6"));
		}

		[Fact]
		public void Reversi_PoKoncuGryTylkoNowaGra()
		{
			Przegladarka p = Zaloguj("Gracz" + Guid.NewGuid().ToString("N"));
			p.Odeslij("button3", "Graj");
			// Dwóch graczy: button1 wykonuje ruch za gracza, który ma kolej, aż do końca gry.
			for (int ruch = 0; ruch < 64 && p.Strona.Contains("id=\"button1\""); ruch++)
				p.Odeslij("button1", "Ruch komputera");
			// The loop above stops once button1 is gone or after 64 posts. The game, played only
			// by the site's own moves, must then end with brown, player 2, winning.
			Assert.Contains("Wygrał gracz brązowy!", p.Element("labelMessage"));
			Assert.DoesNotContain("id=\"button1\"", p.Strona);
			p.Odeslij("button2", "Nowa gra");
			Assert.Contains("id=\"button1\"", p.Strona);
		}

		[Fact]
		public void Reversi_ZajetyIdentyfikatorOdrzucony()
		{
			string identyfikator = "Gracz" + Guid.NewGuid().ToString("N");
			Assert.Contains(identyfikator, Zaloguj(identyfikator).Opcje("listBox1"));
			Przegladarka drugi = Zaloguj(identyfikator);
			Assert.Equal("Identyfikator jest już zajęty!", drugi.Element("label1"));
			Assert.Contains("color:Sienna", drugi.Strona);
		}

		[Fact]
		public void Reversi_BezZalogowaniaPrzekierowujeDoLogowania()
		{
			Assert.EndsWith("/Logowanie.aspx", new Przegladarka(Reversi + "Reversi.aspx").Adres);
		}

		[Fact]
		public void Sklep_TabelaZawieraProduktyZeSkryptu()
		{
			string skrypt = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "007_SklepSQLAspNet", "Sklep.sql"));
			string tabela = new Przegladarka(Sklep + "ProduktyTabela.aspx").Element("dataGrid1");
			// Each INSERT captures its first two values, a number and a quoted text without
			// apostrophes, which must appear as adjacent cells.
			MatchCollection produkty = Regex.Matches(skrypt, @"INSERT INTO Produkty VALUES \((\d+), '([^']*)'");
			Assert.NotEmpty(produkty);
			foreach (Match m in produkty)
				Assert.Contains("<td>" + m.Groups[1].Value + "</td><td>" + m.Groups[2].Value + "</td>", tabela);
		}

		[Fact]
		public void Sklep_FormularzPokazujeWybranyProdukt()
		{
			Przegladarka p = new Przegladarka(Sklep + "ProduktyFormularz.aspx");
			Assert.Equal("Drukarka", p.Opcje("listBox1")[0]);
			// Setting __EVENTTARGET to the list imitates an automatic postback, so the server
			// handles the post as a selection change.
			p.Odeslij("listBox1", "Mysz", "__EVENTTARGET", "listBox1");
			Assert.Contains("value=\"Mysz\" name=\"textBox1\"", p.Strona);
			Assert.Contains("value=\"39.5\" name=\"textBox2\"", p.Strona);
			Assert.Contains("value=\"Mysz optyczna, trzy przyciski\" name=\"textBox3\"", p.Strona);
		}

		private static Przegladarka ZalogujDoSklepu(string login, string haslo)
		{
			Przegladarka p = new Przegladarka(Sklep + "Logowanie.aspx");
			p.Odeslij("textBox1", login, "textBox2", haslo, "button1", "Zaloguj");
			return p;
		}

		[Fact]
		public void Sklep_LogowanieINabywca()
		{
			Przegladarka zle = ZalogujDoSklepu("zolw", "zle");
			Assert.EndsWith("/Logowanie.aspx", zle.Adres);
			Assert.Contains("<span id=\"label1\" style=\"color:Red;\">Nieprawidłowy login i/lub hasło!", zle.Strona);
			// The right password in capitals must also fail, so the comparison is case-sensitive.
			Assert.EndsWith("/Logowanie.aspx", ZalogujDoSklepu("zolw", "TAJNE").Adres);

			Przegladarka p = ZalogujDoSklepu("zolw", "tajne");
			Assert.EndsWith("/Nabywcy.aspx", p.Adres);
			Assert.Contains("Żółw i Syn s.c.", HttpUtility.HtmlDecode(p.Element("label1")));
			Assert.Contains("879-123-45-67", p.Element("label3"));
			Assert.Contains("<td>1</td><td>1</td><td>2</td><td>10</td>", p.Element("dataGrid1"));
			Assert.DoesNotContain("<td>2</td><td>2</td>", p.Element("dataGrid1"));
		}

		[Fact]
		public void Sklep_NoweZamowienieIIloscSpozaZakresu()
		{
			Przegladarka p = ZalogujDoSklepu("kowalski", "haslo");
			int wiersze = Regex.Matches(p.Element("dataGrid1"), "<tr>").Count;
			// 5000 must be rejected and leave the order row count unchanged, while 7 must add
			// exactly one row.
			p.Odeslij("dropDownList1", "4", "textBox1", "5000", "button1", "Zamów");
			Assert.Equal(wiersze, Regex.Matches(p.Element("dataGrid1"), "<tr>").Count);
			p.Odeslij("dropDownList1", "4", "textBox1", "7", "button1", "Zamów");
			Assert.Equal(wiersze + 1, Regex.Matches(p.Element("dataGrid1"), "<tr>").Count);
			Assert.Matches("<td>\\d+</td><td>2</td><td>4</td><td>7</td>", p.Element("dataGrid1"));
		}

		[Fact]
		public void Sklep_NabywcyBezZalogowaniaPrzekierowujeDoLogowania()
		{
			Assert.EndsWith("/Logowanie.aspx", new Przegladarka(Sklep + "Nabywcy.aspx").Adres);
		}
	}
}
