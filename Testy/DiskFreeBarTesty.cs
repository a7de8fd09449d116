/*
 * Checks the drive bar inside two forms and on its own. The form layout and labels are compared
 * with the bar's own properties, and painted pixels with the used-space ratio. OnPaint is called
 * directly onto a bitmap through the reflection helper in ProgramyTesty, so no window is shown.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JacekMatulewski.Util;
using Xunit;

namespace Testy
{
	public class DiskFreeBarTesty
	{
		[Fact]
		public void DiskFreeNET_WierszNaKazdyNapedZLiczbamiPaska()
		{
			using (Form okno = new DiskFree_.NET.WinForm())
			{
				DiskFreeBar[] paski = okno.Controls.OfType<DiskFreeBar>().ToArray();
				// The form must hold one bar per logical drive whose root directory currently
				// exists.
				Assert.Equal(Directory.GetLogicalDrives().Count(Directory.Exists), paski.Length);
				// Expected height is 30 plus 50 per bar plus 15, so two drives give 145.
				Assert.Equal(30 + 50 * paski.Length + 15, okno.Height);
				foreach (DiskFreeBar pasek in paski)
				{
					string calkowita = " MB / " + pasek.DiskSize / 1024 / 1024 + " MB (" + 100 * pasek.DiskOccupiedSpace / pasek.DiskSize + "%)";
					Label liczby = okno.Controls.OfType<Label>().Single(l => l.Top == pasek.Top - 20 && l.Text.EndsWith(calkowita));
					Assert.Equal(pasek.Right, liczby.Right);
					Assert.Contains(pasek.DriveLetter + ":  " + pasek.DriveVolumeName + "  (" + pasek.DriveFileSystem + ", " + pasek.DriveDescription + ")",
						okno.Controls.OfType<Label>().Select(l => l.Text));
				}
			}
		}

		[Fact]
		public void DiskFreeBarDemo_PasekDyskuC()
		{
			using (Form okno = new DiskFreeBar_Demo.WinForm())
			{
				DiskFreeBar pasek = okno.Controls.OfType<DiskFreeBar>().Single();
				Assert.Equal('C', pasek.DriveLetter);
				Assert.True(pasek.DiskSize > 0);
			}
		}

		[Fact]
		public void DiskFreeBar_MalujeCzescZajetaIWolnaWProporcji()
		{
			using (DiskFreeBar pasek = new DiskFreeBar())
			using (Bitmap obraz = new Bitmap(1000, 10))
			{
				pasek.Size = obraz.Size;
				using (Graphics g = Graphics.FromImage(obraz))
					ProgramyTesty.Wywolaj(pasek, "OnPaint", new PaintEventArgs(g, pasek.ClientRectangle));
				// Integer math on longs, multiplying before dividing, only approximates the width
				// OnPaint computes in double. The pixels one step either side of it are checked so
				// that a one-pixel rounding difference does not matter.
				int granica = (int)(1000 * pasek.DiskOccupiedSpace / pasek.DiskSize);
				Assert.Equal(Color.Red.ToArgb(), obraz.GetPixel(granica - 1, 5).ToArgb());
				Assert.Equal(Color.Green.ToArgb(), obraz.GetPixel(granica + 1, 5).ToArgb());
				Assert.Equal(Color.Green.ToArgb(), obraz.GetPixel(999, 5).ToArgb());
			}
		}
	}
}
