/*
 * Lets the user pick two default disk-image paths, kept in application settings, and, when the
 * process has administrator rights, add or remove the program's startup folder in the per-user
 * PATH and set or delete a removable-drive indexing value under a local-machine registry key. The
 * Load handler reads the current state into the controls. btnOK_Click checks the image paths,
 * saves the settings, and then writes PATH and the registry value only if IsAdministrator is still
 * true. btnSetting_Click shows or hides the extra options by resizing the dialog, and
 * AdjustUnitSize scales every pixel size by the screen DPI.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanvoraLib;
using System.Management;
using System.IO;
using System.Security.Principal;
using Microsoft.Win32;
using MSXDiskMgr.Properties;

namespace MSXDiskMgr
{
	/// <summary>
	/// Description of AppSettingForm.
	/// </summary>
	public class AppSettingForm : Form
	{
		/// <summary>
		/// Name of the environment variable that both Load and OK read and write at user scope.
		/// </summary>
		private const string ENV_PATH = "PATH";

		private System.ComponentModel.IContainer components;
		private Button btnOK;
		private Button btnCancel;
		private Label label3;
		private Button btnSetting;
		private Label lblOSFDDProtection;
		private GroupBox grpRegSetting;
		private CheckBox chkIndexRemovable;
		/// <summary>
		/// Load hides this label only when the process is an administrator.
		/// </summary>
		private Label lblWarning;
		private GroupBox grpImageFile;
		private TextBox txtDOS2DiskImage;
		private TextBox txtDOS1DiskImage;
		private Label label2;
		private Label label1;
		/// <summary>
		/// Checked when the startup folder already appears in the user PATH; OK adds the folder or
		/// removes it to match this box.
		/// </summary>
		private CheckBox chkEnviron;

		public AppSettingForm()
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();
		}

        /// <summary>
        /// The collapsed dialog is 492 by 245 at 96 DPI, scaled by AdjustUnitSize; at 144 DPI the
        /// width becomes 738.
        /// </summary>
        private void AppSettingForm_Load(object sender, EventArgs e)
        {
            Width = AdjustUnitSize(492);
            Height = AdjustUnitSize(245);

            // A missing user PATH reads as empty, so Contains and the later string steps never see
            // null.
            String path = Environment.GetEnvironmentVariable(ENV_PATH, EnvironmentVariableTarget.User) ?? string.Empty;
            String CurDir = Application.StartupPath;
            // This is a substring test, so the box is checked if the startup folder text appears
            // anywhere in PATH.
            if (path.Contains(CurDir))
            {
                chkEnviron.Checked = true;
            }
            else
            {
                chkEnviron.Checked = false;
            }

            txtDOS1DiskImage.Text = Settings.Default.DOS1ImageFile;
            txtDOS2DiskImage.Text = Settings.Default.DOS2ImageFile;

            // Non-administrators return here, so btnSetting stays disabled, the warning stays
            // visible and the indexing box keeps its designer state.
            if (!IsAdministrator())
            {
                btnSetting.Enabled = false;
                return;
            }
            else
            {
                lblWarning.Visible = false;
                btnSetting.Enabled = true;
            }

            // The key is opened read-only, and a null result means it is absent, which counts as
            // indexing off.
            using RegistryKey winKeyRead = Registry.LocalMachine.OpenSubKey(StaticConstants.REG_WIN_SEARCH_KEY);
            if (winKeyRead == null)
            {
                chkIndexRemovable.Checked = false;
                return;
            }
            // A missing value defaults to 0, and only exactly 1 counts as enabled.
            if ((int)winKeyRead.GetValue(StaticConstants.REG_WIN_RMVDRV_IDX, 0) == 1)
            {
                chkIndexRemovable.Checked = true;
            }
            else
            {
                chkIndexRemovable.Checked = false;
            }
        }

        /// <summary>
        /// Each non-empty path must name an existing file whose length equals FDD_2DD_SIZE, while
        /// an empty box passes and clears that setting. On the first failure a warning is shown,
        /// focus goes back to the box at fault and nothing is saved.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string DOS1DiskImage = txtDOS1DiskImage.Text;
            string DOS2DiskImage = txtDOS2DiskImage.Text;

            if (!DOS1DiskImage.Equals(string.Empty))
            {
                if (!File.Exists(DOS1DiskImage))
                {
                    MessageBox.Show(Resources.MSGB_FNNST, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtDOS1DiskImage.Focus();
                    return;
                }
                FileInfo info = new FileInfo(DOS1DiskImage);
                if (!info.Length.Equals(StaticConstants.FDD_2DD_SIZE))
                {
                    MessageBox.Show(Resources.MSGB_NO2DD, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtDOS1DiskImage.Focus();
                    txtDOS1DiskImage.SelectAll();
                    return;
                }
            }
            if (!DOS2DiskImage.Equals(string.Empty))
            {
                if (!File.Exists(DOS2DiskImage))
                {
                    MessageBox.Show(Resources.MSGB_FNNST, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtDOS2DiskImage.Focus();
                    txtDOS2DiskImage.SelectAll();
                    return;
                }
                FileInfo info = new FileInfo(DOS2DiskImage);
                if (!info.Length.Equals(StaticConstants.FDD_2DD_SIZE))
                {
                    MessageBox.Show(Resources.MSGB_NO2DD, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtDOS2DiskImage.Focus();
                    return;
                }
            }

            //-------------------------
            //  DiskImage File
            //-------------------------
            Settings.Default.DOS1ImageFile = DOS1DiskImage;
            Settings.Default.DOS2ImageFile = DOS2DiskImage;

            // Settings are saved before the administrator-only part, so image paths are kept even
            // when PATH and the registry are left alone.
            Settings.Default.Save();

            //--------------
            //	管理者権限
            //--------------
            if (IsAdministrator())
            {
                //	PATH 設定
                String path = Environment.GetEnvironmentVariable(ENV_PATH, EnvironmentVariableTarget.User) ?? string.Empty;
                String CurDir = Application.StartupPath;
                // A separator is added only when PATH doesn't already end in one: 'C:\a' becomes
                // 'C:\a;' plus the folder, while 'C:\a;' just gets the folder appended.
                if (chkEnviron.Checked && !path.Contains(CurDir))
                {
                    if (!path.EndsWith(";"))
                    {
                        path = path + @";" + CurDir;
                    }
                    else
                    {
                        path = path + CurDir;
                    }
                    Environment.SetEnvironmentVariable(ENV_PATH, path, EnvironmentVariableTarget.User);
                }
                // The two branches test opposite check states, so only one of them can run on a
                // click.
                if (!chkEnviron.Checked && path.Contains(CurDir))
                {
                    // Removal rebuilds PATH entry by entry, blanking every entry equal to the
                    // startup folder ignoring case and writing ';' after each, so
                    // 'C:\a;D:\app;C:\b' with folder D:\app becomes 'C:\a;;C:\b;'.
                    String[] paths = path.Split(';');
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    foreach (var item in paths)
                    {
                        if (item.ToUpper().Equals(CurDir.ToUpper()))
                        {
                            sb.Append("");
                        }
                        else
                        {
                            sb.Append(item);
                        }
                        sb.Append(";");
                    }
                    path = sb.ToString();
                    Environment.SetEnvironmentVariable(ENV_PATH, path, EnvironmentVariableTarget.User);
                }

                // Remoable Drive Setting
                if (chkIndexRemovable.Checked)
                {
                    // CreateSubKey opens or creates the key for writing under HKLM, and the value
                    // is stored as the DWORD 1.
                    RegistryKey winKeyWr = Registry.LocalMachine.CreateSubKey(StaticConstants.REG_WIN_SEARCH_KEY);
                    winKeyWr.SetValue(StaticConstants.REG_WIN_RMVDRV_IDX, 1, RegistryValueKind.DWord);
                    winKeyWr.Close();
                }
                else
                {
                    // Unchecking deletes the value rather than writing 0, and the false argument
                    // suppresses the exception when the value is already absent.
                    using RegistryKey winKeyDel = Registry.LocalMachine.OpenSubKey(StaticConstants.REG_WIN_SEARCH_KEY, true);
                    if (winKeyDel != null)
                    {
                        winKeyDel.DeleteValue(StaticConstants.REG_WIN_RMVDRV_IDX, false);
                    }
                }
            }
            Close();
            this.Dispose();
        }

        /// <summary>
        /// Tests whether the current process identity is in the built-in Administrators role; Load
        /// and OK both call it, so rights are checked again on save.
        /// </summary>
        private bool IsAdministrator()
        {
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// The button text doubles as its state: '6' expands the dialog to a scaled height of 307
        /// and shows the indexing group and PATH box, and '5' collapses it back to 245 and hides
        /// them. Any other text does nothing.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            if (btnSetting.Text.Equals("6"))
            {
                btnSetting.Text = "5";
                Height = AdjustUnitSize(307);
                grpRegSetting.Visible = true;
                chkEnviron.Visible = true;
            }
            else if (btnSetting.Text.Equals("5"))
            {
                btnSetting.Text = "6";
                Height = AdjustUnitSize(245);
                grpRegSetting.Visible = false;
                chkEnviron.Visible = false;
            }
        }

        /// <summary>
        /// Converts a size given at 96 DPI to the form's horizontal DPI and truncates the result;
        /// for example, 245 at 120 DPI gives 306.
        /// </summary>
        private int AdjustUnitSize(int size)
        {
            using Graphics g = this.CreateGraphics();
            return (int)(size * g.DpiX / 96);
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppSettingForm));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Button();
            this.lblOSFDDProtection = new System.Windows.Forms.Label();
            this.grpRegSetting = new System.Windows.Forms.GroupBox();
            this.chkIndexRemovable = new System.Windows.Forms.CheckBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.grpImageFile = new System.Windows.Forms.GroupBox();
            this.txtDOS2DiskImage = new System.Windows.Forms.TextBox();
            this.txtDOS1DiskImage = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.chkEnviron = new System.Windows.Forms.CheckBox();
            this.grpRegSetting.SuspendLayout();
            this.grpImageFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Name = "label3";
            // 
            // btnSetting
            // 
            resources.ApplyResources(this.btnSetting, "btnSetting");
            this.btnSetting.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSetting.FlatAppearance.BorderSize = 0;
            this.btnSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.btnSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Aqua;
            this.btnSetting.ForeColor = System.Drawing.Color.White;
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // lblOSFDDProtection
            // 
            resources.ApplyResources(this.lblOSFDDProtection, "lblOSFDDProtection");
            this.lblOSFDDProtection.ForeColor = System.Drawing.Color.White;
            this.lblOSFDDProtection.Name = "lblOSFDDProtection";
            // 
            // grpRegSetting
            // 
            resources.ApplyResources(this.grpRegSetting, "grpRegSetting");
            this.grpRegSetting.Controls.Add(this.chkIndexRemovable);
            this.grpRegSetting.ForeColor = System.Drawing.Color.White;
            this.grpRegSetting.Name = "grpRegSetting";
            this.grpRegSetting.TabStop = false;
            // 
            // chkIndexRemovable
            // 
            resources.ApplyResources(this.chkIndexRemovable, "chkIndexRemovable");
            this.chkIndexRemovable.Name = "chkIndexRemovable";
            this.chkIndexRemovable.UseVisualStyleBackColor = true;
            // 
            // lblWarning
            // 
            resources.ApplyResources(this.lblWarning, "lblWarning");
            this.lblWarning.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.lblWarning.Name = "lblWarning";
            // 
            // grpImageFile
            // 
            resources.ApplyResources(this.grpImageFile, "grpImageFile");
            this.grpImageFile.Controls.Add(this.txtDOS2DiskImage);
            this.grpImageFile.Controls.Add(this.txtDOS1DiskImage);
            this.grpImageFile.Controls.Add(this.label2);
            this.grpImageFile.Controls.Add(this.label1);
            this.grpImageFile.ForeColor = System.Drawing.Color.White;
            this.grpImageFile.Name = "grpImageFile";
            this.grpImageFile.TabStop = false;
            // 
            // txtDOS2DiskImage
            // 
            resources.ApplyResources(this.txtDOS2DiskImage, "txtDOS2DiskImage");
            this.txtDOS2DiskImage.BackColor = System.Drawing.Color.Blue;
            this.txtDOS2DiskImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDOS2DiskImage.ForeColor = System.Drawing.Color.White;
            this.txtDOS2DiskImage.Name = "txtDOS2DiskImage";
            // 
            // txtDOS1DiskImage
            // 
            resources.ApplyResources(this.txtDOS1DiskImage, "txtDOS1DiskImage");
            this.txtDOS1DiskImage.BackColor = System.Drawing.Color.Blue;
            this.txtDOS1DiskImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDOS1DiskImage.ForeColor = System.Drawing.Color.White;
            this.txtDOS1DiskImage.Name = "txtDOS1DiskImage";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Name = "label1";
            // 
            // chkEnviron
            // 
            resources.ApplyResources(this.chkEnviron, "chkEnviron");
            this.chkEnviron.ForeColor = System.Drawing.Color.White;
            this.chkEnviron.Name = "chkEnviron";
            this.chkEnviron.UseVisualStyleBackColor = true;
            // 
            // AppSettingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Blue;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.chkEnviron);
            this.Controls.Add(this.grpImageFile);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.lblOSFDDProtection);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpRegSetting);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppSettingForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AppSettingForm_Load);
            this.grpRegSetting.ResumeLayout(false);
            this.grpRegSetting.PerformLayout();
            this.grpImageFile.ResumeLayout(false);
            this.grpImageFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
