/*
 * Shows a fixed-size About dialog with the product name and version in white on blue. Its one OK
 * button is both accept and cancel button, so Enter or Escape closes it with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MSXDiskMgr
{
    /// <summary>
    /// バージョン情報フォーム クラス
    /// </summary>
    public class AboutForm : Form
    {
        private Label lblProduct;
        private Label lblVersion;
        private Button BtnOK;

        /// <summary>
        /// バージョン情報フォーム クラス
        /// </summary>
        public AboutForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// フォームのコントロール初期化処理
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.lblVersion = new Label();
            this.BtnOK = new Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.ForeColor = Color.White;
            this.lblProduct.Location = new Point(12, 15);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Text = Application.ProductName;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.ForeColor = Color.White;
            this.lblVersion.Location = new Point(12, 40);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Text = "Version " + Application.ProductVersion;
            // 
            // BtnOK
            // 
            this.BtnOK.DialogResult = DialogResult.OK;
            this.BtnOK.ForeColor = Color.White;
            this.BtnOK.Location = new Point(197, 72);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new Size(75, 23);
            this.BtnOK.TabIndex = 0;
            this.BtnOK.Text = "OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.BtnOK;
            this.BackColor = Color.Blue;
            this.CancelButton = this.BtnOK;
            this.ClientSize = new Size(284, 107);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblProduct);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
