namespace SklepSQLAspNet
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.Security;
    using System.Drawing;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class WebForm3 : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox textBox1;
        protected System.Web.UI.WebControls.TextBox textBox2;
        protected System.Web.UI.WebControls.Label label1;
        protected System.Web.UI.WebControls.Label label2;
        protected System.Web.UI.WebControls.Label label3;
        protected System.Web.UI.WebControls.Button button1;
        protected System.Web.UI.WebControls.Button button2;
        protected System.Web.UI.WebControls.Button button3;

        private void Page_Load(object sender, System.EventArgs e)
        {

        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        private void button1_Click(object sender, System.EventArgs e)
        {
            // Loads the forms settings from configuration, such as the cookie name and path used
            // below.
            FormsAuthentication.Initialize();
            // Odczyt z bazy danych Nabywców
            DataSet dataSetNabywcy = WebForm1.ReadFromSQLServer("Sklep", "Nabywcy");
            // Login and password are matched with a RowFilter expression. Single quotes in the
            // input are doubled so they stay inside the string literals.
            DataView dataViewNabywcy = dataSetNabywcy.Tables["Nabywcy"].DefaultView;

            // Ustalenie kryterium wyszukiwania
            dataViewNabywcy.RowFilter = "Login = '" + textBox1.Text.Replace("'", "''") +
                   "' AND Haslo = '" + textBox2.Text.Replace("'", "''") + "'";

            // W kontrolce DataGrid wyświetlane będą dane z widoku
            // dataViewNabywcy, dostosowane do ustalonego kryterium              
            // (filtr nie rozróżnia wielkości liter, więc hasło porównywane jest jeszcze dokładnie)
            if (dataViewNabywcy.Count == 0 ||
                Convert.ToString(dataViewNabywcy[0]["Haslo"]) != textBox2.Text)
            // Nie znaleziono wiersza o podanym zestawie login-hasło
            {
                // Shown both when no row matches and when the first match fails the exact password
                // comparison.
                label1.Text = "Nieprawidłowy login i/lub hasło! Spróbuj ponownie.";
                label1.ForeColor = Color.Red;
            }
            else
            // OK!
            {
                // Ustalenie zawartości pliku Cookies na podstawie:
                // - formularza logowania
                // - używanego schematu
                // - czasu ważności pliku Cookies
                FormsAuthenticationTicket newTicket = new FormsAuthenticationTicket(
                            1,                  // wersja
                            textBox1.Text,      // login
                            DateTime.Now,       // data utworzenia pliku
                            DateTime.Now.AddMinutes(30), // data przedawnienia
                            false,              // "zapamietaj mnie"
                            FormsAuthentication.FormsCookiePath);// ścieżka pliku

                // Dodanie pliku Cookies do strony
                HttpCookie formsCookie = new HttpCookie(
                            FormsAuthentication.FormsCookieName,
                            FormsAuthentication.Encrypt(newTicket));
                // The cookie has no explicit expiry, so it lasts only for the browser session, and
                // the ticket inside it lapses 30 minutes after login. It must be added before the
                // redirect, which ends the response.
                Response.Cookies.Add(formsCookie);

                // Przekierowanie do strony Nabywcy.aspx
                Response.Redirect("Nabywcy.aspx");
            }
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("ProduktyFormularz.aspx");
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("ProduktyTabela.aspx");
        }
	}
}
