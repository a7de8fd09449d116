/*
 * Loads a Reversi engine assembly through reflection, checks it, and shows a move the engine
 * suggests. Main loads the assembly into the static field, checks that the named class exists, and
 * checks that its named method returns int[] and takes no parameters. The constructor then creates
 * an instance of that class, invokes the method and shows the result. Both steps share the static
 * assembly field and the static message log, so the form may only be built after Main's checks
 * succeed. Each step is shown in a message box and appended to the log, which ends up in the rich
 * text box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
namespace ReversiDynDLL
{
	public class WinForm : System.Windows.Forms.Form
	{
		private const string nazwaPlikuDLL = "QuariLix.Reversi.dll";
		private const string nazwaKlasyRSAI = "QuariLix.Reversi.ReversiSilnikAI";
		private const string nazwaMetodyPNR = "ProponujNajlepszyRuch";
		/// <summary>
		/// The return type is checked against its Type.ToString() text, so this string must match
		/// that format exactly.
		/// </summary>
		private const string typMetodyPNR = "System.Int32[]";
		/// <summary>
		/// The checks reject only counts above this, so zero means the method must be
		/// parameterless.
		/// </summary>
		private const int liczbaArgumentowMetodyPNR = 0;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.ComponentModel.Container components = null;
		static private string komunikaty = "";

		public WinForm()
		{
			InitializeComponent();

			try
			{
			  // This relies on zbior having been set by Main, and the class needs a public
			  // parameterless constructor.
			  Object obiekt = zbior.CreateInstance(nazwaKlasyRSAI);
			  MessageBox.Show("Utworzono obiekt typu " + obiekt);
			  komunikaty += "Utworzono obiekt typu " + obiekt + "\n\n";
			  MethodInfo metoda = zbior.GetType(nazwaKlasyRSAI).GetMethod(nazwaMetodyPNR);
			  // The argument array is null because the method takes no parameters. The result
			  // needs at least two elements, or the indexing below throws and the catch reports
			  // it.
			  int[] wspolrzedne = (int[])metoda.Invoke(obiekt, null);
                      MessageBox.Show("Proponowany ruch: (" + wspolrzedne[0] +
                                      "," + wspolrzedne[1] + ")");
			  komunikaty += "Proponowany ruch: (" + wspolrzedne[0] +
                           "," + wspolrzedne[1] + ")";
			  this.richTextBox1.Text = komunikaty;
			}
			catch(Exception e)
			{
				MessageBox.Show("Utworzenie obiektu lub wywołanie metody nie powiodło się (" +
					e.Message + ")");
			}
		}

		/// <summary>
		/// This is set in Main and read by the constructor.
		/// </summary>
		private static Assembly zbior = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// richTextBox1
			// 
			this.richTextBox1.Location = new System.Drawing.Point(16, 16);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(256, 232);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = "richTextBox1";
			// 
			// WinForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(292, 268);
			this.Controls.Add(this.richTextBox1);
			this.Name = "WinForm";
			this.Text = "WinForm";
			this.ResumeLayout(false);

		}
		#endregion

		[STAThread]
		static void Main() 
		{
			try
			{
				// If the file is missing or is not an assembly, LoadFrom throws and the catch ends
				// the program.
				zbior = Assembly.LoadFrom(nazwaPlikuDLL);
				MessageBox.Show("Wczytano zbior:\n" + zbior);
				komunikaty += "Wczytano zbior:\n" + zbior + "\n\n";
				String tekst = "Nazwy klas:\n";
				foreach (Type t in zbior.GetTypes()) tekst += t.FullName + "\n";
				MessageBox.Show(tekst);
				komunikaty += tekst + "\n\n";
				Type typRSAI = zbior.GetType(nazwaKlasyRSAI);
				// Assembly.GetType returns null instead of throwing when the class is absent,
				// hence this check.
				if(typRSAI == null)
					throw new Exception("Nie znaleziono klasy QuariLix.Reversi.ReversiSilnikAI");

				String tekst2 = "Sygnatury metod:\n";
				foreach (MethodInfo m in typRSAI.GetMethods()) tekst2 += m + "\n";
				MessageBox.Show(tekst2);
				komunikaty += tekst2 + "\n\n";
				// If the method has overloads, GetMethod throws AmbiguousMatchException, which is
				// handled by the same catch.
				MethodInfo metodaAI = typRSAI.GetMethod(nazwaMetodyPNR);
				if(metodaAI == null) 
					throw new Exception("Nie znaleziono metody ProponujNajlepszyRuch");
				if(metodaAI.ReturnType.ToString() != typMetodyPNR)
					throw new Exception("Metody ProponujNajlepszyRuch zwraca inny niż oczekiwany typ wartości");
				ParameterInfo [] parameters = metodaAI.GetParameters();
				if(parameters.Length > liczbaArgumentowMetodyPNR)
					throw new Exception("Metody ProponujNajlepszyRuch pobiera argumenty inne niż oczekiwane");

				parameters = metodaAI.GetParameters();
				String tekst3 = "Lista argumentow:\n";
				foreach (ParameterInfo p in parameters)
				{
					tekst3 += p.Position + ". " + p.ParameterType + " " + p.Name + "\n";
				}
				MessageBox.Show(tekst3);
				komunikaty += tekst3 + "\n\n";

				// Check number of the method's parameters.
				if(parameters.Length > liczbaArgumentowMetodyPNR)
					throw new Exception("Metody ProponujNajlepszyRuch pobiera argumenty inne niż oczekiwane");
			}
			catch(Exception e)
			{
				MessageBox.Show("Wczytanie zbioru z pliku QuariLix.Reversi.dll nie powiodło się (" + e.Message +
					")\nAplikacja zostanie zakończona.");
				return;
			}

			// This is reached only after every check above has passed.
			Application.Run(new WinForm());
		}
	}
}
