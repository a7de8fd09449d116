/*
 * Sign-in page where a visitor claims a nickname in the application-wide list, then may sign out,
 * refresh the list or go to the game with the chosen opponent mode. Every request reloads the list
 * box from the shared list in Page_Load. Page_Load also stores that list in a field, which the
 * click handlers can use because they run after Load.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ReversiAspNet
{
	/// <summary>
	/// Summary description for WebForm0.
	/// </summary>
	public class WebForm0 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label label1;
		protected System.Web.UI.WebControls.TextBox textBox1;
		protected System.Web.UI.WebControls.Button button1;
		protected System.Web.UI.WebControls.Label label2;
		protected System.Web.UI.WebControls.ListBox listBox1;
		protected System.Web.UI.WebControls.Button button2;
		protected System.Web.UI.WebControls.Button button3;
		protected System.Web.UI.WebControls.Button button4;

		private ArrayList listaOsobZalogowanych;
		protected System.Web.UI.WebControls.CheckBox checkBox1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			listaOsobZalogowanych = (ArrayList) Application["listaOsobZalogowanych"];

			// Rebuilt on each request, so names that other sessions add or remove show up here.
			listBox1.Items.Clear();
			Application.Lock();
			foreach ( Object identyfikator in listaOsobZalogowanych )
			{
				listBox1.Items.Add( identyfikator.ToString() );
			}
			Application.UnLock();
		}

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{
			this.button4.Click += new System.EventHandler(this.button4_Click);
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.button2.Click += new System.EventHandler(this.button2_Click);
			this.button3.Click += new System.EventHandler(this.button3_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// The lock spans both the Contains check and the Add, so two sessions cannot claim the
			// same nickname in between.
			Application.Lock();

			// An empty nickname only turns the label Sienna; its text stays as it was.
			if ( textBox1.Text == "" )
			{
				label1.ForeColor = Color.Sienna;
			}
			else
				if ( listaOsobZalogowanych.Contains( textBox1.Text ) ) 
				{
					label1.ForeColor = Color.Sienna;
					label1.Text = "Identyfikator jest już zajęty!";
				}
			else
				{
					// Frees the nickname this session signed in with before, if any.
					listaOsobZalogowanych.Remove( Session["identyfikator"] );
					Session["identyfikator"] = textBox1.Text;
					listaOsobZalogowanych.Add( textBox1.Text );

					textBox1.Text = "";
					textBox1.Enabled = false;
					button1.Enabled = false;
					button2.Enabled = true;
					button3.Enabled = true;
					checkBox1.Enabled = true;

					// Reloads the list box so the new nickname appears at once.
					Page_Load(sender, e);
				}

			Application.UnLock();
		}

		private void button4_Click(object sender, System.EventArgs e)
		{	
			Page_Load(sender, e);
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			Application.Lock();

			if ( Session["identyfikator"] != null )
			{
				listaOsobZalogowanych.Remove( Session["identyfikator"] );
				Session.Remove("identyfikator");

				textBox1.Enabled = true;
				button1.Enabled = true;
				button2.Enabled = false;
				button3.Enabled = false;
				checkBox1.Enabled = false;

				Page_Load(sender, e);
			}

			Application.UnLock();
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			// Add replaces the value Session_Start stored, so Reversi.aspx reads the checkbox
			// choice.
			Session.Add("graPrzeciwkoKomputerowi", checkBox1.Checked);

			Response.Redirect("Reversi.aspx");
		}
	}
}
