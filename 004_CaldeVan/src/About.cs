/*
 * A fixed-size dialog that shows the application's product name and version on two lines; the OK
 * button closes it, and Enter does the same through AcceptButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CaldeVan
{
    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    public class About : Form
    {
        private Label lblProduct;
        private Button btnOK;

        public About()
        {
            InitializeComponent();
            lblProduct.Text = Application.ProductName + "\r\nVersion " + Application.ProductVersion;
        }

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblProduct.Font = new Font("Microsoft Sans Serif", 12F);
            this.lblProduct.Location = new Point(12, 12);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new Size(296, 60);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(233, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 28);
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(320, 120);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
