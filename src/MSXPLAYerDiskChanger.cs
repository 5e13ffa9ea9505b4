/*
 * Form that keeps a local store of .sav disk images in a per-user folder and copies a chosen one
 * into the virtual disk folder of MSXPLAYer3, under the file name the selected player mode
 * expects. Load builds the store path and the per-mode name tables, groups the drive controls into
 * slot arrays, and lists the stored files. Those tables are indexed by the mode combo's
 * SelectedIndex, and the slot arrays by drive 0–3 (A–D). Choosing a mode runs SetVDiskStatus,
 * which scans the player folder to mark slots in use, and then rechecks whether insertion is
 * allowed. Inserting copies a file and rescans, while adding or trashing an image changes the
 * store and relists it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Text.RegularExpressions;

using LanvoraLib.DiskAccessLib;

namespace MSXDiskMgr
{
    public partial class MSXPLAYerDiskChanger : Form
    {
        /// <summary>
        /// Status texts for the per-drive labels; btnInsertSAV_Click compares label text with
        /// CS_USING to decide whether to ask before overwriting, so these strings also act as
        /// state.
        /// </summary>
        const string CS_USING = "-- Using --";
        const string CS_NUSING = "-- Not Using --";
        const string CS_CANTUS = "-- Cannot Use --";

        /// <summary>
        /// Number of drive slots A–D; sizes InuseLabel and SelRadio, and the A–D letter class in
        /// the regexes keeps a parsed slot index inside this range.
        /// </summary>
        const int VDSK_CNT = 4;

        /// <summary>
        /// DGRP captures the drive letter from a BASIC-mode image name; only modes 0 and 1 use
        /// these patterns.
        /// </summary>
        const string VDISK_MSX2P = @"MMAG3BASIC_(?<DGRP>[A-D])\.SAV";
        const string VDISK_MSXTR = @"MMAG3BASIC\(TR\)_(?<DGRP>[A-D])\.SAV";
        /// <summary>
        /// Fixed image names for the two development modes, which have a single disk and no drive
        /// letter.
        /// </summary>
        const string VDISK_MSX2P_DV = @"アスキー開発ツールズ.SAV";
        const string VDISK_MSXTR_DV = @"アスキー開発ツールズ(TR).SAV";

        /// <summary>
        /// Store folder path; it ends with a backslash so file names can be appended directly.
        /// </summary>
        string StoreDataFolder;
        string[]    StoreDataFiles;
        string[] VDSK_Match;
        string[] FileWildCard;
        Label[]  InuseLabel;
        RadioButton[]  SelRadio;

        public MSXPLAYerDiskChanger()
        {
            InitializeComponent();
        }

        private void MSXPLAYerDiskChanger_Load(object sender, EventArgs e)
        {
            // Per-user store under ApplicationData, named after the product and created on first
            // run.
            StoreDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + Application.ProductName + @"\";
            if (!Directory.Exists(StoreDataFolder)) {
                Directory.CreateDirectory(StoreDataFolder);
            }
            VDSK_Match = new string[2];
            VDSK_Match[0] = VDISK_MSX2P;
            VDSK_Match[1] = VDISK_MSXTR;
            // Indexed by mode; the '?' in the BASIC entries is both a Directory.GetFiles wildcard
            // and the placeholder replaced with the drive letter on insert.
            FileWildCard = new string[4];
            FileWildCard[0] = "MMAG3BASIC_?.SAV";
            FileWildCard[1] = @"MMAG3BASIC(TR)_?.SAV";
            FileWildCard[2] = VDISK_MSX2P_DV;
            FileWildCard[3] = VDISK_MSXTR_DV;

            SetComponents();
            GetStoreVDiskFiles();
        }
        private void SetComponents()
        {
            // Item order must match FileWildCard, VDSK_Match and the EnumPlayerMode values,
            // because SelectedIndex is used both as the enum value and as the table index.
            cboPlayerMode.Items.Clear();
            cboPlayerMode.Items.Add(Properties.Resources.CBOL_M2PBASIC);
            cboPlayerMode.Items.Add(Properties.Resources.CBOL_MTRBASIC);
            cboPlayerMode.Items.Add(Properties.Resources.CBOL_M2PDEVP);
            cboPlayerMode.Items.Add(Properties.Resources.CBOL_MTRDEVP);

            lvStockList.FullRowSelect = false;
            lvStockList.View = View.Details;
            ColumnHeader VDskFileName = new ColumnHeader(), VDskLastModifyTime = new ColumnHeader();

            VDskFileName.Text = Properties.Resources.LVWH_FNAME;
            VDskFileName.Width = 180;
            VDskFileName.TextAlign = HorizontalAlignment.Left;

            VDskLastModifyTime.Text = Properties.Resources.LVWH_MODIF;
            VDskLastModifyTime.Width = 180;
            VDskLastModifyTime.TextAlign = HorizontalAlignment.Left;

            ColumnHeader[] columns = new ColumnHeader[] { VDskFileName, VDskLastModifyTime };
            lvStockList.Columns.AddRange(columns);

            InuseLabel = new Label[VDSK_CNT];
            InuseLabel[0] = lblUsingDiskA;
            InuseLabel[1] = lblUsingDiskB;
            InuseLabel[2] = lblUsingDiskC;
            InuseLabel[3] = lblUsingDiskD;

            SelRadio = new RadioButton[VDSK_CNT];
            SelRadio[0] = rdoDiskA;
            SelRadio[1] = rdoDiskB;
            SelRadio[2] = rdoDiskC;
            SelRadio[3] = rdoDiskD;

            // Tooltip..
            toolTip.SetToolTip(BtnVDSKSetToLst, Properties.Resources.TLTP_ADDLST);
            toolTip.SetToolTip(BtnVDSKLstDel, Properties.Resources.TLTP_TSHLST);

            // Stays disabled until InsertButtonEnableControl sees both a mode and a drive
            // selected.
            btnInsertSAV.Enabled = false;
        }
        private void GetStoreVDiskFiles()
        {
            String[] strarr = new String[3];

            // Only top-level *.sav files are listed; the full path goes into a third sub-item that
            // has no column but is read back by insert and delete.
            StoreDataFiles = Directory.GetFiles(StoreDataFolder, "*.sav", SearchOption.TopDirectoryOnly);

            lvStockList.Items.Clear();
            foreach (string VDisk in StoreDataFiles) {
                strarr[0] = Path.GetFileName(VDisk);
                strarr[1] = File.GetLastWriteTime(VDisk).ToString("yyyy/MM/dd HH:mm:ss");
                strarr[2] = VDisk;
                lvStockList.Items.Add(new ListViewItem(strarr));
            }
        }

        private void cboPlayerMode_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Status refresh runs first so the drive radios are enabled or disabled for the new
            // mode before the button state is recomputed.
            SetVDiskStatus();
            InsertButtonEnableControl();
        }

        private void BtnVDSKSetToLst_Click(object sender, EventArgs e)
        {
            using OpenFileDialog ofd = new OpenFileDialog();

            ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            ofd.Filter = "MSX PLAYer image file (*.sav) | *.sav";

            if (ofd.ShowDialog() == DialogResult.OK) {
                String Fname = ofd.FileName;
                // Collisions are checked by file name only, so a same-named image from another
                // folder replaces the stored one once the user confirms.
                if (File.Exists(StoreDataFolder + Path.GetFileName(Fname))) {
                    if (MessageBox.Show(Properties.Resources.MSGB_FEXST, "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                        return;
                    }
                }
                File.Copy(Fname, StoreDataFolder + Path.GetFileName(Fname), true);
                GetStoreVDiskFiles();
            }
        }

        private void btnInsertSAV_Click(object sender, EventArgs e)
        {
            MSXPLAYer3 mpl = new MSXPLAYer3();
            string fn = "", ifn = "";
            if (lvStockList.SelectedItems.Count <= 0) {
                MessageBox.Show(Properties.Resources.MSGB_SELFL, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }
            // Full source path from the hidden third sub-item.
            fn = lvStockList.SelectedItems[0].SubItems[2].Text;
            for (int i = 0; i < VDSK_CNT; i++) {
                if (SelRadio[i].Checked) {
                    // The overwrite prompt relies on label text from the last SetVDiskStatus call.
                    if (InuseLabel[i].Text.Equals(CS_USING)) {
                        if (MessageBox.Show(Properties.Resources.MSGB_AUSNG, "QUESTION", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                            return;
                        }
                    }
                    string ifnm = "";
                    // BASIC modes get a lettered name: for drive C (i = 2) in mode 0,
                    // "MMAG3BASIC_?.SAV" becomes "MMAG3BASIC_C.SAV". Development modes use their
                    // fixed name whatever slot is checked.
                    switch(cboPlayerMode.SelectedIndex) {
                        case (int)EnumPlayerMode.MSX2P_M3BASIC:
                        case (int)EnumPlayerMode.MSXTR_M3BASIC:
                            ifnm = FileWildCard[cboPlayerMode.SelectedIndex].Replace('?', (Char)('A' + i));
                            break;
                        case (int)EnumPlayerMode.MSX2P_M3DEVP:
                        case (int)EnumPlayerMode.MSXTR_M3DEVP:
                            ifnm = FileWildCard[cboPlayerMode.SelectedIndex];
                            break;
                    }
                    ifn = mpl.VirtualDiskFolder + ifnm;
                    File.Copy(fn, ifn, true);
                    SetVDiskStatus();
                }
            }
        }
        void InsertButtonEnableControl()
        {
            // Enabled only with a drive checked and a mode chosen; SelectedIndex is -1 while no
            // mode is picked.
            if (SelRadio[0].Checked || SelRadio[1].Checked || SelRadio[2].Checked || SelRadio[3].Checked) {
                if (cboPlayerMode.SelectedIndex >= 0) {
                    btnInsertSAV.Enabled = true;
                    return;
                }
            }
            btnInsertSAV.Enabled = false;
        }

        private void rdoDiskA_CheckedChanged(object sender, EventArgs e)
        {
            InsertButtonEnableControl();
        }

        private void rdoDiskB_CheckedChanged(object sender, EventArgs e)
        {
            InsertButtonEnableControl();
        }

        private void rdoDiskC_CheckedChanged(object sender, EventArgs e)
        {
            InsertButtonEnableControl();
        }

        private void rdoDiskD_CheckedChanged(object sender, EventArgs e)
        {
            InsertButtonEnableControl();
        }

        private void BtnVDSKLstDel_Click(object sender, EventArgs e)
        {
            if (lvStockList.SelectedItems.Count <= 0) {
                MessageBox.Show(Properties.Resources.MSGB_SELFL, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }
            if (MessageBox.Show(Properties.Resources.MSGB_MVTRS, "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                return;
            }
            // Rechecked on disk because the list can be stale until F5 or another refresh.
            string fn = lvStockList.SelectedItems[0].SubItems[2].Text;
            if (!File.Exists(fn)) {
                MessageBox.Show(Properties.Resources.MSGB_FNFND, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!DiskUtils.TrashFile(fn, this.Handle)) {
                MessageBox.Show(Properties.Resources.MSGB_FTRAS, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The list is reloaded even when trashing failed.
            GetStoreVDiskFiles();
        }

        /// <summary>
        /// Resets every label to not-in-use, then marks slots from files in the player's virtual
        /// disk folder; with no mode selected neither case runs and all labels stay not-in-use.
        /// </summary>
        private void SetVDiskStatus()
        {
            MSXPLAYer3 pm = new MSXPLAYer3();
            string fldr;

            for (int i = 0 ; i < VDSK_CNT; i++) {
                InuseLabel[i].Text = CS_NUSING;
            }
            fldr = pm.VirtualDiskFolder;
            switch(cboPlayerMode.SelectedIndex)
            {
                case (int)EnumPlayerMode.MSX2P_M3BASIC:
                case (int)EnumPlayerMode.MSXTR_M3BASIC:
                    // The wildcard narrows the listing and the regex pulls the letter:
                    // "MMAG3BASIC_b.sav" matches case-insensitively, 'b' is upper-cased to 'B',
                    // and Pos = 'B' - 'A' = 1 marks lblUsingDiskB.
                    foreach(string fls in Directory.GetFiles(fldr, FileWildCard[cboPlayerMode.SelectedIndex], SearchOption.TopDirectoryOnly)) {
                        Regex regex = new Regex(VDSK_Match[cboPlayerMode.SelectedIndex], RegexOptions.IgnoreCase);
                        var match = regex.Match(fls);
                        if (match.Success) {
                            Char c = match.Groups["DGRP"].Value.ToUpper().ToCharArray()[0];
                            int Pos = c - 'A';
                            InuseLabel[Pos].Text = CS_USING;
                        }
                    }
                    // Re-enables B–D, which a development mode may have disabled; slot A is not
                    // disabled anywhere here.
                    for (int i = 1; i < VDSK_CNT; i++) {
                        SelRadio[i].Enabled = true;
                    }
                    break;
                case (int)EnumPlayerMode.MSX2P_M3DEVP:
                case (int)EnumPlayerMode.MSXTR_M3DEVP:
                    // Development modes have one disk, reported on slot A; B–D are marked unusable
                    // and their radios disabled.
                    if (File.Exists(fldr + FileWildCard[cboPlayerMode.SelectedIndex])) {
                        InuseLabel[0].Text = CS_USING;
                    }
                    for (int i = 1; i < VDSK_CNT; i++) {
                        InuseLabel[i].Text = CS_CANTUS;
                        SelRadio[i].Enabled = false;
                    }
                    break;
            }
        }

        private void MSXPLAYerDiskChanger_KeyDown(object sender, KeyEventArgs e)
        {
            // The form has KeyPreview set, so F5 reloads the stored list whichever control has
            // focus.
            switch(e.KeyCode) {
                case Keys.F5:
                    GetStoreVDiskFiles();
                    break;
                default:
                    break;
            }
        }
    }
}
