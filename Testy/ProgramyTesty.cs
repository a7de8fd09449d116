/*
 * Runs the console programs under mono with piped input and checks their output. Windows Forms
 * windows are tested without being shown: their protected handlers are called and their private
 * fields read through reflection. Wywolaj is also used by the drive bar tests.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Okna Windows Forms w Mono tworzone są po kolei, w jednym wątku naraz.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Testy
{
	public class ProgramyTesty
	{
		public static string Uruchom(string program, string wejscie)
		{
			// The executable is looked up in the test output folder, next to the test assembly.
			ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program));
			info.UseShellExecute = false;
			info.RedirectStandardInput = info.RedirectStandardOutput = true;
			using (Process proces = Process.Start(info))
			{
				proces.StandardInput.Write(wejscie);
				// Closing input before reading lets the child reach end of input. Reading all
				// output before WaitForExit keeps a full pipe from stalling the child.
				proces.StandardInput.Close();
				string wyjscie = proces.StandardOutput.ReadToEnd();
				proces.WaitForExit();
				Assert.Equal(0, proces.ExitCode);
				return wyjscie;
			}
		}

		public static object Wywolaj(object obiekt, string metoda, params object[] argumenty)
		{
			// Only non-public instance methods are found; for a name that does not exist GetMethod
			// returns null and the Invoke call then throws.
			return obiekt.GetType().GetMethod(metoda, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obiekt, argumenty);
		}

		public static T Pole<T>(object obiekt, string nazwa)
		{
			return (T)obiekt.GetType().GetField(nazwa, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obiekt);
		}

		[Theory]
		[InlineData("MAGDA\n", "dziewczyną")]
		[InlineData("Jan\n", "chłopakiem")]
		[InlineData("\n", "chłopakiem")]
		[InlineData("", "chłopakiem")]
		public void Hello_ZgadujePoOstatniejLiterzeImienia(string wejscie, string odpowiedz)
		{
			Assert.Contains("Niech zgadnę, jesteś " + odpowiedz + "!", Uruchom("Hello.exe", wejscie));
		}

		[Fact]
		public void SystemInfo_WypisujeObieSekcje()
		{
			string wyjscie = Uruchom("SystemInfo.exe", "");
			Assert.Contains("Informacje o systemie:", wyjscie);
			Assert.Matches(@"Czas trwania bieżącej sesji: \d+ dni, \d+ h, \d+ min, \d+ s \(\d+ ms\)", wyjscie);
			Assert.Contains("Informacje o bieżącym użytkowniku", wyjscie);
		}

		[Fact]
		public void DywanGraficzny_MalujeWzorNaCalymObszarze()
		{
			using (Form okno = new DywanGraficzny.WinForm())
			using (Bitmap obraz = new Bitmap(okno.ClientSize.Width, okno.ClientSize.Height))
			{
				using (Graphics g = Graphics.FromImage(obraz))
					Wywolaj(okno, "OnPaint", new PaintEventArgs(g, okno.ClientRectangle));
				Assert.Equal(Color.FromArgb(0, 127, 127).ToArgb(), obraz.GetPixel(0, 0).ToArgb());
				int i = obraz.Width - 1, j = obraz.Height - 1;
				// Same formula the form is expected to use: green comes from the sine of i+j and
				// blue from the sine of j−i, each mapped from −1..1 to 0..255. At (0,0) both sines
				// are 0, giving 127.
				Color rog = Color.FromArgb(0, (int)(127.5 * (1 + Math.Sin((i + j) / 50.0))), (int)(127.5 * (1 + Math.Sin((j - i) / 50.0))));
				Assert.Equal(rog.ToArgb(), obraz.GetPixel(i, j).ToArgb());
			}
		}

		[Fact]
		public void WMMonitor_PokazujeKomunikatyIPolozenieMyszki()
		{
			using (Form okno = new WMMonitor.WinForm())
			{
				// The lParam packs x=100 in the low word (0x64) and y=200 in the high word (0xC8),
				// matching the expected status text.
				Message m = Message.Create(okno.Handle, 0x00A0, IntPtr.Zero, (IntPtr)0x00C80064);
				Wywolaj(okno, "WndProc", m);
				Assert.Equal("(Komunikat) Myszka: 100,200", Pole<StatusBar>(okno, "statusBar1").Text);
				Assert.Contains(0x00A0, Pole<ListBox>(okno, "listBox1").Items.Cast<int>());

				Wywolaj(okno, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 30, 40, 0));
				Assert.Equal("(Zdarzenie) Myszka: 30,40", Pole<StatusBar>(okno, "statusBar1").Text);
			}
		}
	}
}
