/*
 * A fixed-size dialog that shows the product name and the assembly version, read at run time;
 * Enter presses OK through AcceptButton.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Mbox2Nsf
{
    /// <summary>
    /// The About box: product name, version and an OK button that closes it.
    /// </summary>
    public class About : Form
    {
        private Label lblProduct;
        private Label lblVersion;
        private Button btnOk;

        public About()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.lblVersion = new Label();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Font = new Font("Verdana", 9.75f, FontStyle.Bold);
            this.lblProduct.Location = new Point(20, 20);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Text = "MBOX to NSF Converter";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new Font("Verdana", 9f);
            this.lblVersion.Location = new Point(20, 50);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Text = "Version " + typeof(About).Assembly.GetName().Version;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(200, 85);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "OK";
            // 
            // About
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new Size(295, 125);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About MBOX to NSF Converter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
