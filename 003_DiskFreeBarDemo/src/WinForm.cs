/*
 * Builds a fixed-size Windows Forms window that shows a label above a DiskFreeBar control set to
 * drive C, and Main runs the application with it.
 */
using System.Drawing;
using System.Windows.Forms;
using JacekMatulewski.Util;

namespace DiskFreeBar_Demo {
    public class WinForm : Form {
        public WinForm() {
            components = null;
            InitializeComponent();
        }
        protected override void Dispose(bool disposing) {
            // The component container is released only on an explicit Dispose, not from the
            // finalizer.
            if(disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
        System.ComponentModel.Container components;
        DiskFreeBar diskFreeBar1;
        Label label1;
        private void InitializeComponent() {
            diskFreeBar1 = new DiskFreeBar();
            label1 = new Label();
            this.SuspendLayout();
            // diskFreeBar1
            // 
            this.diskFreeBar1.DriveLetter = 'C';
            this.diskFreeBar1.Location = new Point(8, 24);
            this.diskFreeBar1.Name = "diskFreeBar1";
            this.diskFreeBar1.Size = new Size(272, 32);
            this.diskFreeBar1.TabIndex = 0;
            // label1
            //
            this.label1.Location = new Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(272, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Ilość wolnego miejsca na dysku C:";
            // WinForm
            //
            this.AutoScaleBaseSize = new Size(6, 15);
            this.ClientSize = new Size(292, 64);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.diskFreeBar1);
            this.Name = "WinForm";
            this.Text = "WinForm";
            this.ResumeLayout(false);
        }
        static void Main() {
            Application.Run(new WinForm());
        }
    }
}
