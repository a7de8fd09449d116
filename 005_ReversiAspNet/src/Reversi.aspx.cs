/*
 * Game page that draws an 8x8 grid of buttons from the session's engine, turns clicks into moves,
 * logs each move per player, shows the score and ends or restarts the game. The grid is rebuilt in
 * OnInit on every request, and Page_Load sends visitors without a nickname to Logowanie.aspx.
 * Human clicks and computer moves both go through kliknieciePolaPlanszy, which applies the move,
 * repaints the buttons and, against the computer, lets player 2 answer at once.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using QuariLix.Reversi;

namespace ReversiAspNet
{
	/// <summary>
	/// Summary description for WebForm1.
	/// </summary>
	public class WebForm1 : System.Web.UI.Page
	{   
		protected System.Web.UI.WebControls.Table table1;
		protected System.Web.UI.WebControls.Button button1;
		protected System.Web.UI.WebControls.ListBox listBox1;
		protected System.Web.UI.WebControls.ListBox listBox2;
		protected System.Web.UI.WebControls.Label label5;
		protected System.Web.UI.WebControls.Label label2;
		protected System.Web.UI.WebControls.Label label3;
		protected System.Web.UI.WebControls.Label label6;
		protected System.Web.UI.WebControls.Label labelMessage;
		protected System.Web.UI.WebControls.Label label1;
		protected System.Web.UI.WebControls.Button button2;
		protected System.Web.UI.WebControls.HyperLink hyperLink1;
		protected System.Web.UI.WebControls.Button button3;

		private static int licznik = 0;
		private ReversiSilnikAI silnik = null;
		/// <summary>
		/// Indexed [column, row], because the inner loop of inicjujPlansze fills the first index.
		/// </summary>
		private Button[,] plansza = new Button[8,8];
		/// <summary>
		/// The engine's cell values and player numbers index this array, so player 1 paints Green
		/// and player 2 Sienna.
		/// </summary>
		private Color[] kolory = 
			new Color[] { Color.Ivory, Color.Green, Color.Sienna};

		private bool graPrzeciwkoKomputerowi = true;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			licznik++;

			if ( Session["identyfikator"] != null )
			{
				labelMessage.Text = "Witaj " + HttpUtility.HtmlEncode((string)Session["identyfikator"]) + "!";
				graPrzeciwkoKomputerowi = (bool) Session["graPrzeciwkoKomputerowi"];
				if ( graPrzeciwkoKomputerowi ) labelMessage.Text += "  (grasz z komputerem)";
				return;
			}

			Response.Redirect("Logowanie.aspx");
		}
		
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			// Must follow InitializeComponent and run before Load, so the freshly created buttons
			// are in the control tree with their Click handlers when ASP.NET raises the postback
			// event.
			inicjujPlansze();
		}
		
		private void InitializeComponent()
		{
			this.button3.Click += new System.EventHandler(this.button3_Click);
			this.button2.Click += new System.EventHandler(this.button2_Click);
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void inicjujPlansze()
		{
			silnik = (ReversiSilnikAI) Session["silnik"];

			System.Reflection.Assembly currentAssembly = 
				System.Reflection.Assembly.GetExecutingAssembly();
			labelMessage.Text = 
				"Wersja:  <font color=green>" +
				 currentAssembly.GetName().Version + "</font>";

			int szerokoscPlanszy = 400;
			int cellWidth = szerokoscPlanszy / 8;
			int cellHeight = szerokoscPlanszy / 8;
			TableRow[] wiersz = new TableRow[8];
			for (int j=0; j<8; j++)
			{ 
				wiersz[j] =  new TableRow();
				table1.Rows.Add( wiersz[j] );
			    for (int i=0; i<8; i++)
			    {
				    TableCell kom;
				    kom =  new TableCell();
				    wiersz[j].Cells.Add(kom); 

				    Button bt = new Button();
				    bt.Width = cellWidth;
				    bt.Height = cellHeight;
				    bt.Click += new System.EventHandler(this.kliknieciePolaPlanszy);
				    kom.Controls.Add(bt);

				    plansza[i,j] = bt;
			    }
			}
			uzgodnijWygladPlanszy();
		}
		
		private void uzgodnijWygladPlanszy()
		{
			for (int i=0; i<8; i++)
			{
				for (int j=0; j<8; j++)
				{
					plansza[i,j].BackColor = kolory[silnik[i,j]];
				}
			}
			button1.BackColor = kolory[silnik.NumerGraczaWykonujacegoNastepnyRuch()];
		}

		private void ruchKomputera()
		{
			int[] wsp = silnik.ProponujNajlepszyRuch();
			// Passes the board button as sender so the computer's move takes the same path as a
			// click.
			kliknieciePolaPlanszy( plansza[ wsp[0],  wsp[1] ], null);
		}
		
		private void kliknieciePolaPlanszy(object sender, System.EventArgs e)
		{
			int i = -1;
			int j = -1;
			// Finds the cell by comparing button references; a sender outside the grid leaves i
			// and j at -1 and throws.
			for (int x=0; x<8; x++)
			{
				for (int y=0; y<8; y++)
				{
					if ( sender == plansza[x,y] )
					{
						i = x;
						j = y;
					}
				}
			}
			if ( i == -1 || j == -1) throw new Exception("Nie zidentyfikowane pole planszy");

			// Read before UstawPionek, since placing a piece changes whose turn it is; this value
			// picks the list box that logs the move.
			int gracz = silnik.NumerGraczaWykonujacegoNastepnyRuch();
			if ( silnik.UstawPionek(i,j) )
			{
				uzgodnijWygladPlanszy();
				switch (gracz)
				{
					case 1 : 
						listBox1.Items.Add( ReversiSilnik.SymbolPola(i,j) );
						break;
					case 2 :
						listBox2.Items.Add( ReversiSilnik.SymbolPola(i,j) );
						break;
				}
				listBox1.SelectedIndex = listBox1.Items.Count-1;
				listBox2.SelectedIndex = listBox2.Items.Count-1;
			}

			int[] wyniki = new int[3];
			// Fills wyniki[1] and wyniki[2] with the two players' counts; a nonzero code ends the
			// game, and 2 means neither player can move.
			int kod = silnik.CzyKoniec(wyniki);

			label5.Text = wyniki[1].ToString();
			label6.Text = wyniki[2].ToString();
			if ( kod == 2 )
			{
				labelMessage.Text = "Uwaga! " +
					"<FONT COLOR=green>Obaj gracze nie mogą wykonać ruchu</FONT>";
			}

			if (kod > 0)
			{
				string kto;
				// A tie is caught below before kto is used, so this else only matters when player
				// 2 leads.
				if (wyniki[1] > wyniki[2]) 
					kto = "zielony!";
				else
					kto = "brązowy!"; 

				// Keeps the both-players-blocked notice above the result.
				labelMessage.Text = (kod == 2 ? labelMessage.Text + "<br>" : "") +
					(wyniki[1] == wyniki[2] ? "Remis!" : "Wygrał gracz " + kto);

				table1.Visible = false;
				button1.Visible = false;
				button2.Visible = true;
			}
			else
			{
				bool czyJestJakisRuchDostepny = silnik.CzyMozliwyRuch();
				if ( ! czyJestJakisRuchDostepny ) 
				{
					labelMessage.Text = "Uwaga! " + "<FONT COLOR=green>" +
						"Gracz " + (silnik.NumerGraczaWykonujacegoNastepnyRuch() == 1?
						"zielony" : "brązowy") +
						" zmuszony jest do oddania ruchu</FONT>";
					// After the pass, control returns unless the computer is playing and now holds
					// player 2's turn.
					silnik.Pass();
					uzgodnijWygladPlanszy();
					// nie ma ruchu i komputer nie nadaje się do grania - konczymy
					if ( !graPrzeciwkoKomputerowi || 
						silnik.NumerGraczaWykonujacegoNastepnyRuch() != 2
						) 
						return;
				}

				// sprawdzic, czy gramy z komputerem
				if ( graPrzeciwkoKomputerowi &&
					silnik.NumerGraczaWykonujacegoNastepnyRuch() == 2 &&
					silnik.CzyKoniec(null) == 0)
				{
					// ruchKomputera re-enters this method, so if the human must pass again, the
					// computer keeps moving until the human can move or the game ends.
					ruchKomputera();
				}	
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Makes the engine's suggested move for whichever player is next, not only for player
			// 2.
			ruchKomputera();
		}
		
		private void button2_Click(object sender, System.EventArgs e)
		{
			silnik = new ReversiSilnikAI();
			// Replaces the session engine so later requests start from the new game; the score
			// labels are set to 2 directly, not read from the engine.
			Session.Add("silnik", silnik);
			listBox1.Items.Clear();
			listBox2.Items.Clear();
			label5.Text = "2";
			label6.Text = "2";
			uzgodnijWygladPlanszy();
			button2.Visible = false;			
			table1.Visible = true;
			button1.Visible = true;
		}
		
		private void button3_Click(object sender, System.EventArgs e)
		{
			ArrayList lista = (ArrayList) Application["listaOsobZalogowanych"];
			Application.Lock();
			lista.Remove( Session["identyfikator"] );
			Application.UnLock();
			Session.Remove("identyfikator");

			// With no nickname left, Page_Load of Reversi.aspx redirects to Logowanie.aspx.
			Response.Redirect("Reversi.aspx");
		}
	}
}
