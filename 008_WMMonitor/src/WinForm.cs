using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WMMonitor
{
	public class WinForm : System.Windows.Forms.Form
	{
		private const int WM_PAINT = 0x000F;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONUP = 0x0202;
		private const int WM_LBUTTONDBLCLK = 0x0203;
		private const int WM_NCMOUSEMOVE = 0x00A0;

		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.StatusBar statusBar1;

		private System.ComponentModel.Container components = null;

		public WinForm()
		{
			InitializeComponent();
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		// <summary>
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		// </summary>
		private void InitializeComponent()
		{
			listBox1 = new System.Windows.Forms.ListBox();
			statusBar1 = new System.Windows.Forms.StatusBar();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			listBox1.ColumnWidth = 30;
			listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			listBox1.ItemHeight = 16;
			listBox1.Location = new System.Drawing.Point(0, 0);
			listBox1.MultiColumn = true;
			listBox1.Name = "listBox1";
			listBox1.Size = new System.Drawing.Size(292, 260);
			listBox1.TabIndex = 0;
			// 
			// statusBar1
			// 
			statusBar1.Location = new System.Drawing.Point(0, 246);
			statusBar1.Name = "statusBar1";
			statusBar1.Size = new System.Drawing.Size(292, 22);
			statusBar1.TabIndex = 1;
			statusBar1.Text = "statusBar1";
			// 
			// WinForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(292, 268);
			this.Controls.Add(statusBar1);
			this.Controls.Add(listBox1);
			this.Name = "WinForm";
			this.Text = "WinForm";
			this.Load += new System.EventHandler(this.WinForm_Load);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.WinForm_MouseMove);
			this.ResumeLayout(false);

		}
		#endregion

		// <summary>
		// The main entry point for the application.
		// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new WinForm());
		}

		private void WinForm_Load(object sender, System.EventArgs e)
		{

		}

		protected override void WndProc(ref Message m)
		{
			if(m.Msg!=0x0134) 
				listBox1.Items.Add(m.Msg);
			switch(m.Msg)
			{
				case WM_NCMOUSEMOVE:
					long pos, x, y;
					// WM_NCMOUSEMOVE carries screen coordinates, x in the low word and y in the
					// high word, both signed; for lParam 0x00C80064 this gives 100,200.
					pos = (long)m.LParam;
					x = (short)(pos & 0xFFFF);
					y = (short)((pos & 0xFFFF0000)>>16);
					statusBar1.Text = "(Komunikat) Myszka: " + x + "," + y;
					break;
			}
			// Passing every message on keeps the form's normal handling, including raising
			// MouseMove.
			base.WndProc(ref m);
		}

		private void WinForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// These are client coordinates, so they differ from the screen values shown by
			// WndProc.
			statusBar1.Text = "(Zdarzenie) Myszka: " + e.X + "," + e.Y;
		}
	}
}
