/*
 * Sets up the state the pages share: one application-wide list of signed-in nicknames, created
 * once at start, and per-session keys for the nickname, a game engine and the
 * play-against-computer flag. The pages read these by the exact key strings used here. When a
 * session ends, its nickname is taken out of the shared list.
 */
namespace ReversiAspNet
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
	using QuariLix.Reversi;
	
	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		public Global()
		{
			InitializeComponent();
		}	
			
		protected void Application_Start(Object sender, EventArgs e)
		{
			Application.Add("listaOsobZalogowanych", new ArrayList());
		}
		
		protected void Session_Start(Object sender, EventArgs e)
		{
			// Starts with no nickname, so Reversi.aspx sends the visitor to Logowanie.aspx first.
			Session.Add("identyfikator", null);
			Session.Add("silnik", new ReversiSilnikAI() );
			Session.Add("graPrzeciwkoKomputerowi", true);
		}
		
		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}
	
		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{
			ArrayList lista = (ArrayList) Application["listaOsobZalogowanych"];
			// Every session shares this list, so the removal happens under the application lock.
			Application.Lock();
			lista.Remove( Session["identyfikator"] );
			Application.UnLock();
		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
			
		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion
	}
}
