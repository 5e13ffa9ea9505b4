/*
 * Formats a removable disk as MSX-DOS1 or MSX-DOS2 through DiskUtils.FormatDisk, after the user
 * picks a drive, a format type, an optional volume label and the quick-format and startup-disk
 * options. On load, the drive list is filled with removable drives and the format-type combo is
 * bound to a dictionary that maps display names to FormatType values. The drive list is rebuilt
 * every time it drops down. Changing the format type turns the label box and the startup checkbox
 * on or off. Starting a format validates the input, asks for confirmation, disables the controls
 * while the format runs and turns them back on afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MSXDiskMgr
{
    /// <summary>
    /// FDDフォーマットフォーム クラス
    /// </summary>
    public class FDDFormat : Form
    {
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        /// <summary>
        /// Bound to KeyValuePair items of display name and FormatType, so SelectedValue is a
        /// FormatType and Text is a display name.
        /// </summary>
        private ComboBox cboMSXDOSVer;
        private Label label5;
        private GroupBox grpFormatOpt;
        private CheckBox chkStartUpDisk;
        private CheckBox chkQucikFormat;
        /// <summary>
        /// Handed to FormatDisk so the format can show its progress on this bar.
        /// </summary>
        private ProgressBar prgBarFmt;
        private Button BtnStart;
        private Button BtnClose;
        private Label label6;
        /// <summary>
        /// Holds drive names cut to two characters, for example "E:".
        /// </summary>
        private ComboBox cboDrive;
        private TextBox txtVolumeLbl;
        private Label label7;

        /// <summary>
        /// FDDフォーマットフォーム クラス
        /// </summary>
        public FDDFormat()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 開始ボタンのクリックイベント
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">イベント引数</param>
        private void BtnStart_Click(object sender, EventArgs e)
        {
            // Text is empty when nothing is selected, which happens when the list was cleared or
            // no removable drive exists.
            if (this.cboDrive.Text.Equals(""))
            {
                MessageBox.Show(Properties.Resources.MSGB_NODRV, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DriveInfo info = new DriveInfo(this.cboDrive.Text);
            string volume = this.txtVolumeLbl.Text;

            // An empty label skips the check; VolumeLabelInvalidCheck returns true for an
            // acceptable label, so the negation catches labels that fail it.
            if ((!volume.Equals(string.Empty)) && (!this.VolumeLabelInvalidCheck(volume)))
            {
                MessageBox.Show(Properties.Resources.MSGB_INVVL, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (MessageBox.Show(Properties.Resources.MSGB_QFMTM, "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }

            // The controls are locked before the call so the settings cannot change and Start
            // cannot be pressed again while FormatDisk runs.
            this.Cursor = Cursors.WaitCursor;
            this.SetControlEnabled(false);
            LanvoraLib.DiskAccessLib.DiskUtils diskUtils = new LanvoraLib.DiskAccessLib.DiskUtils();
            // The cast works because ValueMember is "Value", the FormatType half of each
            // dictionary entry.
            LanvoraLib.DiskAccessLib.DiskUtils.FormatType type = (LanvoraLib.DiskAccessLib.DiskUtils.FormatType)this.cboMSXDOSVer.SelectedValue;
            bool Quick = this.chkQucikFormat.Checked;
            bool startup = this.chkStartUpDisk.Checked;

            // On a false return the error is shown and the cursor and controls are restored, the
            // same as on the success path.
            if (!diskUtils.FormatDisk(this.cboDrive.Text, type, volume, Quick, startup, this.prgBarFmt))
            {
                MessageBox.Show(Properties.Resources.MSGB_FTEAB, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                this.SetControlEnabled(true);
                return;
            }

            MessageBox.Show(Properties.Resources.MSGB_FTENL, "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.Cursor = Cursors.Default;
            this.SetControlEnabled(true);
            return;
        }

        /// <summary>
        /// 閉じるボタンのクリックイベント
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">イベント引数</param>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// フォーマットフォーム表示時のイベント
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">イベント引数</param>
        private void FDDFormat_Load(object sender, EventArgs e)
        {
            this.SetComboDrive();
            this.cboMSXDOSVer.DisplayMember = "Key";
            this.cboMSXDOSVer.ValueMember = "Value";
            // MSX-DOS1 is listed first, so selecting index 0 below makes DOS1 the starting format
            // type.
            var items = new Dictionary<string, LanvoraLib.DiskAccessLib.DiskUtils.FormatType>()
            {
                { "MSX-DOS1", LanvoraLib.DiskAccessLib.DiskUtils.FormatType.MSX_DOS1 },
                { "MSX-DOS2", LanvoraLib.DiskAccessLib.DiskUtils.FormatType.MSX_DOS2 }
            };

            // A BindingSource over the dictionary lists its KeyValuePair entries, which
            // DisplayMember and ValueMember then read as Key and Value.
            this.cboMSXDOSVer.DataSource = new BindingSource(items, null);
            this.cboMSXDOSVer.SelectedIndex = 0;

            // With no removable drive found, the user is warned and Start is disabled.
            if (this.cboDrive.Items.Count > 0)
            {
                this.cboDrive.SelectedIndex = 0;
            }
            else
            {
                MessageBox.Show(Properties.Resources.MSGB_FDNEX, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.BtnStart.Enabled = false;
            }
        }

        /// <summary>
        /// 物理ドライブのコンボボックスのドロップダウンイベント
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">イベント引数</param>
        private void cboDrive_DropDown(object sender, EventArgs e)
        {
            // Rebuilding here shows drives attached after the form opened; clearing the items also
            // drops the current selection.
            this.SetComboDrive();
        }

        /// <summary>
        /// フォーマットタイプ変更時のイベント
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">イベント引数</param>
        private void cboMSXDOSVer_SelectedValueChanged(object sender, EventArgs e)
        {
            // Returns early while the combo has no items, because SelectedValue is read below.
            if ((this.cboMSXDOSVer == null) || this.cboMSXDOSVer.Items.Count == 0)
            {
                return;
            }
            // A DOS1 format takes no volume label. The startup option is offered only when a DOS1
            // image file path is set in the settings.
            if (this.cboMSXDOSVer.SelectedValue.Equals(LanvoraLib.DiskAccessLib.DiskUtils.FormatType.MSX_DOS1))
            {
                this.txtVolumeLbl.Enabled = false;
                if (Properties.Settings.Default.DOS1ImageFile.Equals(""))
                {
                    this.chkStartUpDisk.Enabled = false;
                }
                else
                {
                    this.chkStartUpDisk.Enabled = true;
                }
            }
            // A DOS2 format accepts a label. The startup option depends on the DOS2 image file
            // setting in the same way.
            if (this.cboMSXDOSVer.SelectedValue.Equals(LanvoraLib.DiskAccessLib.DiskUtils.FormatType.MSX_DOS2))
            {
                this.txtVolumeLbl.Enabled = true;
                if (Properties.Settings.Default.DOS2ImageFile.Equals(""))
                {
                    this.chkStartUpDisk.Enabled = false;
                }
                else
                {
                    this.chkStartUpDisk.Enabled = true;
                }
            }
        }

        /// <summary>
        /// ドライブ一覧の取得
        /// </summary>
        private void SetComboDrive()
        {
            this.cboDrive.Items.Clear();

            DriveInfo[] drives = DriveInfo.GetDrives();

            foreach (DriveInfo info in drives)
            {
                if (info.DriveType == DriveType.Removable)
                {
                    // Names such as "E:\" are cut to their first two characters, giving "E:".
                    this.cboDrive.Items.Add(info.Name.Substring(0, 2));
                }
            }
        }

        /// <summary>
        /// フォームの更新中コントロールを使用不可にする処理
        /// </summary>
        /// <param name="Value">コントロールの使用可否状態</param>
        private void SetControlEnabled(bool Value)
        {
            this.cboDrive.Enabled = Value;
            this.cboMSXDOSVer.Enabled = Value;
            this.grpFormatOpt.Enabled = Value;
            // The label box is enabled again only when the selected type is not DOS1, which
            // matches the state that SelectedValueChanged sets.
            this.txtVolumeLbl.Enabled = Value && !this.cboMSXDOSVer.SelectedValue.Equals(LanvoraLib.DiskAccessLib.DiskUtils.FormatType.MSX_DOS1);
            this.BtnStart.Enabled = Value;
            this.BtnClose.Enabled = Value;
            return;
        }

        /// <summary>
        /// ボリュームラベルの妥当性チェック処理
        /// </summary>
        /// <param name="name">ボリューム名</param>
        /// <returns>妥当性チェックの結果</returns>
        private bool VolumeLabelInvalidCheck(string name)
        {
            // Starts as valid and is set to false by either check below.
            bool isResult = true;

            // Matches control characters 0x00–0x1F, a slash or DEL.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[\x00-\x1F]|/|\x7F");
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");

            if (regex.IsMatch(name))
            {
                isResult = false;
            }
            else
            {
                // The limit applies to Shift_JIS bytes, not characters: "MSXDISK" is 7 bytes and
                // passes, while six full-width characters take 12 bytes and are rejected.
                if (enc.GetBytes(name).Length > 11)
                {
                    isResult = false;
                }
            }

            return isResult;
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container before the base form releases its own
            // resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// フォームのコントロール初期化処理
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FDDFormat));
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.cboMSXDOSVer = new ComboBox();
            this.label5 = new Label();
            this.grpFormatOpt = new GroupBox();
            this.chkStartUpDisk = new CheckBox();
            this.chkQucikFormat = new CheckBox();
            this.prgBarFmt = new ProgressBar();
            this.BtnStart = new Button();
            this.BtnClose = new Button();
            this.label6 = new Label();
            this.cboDrive = new ComboBox();
            this.txtVolumeLbl = new TextBox();
            this.label7 = new Label();
            this.grpFormatOpt.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = Color.White;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderStyle = BorderStyle.Fixed3D;
            this.label2.ForeColor = Color.White;
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderStyle = BorderStyle.Fixed3D;
            this.label3.ForeColor = Color.White;
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = Color.White;
            this.label4.Name = "label4";
            // 
            // cboMSXDOSVer
            // 
            resources.ApplyResources(this.cboMSXDOSVer, "cboMSXDOSVer");
            this.cboMSXDOSVer.BackColor = Color.Blue;
            this.cboMSXDOSVer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboMSXDOSVer.ForeColor = Color.White;
            this.cboMSXDOSVer.FormattingEnabled = true;
            this.cboMSXDOSVer.Name = "cboMSXDOSVer";
            this.cboMSXDOSVer.SelectedValueChanged += new EventHandler(this.cboMSXDOSVer_SelectedValueChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = Color.White;
            this.label5.Name = "label5";
            // 
            // grpFormatOpt
            // 
            resources.ApplyResources(this.grpFormatOpt, "grpFormatOpt");
            this.grpFormatOpt.Controls.Add(this.chkStartUpDisk);
            this.grpFormatOpt.Controls.Add(this.chkQucikFormat);
            this.grpFormatOpt.ForeColor = Color.White;
            this.grpFormatOpt.Name = "grpFormatOpt";
            this.grpFormatOpt.TabStop = false;
            // 
            // chkStartUpDisk
            // 
            resources.ApplyResources(this.chkStartUpDisk, "chkStartUpDisk");
            this.chkStartUpDisk.Name = "chkStartUpDisk";
            this.chkStartUpDisk.UseVisualStyleBackColor = true;
            // 
            // chkQucikFormat
            // 
            resources.ApplyResources(this.chkQucikFormat, "chkQucikFormat");
            this.chkQucikFormat.Name = "chkQucikFormat";
            this.chkQucikFormat.UseVisualStyleBackColor = true;
            // 
            // prgBarFmt
            // 
            resources.ApplyResources(this.prgBarFmt, "prgBarFmt");
            this.prgBarFmt.Name = "prgBarFmt";
            // 
            // BtnStart
            // 
            resources.ApplyResources(this.BtnStart, "BtnStart");
            this.BtnStart.Name = "BtnStart";
            this.BtnStart.UseVisualStyleBackColor = true;
            this.BtnStart.Click += new EventHandler(this.BtnStart_Click);
            // 
            // BtnClose
            // 
            resources.ApplyResources(this.BtnClose, "BtnClose");
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new EventHandler(this.BtnClose_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = Color.White;
            this.label6.Name = "label6";
            // 
            // cboDrive
            // 
            resources.ApplyResources(this.cboDrive, "cboDrive");
            this.cboDrive.BackColor = Color.Blue;
            this.cboDrive.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboDrive.ForeColor = Color.White;
            this.cboDrive.FormattingEnabled = true;
            this.cboDrive.Name = "cboDrive";
            this.cboDrive.DropDown += new EventHandler(this.cboDrive_DropDown);
            // 
            // txtVolumeLbl
            // 
            resources.ApplyResources(this.txtVolumeLbl, "txtVolumeLbl");
            this.txtVolumeLbl.BackColor = Color.Blue;
            this.txtVolumeLbl.ForeColor = Color.White;
            this.txtVolumeLbl.Name = "txtVolumeLbl";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = Color.White;
            this.label7.Name = "label7";
            // 
            // FDDFormat
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Blue;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtVolumeLbl);
            this.Controls.Add(this.cboDrive);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.BtnStart);
            this.Controls.Add(this.prgBarFmt);
            this.Controls.Add(this.grpFormatOpt);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cboMSXDOSVer);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FDDFormat";
            this.Load += new EventHandler(this.FDDFormat_Load);
            this.grpFormatOpt.ResumeLayout(false);
            this.grpFormatOpt.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
