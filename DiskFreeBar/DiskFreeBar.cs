/*
 * Paints one drive's space as a bar, red for the used share and green for the rest, and exposes
 * the drive's label, file system, kind and sizes. Each drive property queries a new DriveInfo, so
 * its value is current at each call, and setting the letter repaints the bar.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace JacekMatulewski.Util
{
	/// <summary>
	/// Pasek pokazujący zajętą i wolną część dysku o podanej literze.
	/// </summary>
	public class DiskFreeBar : Control
	{
		private static readonly string[] opisyNapedow =
			{ "nieznany", "bez katalogu głównego", "dysk wymienny", "dysk lokalny", "dysk sieciowy", "napęd CD", "RAM-dysk" };

		private char driveLetter = 'C';

		public char DriveLetter
		{
			get { return driveLetter; }
			set { driveLetter = value; Invalidate(); }
		}

		// W systemie bez liter napędów (Mono w Linuksie) litera oznacza główny system plików "/".
		private DriveInfo Naped
		{
			get { return new DriveInfo(Path.VolumeSeparatorChar == ':' ? driveLetter + ":\\" : "/"); }
		}

		public string DriveVolumeName { get { return Naped.VolumeLabel; } }
		public string DriveFileSystem { get { return Naped.DriveFormat; } }
		public string DriveDescription { get { return opisyNapedow[(int)Naped.DriveType]; } }
		public long DiskSize { get { return Naped.TotalSize; } }
		public long DiskFreeSpace { get { return Naped.TotalFreeSpace; } }
		public long DiskOccupiedSpace { get { return DiskSize - DiskFreeSpace; } }

		protected override void OnPaint(PaintEventArgs e)
		{
			// Casting to double keeps the ratio from truncating to zero. For example, 25 of 100 GB
			// used on a 200-pixel bar gives 0.25 and a red part 50 pixels wide.
			int zajete = (int)(Width * (DiskOccupiedSpace / (double)DiskSize));
			e.Graphics.FillRectangle(Brushes.Red, 0, 0, zajete, Height);
			e.Graphics.FillRectangle(Brushes.Green, zajete, 0, Width - zajete, Height);
			base.OnPaint(e);
		}
	}
}
