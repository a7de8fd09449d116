using System;
using System.Drawing;
using System.Windows.Forms;
namespace DywanGraficzny{
public partial class WinForm : System.Windows.Forms.Form
{

	public WinForm()
	{
		//
		// The InitializeComponent() call is required for Windows Forms designer support.
		//
		components = null;

		InitializeComponent();
	}

	/// <summary>
	/// The main entry point for the application.
	/// </summary>
	[STAThread]
	static void Main() {
		Application.Run( new WinForm() );
	}
	
	private void WinForm_Paint(object sender, PaintEventArgs e)
	{
		Graphics g = e.Graphics;
		// Sized to the current client area on every paint, so the pattern follows resizing.
		Bitmap bmp = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
		for(int i=0; i<this.ClientSize.Width; i++)
			for(int j=0; j<this.ClientSize.Height; j++)
			{
				// Sin(x) lies in [-1,1], so 127.5*(1+sin) spans 0..255, a valid colour channel;
				// the wave repeats every 2*pi*50, about 314 pixels, along the i+j diagonal.
				int red = (int)(127.5 * (1 + Math.Sin((double)(i+j) / 50)));
				// Using j-i runs the blue wave along the opposite diagonal, so the two crossing
				// waves form the pattern.
				int blue = (int)(127.5 * (1 + Math.Sin((double)(j-i) / 50)));
				bmp.SetPixel(i, j, Color.FromArgb(0, red, blue));
			}
		g.DrawImage(bmp, 0, 0);
		bmp.Dispose();
	}
}
}
