/*
 * Lists product names in alphabetical order and exposes the row of the selected name through
 * wiersz. OnInit wires the handlers, then base.OnInit raises Init, whose handler replaces the
 * designer's empty DataView with the sorted view of Produkty and fills the list box. Load then
 * runs DataBind on the text boxes and label, so any binding expressions they evaluate see a filled
 * view and a selected item.
 */
namespace SklepSQLAspNet
{
	using System;
	using System.Data;
    using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class WebForm2 : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.ListBox listBox1;
        protected System.Web.UI.WebControls.Label label1;
        protected System.Web.UI.WebControls.Label label2;
        protected System.Web.UI.WebControls.TextBox textBox2;
        protected System.Web.UI.WebControls.Label label3;
        protected System.Web.UI.WebControls.TextBox textBox3;

        protected System.Data.DataView dataView1;
        protected System.Web.UI.WebControls.TextBox textBox1;
        protected System.Web.UI.WebControls.Label label4;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Dołącz dane
            textBox1.DataBind();
            textBox2.DataBind();
            textBox3.DataBind();
            label4.DataBind();
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
            this.dataView1 = new System.Data.DataView();
            ((System.ComponentModel.ISupportInitialize)(this.dataView1)).BeginInit();
            this.Load += new System.EventHandler(this.Page_Load);
            this.Init += new System.EventHandler(this.WebForm2_Init);
            ((System.ComponentModel.ISupportInitialize)(this.dataView1)).EndInit();
		}
		#endregion

        private void WebForm2_Init(object sender, System.EventArgs e)
        {
            DataSet dataSetProdukty = WebForm1.ReadFromSQLServer("Sklep", "Produkty");
            dataView1 = dataSetProdukty.Tables["Produkty"].DefaultView;

            dataView1.Sort = "Nazwa";
            listBox1.DataSource = dataView1;
            listBox1.DataTextField = "Nazwa";
            listBox1.DataValueField = "Nazwa";
            listBox1.DataBind();
            // Init runs before posted data is applied, so on a postback the user's own selection
            // replaces this default.
            listBox1.SelectedIndex = 0;
        }

        protected DataRow wiersz
        {
            get
            {
                // Find searches the Sort column, Nazwa; when no row has that key it returns -1 and
                // wiersz yields null.
                int indeks = dataView1.Find(listBox1.SelectedItem);
                if (indeks >= 0)
                    return dataView1[indeks].Row;
                else
                    return null;
            }
        }

        protected string PobierzDate()
        {
            return DateTime.Now.ToString();
        }
	}
}
