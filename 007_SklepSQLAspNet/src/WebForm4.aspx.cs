/*
 * Shows the signed-in buyer's data and past orders, and lets them add an order for a product
 * chosen from a drop-down list. Init binds the product list. Load maps the forms-authentication
 * login to a Nabywcy row kept in daneNabywcy and filters Zamowienia into dataViewZamowienia. The
 * button handler reads both fields, which Load must have set in the same request, to number and
 * insert the new order, then reruns Page_Load so the grid reloads from the database.
 */
namespace SklepSQLAspNet
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.Security;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class WebForm4 : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Label label1;
        protected System.Web.UI.WebControls.Label label2;
        protected System.Web.UI.WebControls.Label label3;
        protected System.Web.UI.WebControls.DataGrid dataGrid1;
        protected System.Web.UI.WebControls.Label label4;
        protected System.Web.UI.WebControls.DropDownList dropDownList1;
        protected System.Web.UI.WebControls.TextBox textBox1;
        protected System.Web.UI.WebControls.Label label5;
        protected System.Web.UI.WebControls.Label label6;
        protected System.Web.UI.WebControls.Button button1;
        protected System.Web.UI.WebControls.RangeValidator rangeValidator1;
        /// <summary>
        /// Row of the logged-in buyer, set anew on each Page_Load; button1_Click takes the buyer's
        /// Identyfikator from it.
        /// </summary>
        private System.Data.DataRowView daneNabywcy = null;
        /// <summary>
        /// View over the whole Zamowienia table, narrowed to this buyer only at view level.
        /// </summary>
        private System.Data.DataView dataViewZamowienia = null;

        private void Page_Load(object sender, System.EventArgs e)
        {
            FormsIdentity id = null;
            try
            {
                // The cast throws when the user is not forms-authenticated, and the catch sends
                // them to Logowanie.aspx; return keeps id from being read if the redirect does not
                // end the request.
                id = (FormsIdentity)HttpContext.Current.User.Identity;
            }
            catch
            {
                Response.Redirect("Logowanie.aspx");
                return;
            }           
            String login = id.Name;

            // Odczyt z bazy danych Nabywców
            DataSet dataSetNabywcy = WebForm1.ReadFromSQLServer("Sklep", "Nabywcy");
            // The Login filter compares without case by default, and daneNabywcy takes the first
            // match; with no matching buyer, indexing [0] throws.
            DataView dataViewNabywcy = dataSetNabywcy.Tables["Nabywcy"].DefaultView;

            // Ustalenie kryterium wyszukiwania
            dataViewNabywcy.RowFilter = "Login = '" + login.Replace("'", "''") + "'";

            // Wiersz zawierający dane aktualnego nabywcy
            daneNabywcy = dataViewNabywcy[0];

            // Wyświetla dane istotne dla warunków zakupu
            label1.Text = "<FONT COLOR=Navy>Nazwa:</FONT> " + HttpUtility.HtmlEncode(Convert.ToString(daneNabywcy["Nazwa"]))
                  + "   <FONT COLOR=Navy>(login:</FONT> " + HttpUtility.HtmlEncode(Convert.ToString(daneNabywcy["Login"]))
                  + "<FONT COLOR=Navy>)</FONT>";
            // Database values are HTML-encoded because label Text is written out as markup, while
            // the FONT tags around them must stay literal.
            label2.Text = "<FONT COLOR=Navy>Adres:</FONT> " + HttpUtility.HtmlEncode(Convert.ToString(daneNabywcy["Adres"]));
            label3.Text = "<FONT COLOR=Navy>NIP:</FONT> " + HttpUtility.HtmlEncode(Convert.ToString(daneNabywcy["NIP"]));

            // Dane o wcześniej przyjętych zamówieniach wybranego nabywcy
            DataSet dataSetZamowienia = WebForm1.ReadFromSQLServer("Sklep", "Zamowienia");
            dataViewZamowienia = dataSetZamowienia.Tables["Zamowienia"].DefaultView;
            dataViewZamowienia.RowFilter = "NabywcaID = '" + daneNabywcy["Identyfikator"] + "'";

            dataGrid1.DataSource = dataViewZamowienia;
            dataGrid1.DataBind();
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
            this.button1.Click += new System.EventHandler(this.button1_Click);            
			this.Load += new System.EventHandler(this.Page_Load);
			this.Init += new System.EventHandler(this.WebForm4_Init);
		}
		#endregion 

        // Wykonywane po utworzeniu strony
        private void WebForm4_Init(object sender, System.EventArgs e)
        {
            // Odczyt danych z bazy danych Produkty
            DataSet dataSetProdukty = WebForm1.ReadFromSQLServer("Sklep", "Produkty");
            DataView dataViewProdukty = dataSetProdukty.Tables["Produkty"].DefaultView;

            // Przeslanie zawartosci wiersza Nazwa do listy dropDownList1
            dropDownList1.DataSource = dataViewProdukty;
            dropDownList1.DataTextField = "Nazwa";
            // Value is the product Identyfikator and text its Nazwa, so SelectedValue in
            // button1_Click yields the product ID.
            dropDownList1.DataValueField = "Identyfikator";
            dropDownList1.DataBind();
        }

        /// <summary>
        /// IsValid reflects rangeValidator1 and the page's other validators, which the framework
        /// runs before this Click handler.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            // Walidacja wszystkich kontrolek na stronie
            if (this.IsValid)
            {
                // Pobiera najwyższy niepowtarzalny numer zamówienia
                int numer, numerMax = 0;
                // Scanning Table.Rows covers every buyer's orders, since RowFilter narrows only
                // the view; ids 3, 7 and a non-numeric one give numerMax 7 and a new id of 8, and
                // an empty table gives 1.
                foreach (DataRow w in dataViewZamowienia.Table.Rows)
                {
                    try
                    {
                        // Ids that do not parse as int are skipped by the empty catch.
                        numer = int.Parse(w["Identyfikator"].ToString());
                        if (numer > numerMax) numerMax = numer;
                    }
                    catch
                    {
                    }
                }
                // Musi powstać numer większy o 1 od największego używanego
                int nowyNumerZamowienia = numerMax + 1;
                
                
                //Odczyt danych z wypelnionej stronki
                string nab_id = daneNabywcy["Identyfikator"].ToString();
                string produkt_id = dropDownList1.SelectedValue;
                string ilosc = textBox1.Text;
                string rabat= "0";
                // Date drops the time of day, so an order placed at 14:35 is stored with midnight.
                DateTime data = DateTime.Now.Date;
                string stan = "1";
            
                //zapytanie sql z parametrami dla danych odczytanych z formularza
                string values = "VALUES(@Identyfikator, @NabywcaID, @ProduktID, @Ilosc, @Rabat, @Data, @Stan)";
                    
                // Zapytanie do bazy
                string query = "INSERT INTO Zamowienia(Identyfikator, NabywcaID, ProduktID, Ilosc, Rabat, Data, Stan) " + values;
                // Form values travel as parameters rather than inside the SQL text.
                SqlCommand cmd = new SqlCommand(query);
                cmd.Parameters.AddWithValue("@Identyfikator", nowyNumerZamowienia);
                cmd.Parameters.AddWithValue("@NabywcaID", nab_id);
                cmd.Parameters.AddWithValue("@ProduktID", produkt_id);
                cmd.Parameters.AddWithValue("@Ilosc", ilosc);
                cmd.Parameters.AddWithValue("@Rabat", rabat);
                cmd.Parameters.AddWithValue("@Data", data);
                cmd.Parameters.AddWithValue("@Stan", stan);
                String cs = "Data Source=.; Initial Catalog=Sklep; Uid=sklep; Pwd=YOUR_PASSWORD";
                cmd.Connection = new SqlConnection(cs);
                cmd.Connection.Open();
                try
                {
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    // Open sits outside try, so Close runs only for a connection that opened, even
                    // when ExecuteNonQuery throws.
                    cmd.Connection.Close();
                }
                
                // Oznacza, że wszystkie pola zostały wypełnione poprawnie:
                // - uruchom proces dodawania nowego wiersza do zestawu danych
                // - wyczyść zawartość kontrolek umożliwiających wprowadzenie danych           
                textBox1.Text = "0";
                rangeValidator1.Text = "Zamówienie dodane";
                // Page_Load already ran before this click; calling it again rereads Zamowienia so
                // the grid includes the inserted row.
                Page_Load(sender,e);
            }
        }

	}
}
