/*
 * Reads the whole Produkty table of the local Sklep database and binds it to a grid on every page
 * load. The static ReadFromSQLServer helper also serves the other pages, which fetch Produkty,
 * Nabywcy and Zamowienia through it; each call opens its own connection, fills a new DataSet and
 * closes the connection.
 */
namespace SklepSQLAspNet
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;

	public class WebForm1 : System.Web.UI.Page        
	{
        protected System.Web.UI.WebControls.DataGrid dataGrid1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            DataSet dataSetProdukty = ReadFromSQLServer("Sklep", "Produkty");
            dataGrid1.DataSource = dataSetProdukty;
            // DataMember must equal the table name, because ReadFromSQLServer names the filled
            // DataTable after its table argument.
            dataGrid1.DataMember = "Produkty";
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// The table name is bracketed with every ] doubled, so "a]b" becomes [a]]b], and the whole
        /// table is read with no filtering.
        /// </summary>
        public static DataSet ReadFromSQLServer(string databasename, string table)
        {
            string connectionString;
            connectionString = "Data Source=.; Initial Catalog=" +
                   databasename + "; Uid=sklep; Pwd=YOUR_PASSWORD";

            // Create SqlConnection    
            SqlConnection cnn = new SqlConnection(connectionString);

            // Create SqlDataAdapter     
            SqlDataAdapter adapter = new SqlDataAdapter("SELECT * FROM [" + table.Replace("]", "]]") + "]", cnn);
            DataSet dataSet1 = new DataSet();

            // Execute command   
            cnn.Open();
            try
            {
                adapter.Fill(dataSet1, table);
            }
            finally
            {
                cnn.Close();
            }

            return dataSet1;
        }    	
	}
}
