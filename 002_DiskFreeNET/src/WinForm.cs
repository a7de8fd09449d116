using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections;

using JacekMatulewski.Util;

namespace DiskFree_.NET
{
	public class WinForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		
		public WinForm()
		{
			InitializeComponent();
			PrzygotujInterfejs(); // wstępnie interfejs jest tworzony w konstruktorze - jest to zgodne z praktykami programowania Windows Forms

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}
				
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(292, 268);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "WinForm";
			this.Text = "DiskFree .NET";
		}

		[STAThread]
		static void Main()
		{
			Application.Run( new WinForm() );
		}

		private void PrzygotujInterfejs()
		{
			// The width is set before the rows are built because each bar's width is taken from
			// the client width.
			this.Width = 640;  // this.Height będzie wyliczona na podstawie ilości wczytanych paneli

			string[] driveNames = System.IO.Directory.GetLogicalDrives();
			ArrayList notEmptyDrives = new ArrayList();

			// Only drives whose root directory exists are kept, so drives with no media or no file
			// system get no row.
			foreach(string driveName in driveNames)
			{
				// sprawdzenie czy napęd jest sformatowany lub pusty (czyli nie istnieje<->istnieje)
				if(System.IO.Directory.Exists(driveName))
					notEmptyDrives.Add(driveName[0]);
			}

			for(int i=0; i<notEmptyDrives.Count; ++i)
			{
				// ArrayList stores the letters boxed, so each must be cast back to char.
				char driveLetter = (char)notEmptyDrives[i];

				DiskFreeBar panel = new DiskFreeBar();
				// Rows are 50 px apart; the label sits at 10+50*i and its bar 20 px lower, e.g.
				// row 2 has the label at y=110 and the bar at y=130.
				panel.Location	= new Point(10, 30+50*i);
				// Subtracting twice X keeps a 10 px margin on both sides.
				panel.Size		= new Size (this.ClientRectangle.Width-2*panel.Location.X, 20);	// wysokość (size.height) ustalona na sztywno
				panel.DriveLetter = driveLetter;
				panel.Parent	= this;

				Label label1 = new Label();
				label1.AutoSize	= true;
				label1.Text		= driveLetter + ":  " +  panel.DriveVolumeName + "  (" + panel.DriveFileSystem + ", " + panel.DriveDescription + ")";
				label1.Location = new Point(10, 10+50*i);
				label1.Parent	= this;
				
				Label label2 = new Label();
				label2.AutoSize	= true;
				// For example, 30 MB used of 120 MB gives (int)(3000/120) = 25.
				int wykorzystaniePrzestrzeniProcent  =  (int)(100*panel.DiskOccupiedSpace/panel.DiskSize);
				label2.Text		= panel.DiskFreeSpace/1024/1024 + " MB / " + panel.DiskOccupiedSpace/1024/1024 + " MB / " + panel.DiskSize/1024/1024 + " MB (" + wykorzystaniePrzestrzeniProcent + "%)";
				// Parented first, so that the AutoSize label already has its width under Mono.
				label2.Parent	= this;
				// Places the label so its right edge lines up with the bar's right edge.
				label2.Location	= new Point(panel.Location.X+panel.Size.Width-label2.Size.Width, 10+50*i);
			}

			// teraz rozciągnięcie wysokości głównego okna (this.Height) w zależności od zawartości:
			this.Height = 30 + 50*notEmptyDrives.Count + 15;
		}
	}
}
