/*
 * Drives the main window of a tool that moves MSX disk images between image files and removable
 * drives, and lets the user browse and edit the files inside an image. The first two tabs go
 * through VirtualDisk: one copies a removable drive into a .dsk file and the other writes an image
 * file back to a drive, each after checking the chosen drive, file and media. The third tab mounts
 * a .dsk or .sav image into fop, shows its folders in tvwVDMSX and the current directory's entries
 * in lvwVDFile, and sends drag and drop, clipboard, deletion and new-folder actions through fop
 * before redrawing from fop's directory arrays. Files leave the image by being extracted to the
 * system temp folder and handed out as file-drop path lists. fop and VFDExplore_FileOpened are set
 * together by MountVDisk and cleared together by ClearMountVDisk, while FolderCreated links
 * CreateVDSKNewFolder to the label-edit handler that completes it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using MSXDiskMgr.Properties;
using LanvoraLib.DiskAccessLib;
using static MSXDiskMgr.VFATOperation;

namespace MSXDiskMgr
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The open image, created by MountVDisk as a DSKFATOperation or SAVFATOperation and
        /// disposed by ClearMountVDisk; null whenever no image is mounted. Its CurDir array is the
        /// directory shown in lvwVDFile and RootDir feeds the tree. The hidden last list column
        /// stores an index into CurDir, so those indexes hold only until CurDir is replaced.
        /// </summary>
        private VFATOperation fop;
        /// <summary>
        /// Set to true only after MountVDisk succeeds and reset by ClearMountVDisk, so while it is
        /// true fop is non-null; setMenuCreateNewFolder tests it before reading fop.
        /// </summary>
        private bool VFDExplore_FileOpened = false;
        /// <summary>
        /// Set when CreateVDSKNewFolder adds a placeholder row. lvwVDFile_AfterLabelEdit clears it
        /// once the folder is created or the name is rejected as a duplicate. While it is set, the
        /// next label edit names a new folder instead of renaming an existing entry.
        /// </summary>
        private bool FolderCreated = false;

        public MainForm()
        {
            // The field initializer first gives an empty string; this replaces it with the user's
            // documents folder so the first file dialog opens there, and each dialog that returns
            // a file then moves it to that file's folder.
            SelectedFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            InitializeComponent();
        }

        /// <summary>
        /// Copies a removable drive into a .dsk image. Checks run in order, and each failure warns
        /// and returns: a drive is chosen, a target file is chosen, then either a media type is
        /// selected when forcing the media, or else the drive path exists and IsFloppy2DD accepts
        /// it. Forcing the media skips both drive checks. The overwrite and start confirmations
        /// come next, and answering No to either ends without writing.
        /// </summary>
        private void BtnCreateVDsk_Click(object sender, EventArgs e)
        {
            string strDrive = cboDriveF.Text;
            string strVDSKFile = lblVDiskFileF.Text;
            VirtualDisk.MediaType mt = VirtualDisk.MediaType.DetectType;

            if (strDrive.Equals(string.Empty))
            {
                MessageBox.Show(Resources.MSGB_NODRV, "WARNING",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cboDriveF.Focus();
                return;
            }
            if (strVDSKFile.Equals(string.Empty))
            {
                MessageBox.Show(Resources.MSGB_FNSET, "WARNING",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnBrowseF.Focus();
                return;
            }

            if (chkForceMedia.Checked)
            {
                if (cboMediaType.SelectedIndex < 0)
                {
                    MessageBox.Show(Resources.MSGB_SELMTP, "WARNING",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The indexes follow the order in which SetCboMediaType adds the items: 0 is "2DD
                // - 720KB" and 1 is "1DD - 360KB"; any other index falls back to detection.
                switch (cboMediaType.SelectedIndex)
                {
                    case 0: mt = VirtualDisk.MediaType.Type2DD; break;
                    case 1: mt = VirtualDisk.MediaType.Type1DD; break;
                    default: mt = VirtualDisk.MediaType.DetectType; break;
                }
            }
            else
            {
                mt = VirtualDisk.MediaType.DetectType;

                if (Directory.Exists(strDrive) == false)
                {
                    MessageBox.Show(string.Format(Resources.MSGB_NRFDD, strDrive),
                        "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (DiskUtils.IsFloppy2DD(strDrive) == false)
                {
                    MessageBox.Show(Resources.MSGB_NRWRT, "WARNING",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            if (File.Exists(strVDSKFile))
            {
                DialogResult qret = MessageBox.Show(Resources.MSGB_FEXST, "CONFIRM",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (qret == DialogResult.No)
                {
                    return;
                }
            }
            DialogResult res = MessageBox.Show(Resources.MSGB_PSTRT, "CONFIRM",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res == DialogResult.No)
            {
                return;
            }

            VirtualDisk vfd = new VirtualDisk();

            // The wait cursor and the disabled tab control last through the synchronous write, so
            // no other action can start meanwhile; the cursor is reset before either message box,
            // and the tabs are re-enabled whichever result comes back.
            Cursor = Cursors.WaitCursor;
            tabFunc.Enabled = false;
            // Keeps only the drive letter and colon, for example "E:" from "E:". The combo is a
            // drop-down list filled by SetCboDriveF with two-character entries, and the empty case
            // returned earlier, so the text has at least two characters.
            strDrive = strDrive.Substring(0, 2);
            if (vfd.WriteToDSKFile(strDrive, strVDSKFile, chkErrEmuF.Checked, txtLog, prgBarVFD, mt))
            {
                Cursor = Cursors.Default;
                MessageBox.Show(Resources.MSGB_PNEND, "INFO",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                Cursor = Cursors.Default;
                MessageBox.Show(Resources.MSGB_PAEND, "INFO",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            tabFunc.Enabled = true;
        }

        /// <summary>
        /// Finds the control that really has focus by following ActiveControl down through nested
        /// ContainerControl instances, such as the split containers around the list view, because a
        /// container's ActiveControl stops at the next such container. When a container has no
        /// active control, the container itself is returned. CopyToClipboard and
        /// CreateVDSKNewFolder use the result to act only when a list view has focus.
        /// </summary>
        private Control GetActiveControl(ContainerControl ParentControl)
        {
            Control retControl = ParentControl.ActiveControl;
            if (retControl == null)
            {
                return ParentControl;
            }
            else if (retControl is ContainerControl)
            {
                return GetActiveControl((ContainerControl)retControl);
            }
            else
            {
                return retControl;
            }
        }


        /// <summary>
        /// Asks the shell through SHGetFileInfo for the small icon of a path. The call's return
        /// value is not checked, so on failure the default SHFILEINFO comes back.
        /// </summary>
        private LanvoraLib.DiskAccessLib.WinIOAPI.SHFILEINFO GetPathIcon(string path)
        {
            LanvoraLib.DiskAccessLib.WinIOAPI.SHFILEINFO shinfo = new LanvoraLib.DiskAccessLib.WinIOAPI.SHFILEINFO();
            LanvoraLib.DiskAccessLib.WinIOAPI.SHGetFileInfo(path, 0, ref shinfo,
                (uint)Marshal.SizeOf(shinfo), LanvoraLib.DiskAccessLib.WinIOAPI.SHGFI_ICON | LanvoraLib.DiskAccessLib.WinIOAPI.SHGFI_SMALLICON);

            return shinfo;
        }

        /// <summary>
        /// Folder that the open and save dialogs start in. Both dialogs share it, so a file chosen
        /// in one sets where the next opens.
        /// </summary>
        string SelectedFolder = "";

        private void btnBrowseF_Click(object sender, EventArgs e)
        {
            lblVDiskFileF.Text = ShowSaveFileDialog();
        }

        private void btnBrowseV_Click(object sender, EventArgs e)
        {
            lblVDiskFileV.Text = ShowOpenFileDialog();
        }

        /// <summary>
        /// Returns the chosen path, or an empty string on cancel. Callers treat the empty string as
        /// nothing chosen, either directly or through lblVDiskFileF, which BtnCreateVDsk checks
        /// later.
        /// </summary>
        private string ShowSaveFileDialog()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = "NewDisk.dsk";
            sfd.InitialDirectory = SelectedFolder;
            sfd.ValidateNames = true;
            sfd.Filter = "fMSX/blueMSX image file (*.dsk) | *.dsk";

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                SelectedFolder = Path.GetDirectoryName(sfd.FileName);
                return sfd.FileName;
            }
            else
            {
                return "";
            }
        }


        /// <summary>
        /// Same contract as ShowSaveFileDialog, but for an existing image: .dsk images are the
        /// first filter and .sav images the second.
        /// </summary>
        private string ShowOpenFileDialog()
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                InitialDirectory = SelectedFolder,
                CheckPathExists = true,
                ValidateNames = true,
                Filter = "fMSX/blueMSX image file (*.dsk) | *.dsk|" +
                            "MSX PLAYer image file(*.sav) | *.sav"
            };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SelectedFolder = Path.GetDirectoryName(dlg.FileName);
                return dlg.FileName;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Fills the two drive lists and the media list and sets up the list view columns, then
        /// decides whether lblWarning shows. The warning stays hidden only when the registry key
        /// exists and its value reads 1; a missing key, or a missing value read as the default 0,
        /// shows it. The using declaration disposes the key at the end of the method. The
        /// MSXPLAYerDiskChanger menu item is enabled only when MSXPLAYer3 reports itself installed.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            SetCboDriveF();
            SetCboDriveV();
            SetCboMediaType();
            InitlvwVDFile();

            using RegistryKey regWin = Registry.LocalMachine.OpenSubKey(StaticConstants.REG_WIN_SEARCH_KEY);
            if (regWin == null)
            {
                lblWarning.Visible = true;
            }
            else
            {
                int nRMValue = (int)regWin.GetValue(StaticConstants.REG_WIN_RMVDRV_IDX, 0);
                if (nRMValue == 1) lblWarning.Visible = false;
                else lblWarning.Visible = true;
            }

            MSXPLAYer3 mplayer = new MSXPLAYer3();
            if(mplayer.IsInstalled()) mnuSetVDSKtoMSXPLAYer.Enabled = true;
            else mnuSetVDSKtoMSXPLAYer.Enabled = false;
        }

        /// <summary>
        /// Lists each removable drive by the first two characters of its name, so "E:\" becomes
        /// "E:". The list is cleared first because this runs again on every drop-down, which keeps
        /// newly inserted or removed drives current without duplicates.
        /// </summary>
        private void SetCboDriveF()
        {
            DriveInfo[] drives = DriveInfo.GetDrives();
            string strDrv = "";

            cboDriveF.Items.Clear();
            foreach (DriveInfo di in drives)
            {
                if (di.DriveType.Equals(DriveType.Removable))
                {
                    strDrv = di.Name.Substring(0, 2);
                    cboDriveF.Items.Add(strDrv);
                }
            }

        }
        /// <summary>
        /// Same as SetCboDriveF, for the drive list on the image-to-drive tab.
        /// </summary>
        private void SetCboDriveV()
        {
            DriveInfo[] drives = DriveInfo.GetDrives();
            string strDrv = "";

            cboDriveV.Items.Clear();
            foreach (DriveInfo di in drives)
            {
                if (di.DriveType.Equals(DriveType.Removable))
                {
                    strDrv = di.Name.Substring(0, 2);
                    cboDriveV.Items.Add(strDrv);
                }
            }
        }

        /// <summary>
        /// BtnCreateVDsk's switch maps these two items to media types by their order, so adding or
        /// reordering entries means updating that switch too.
        /// </summary>
        private void SetCboMediaType()
        {
            cboMediaType.Items.Clear();
            cboMediaType.Items.Add("2DD - 720KB");
            cboMediaType.Items.Add("1DD - 360KB");
        }

        /// <summary>
        /// Every tab keeps the log box in front. The Edit menu is then enabled or disabled for the
        /// newly chosen tab.
        /// </summary>
        private void tabFunc_Selected(object sender, TabControlEventArgs e)
        {
            switch (e.TabPageIndex)
            {
                case 0:
                    txtLog.BringToFront();
                    break;
                case 1:
                    txtLog.BringToFront();
                    break;
                case 2:
                    txtLog.BringToFront();
                    break;
            }
            SetEditMenuEnable(e.TabPageIndex);
        }

        /// <summary>
        /// Unmounts any current image before the dialog opens, so cancelling leaves nothing mounted
        /// instead of the previous image.
        /// </summary>
        private void btnVDSKMount_Click(object sender, EventArgs e)
        {
            string strFile = "";

            ClearMountVDisk();
            strFile = ShowOpenFileDialog();
            if (!strFile.Equals(""))
            {
                MountVDisk(strFile);
                setMenuCreateNewFolder();
            }
        }

        /// <summary>
        /// Opens an image by its extension, in any case: .DSK uses DSKFATOperation and .SAV uses
        /// SAVFATOperation. The label is filled first because InittvwVDMSX reads the root node's
        /// name from it. The context menu is attached and VFDExplore_FileOpened set only after the
        /// tree and list are built, so a failure before that leaves the flag false.
        /// </summary>
        private void MountVDisk(string FileName)
        {
            string strExt = "";

            lblVDiskMnt.Text = FileName;
            strExt = Path.GetExtension(FileName).ToUpper();
            try
            {
                if (strExt.Equals(".DSK"))
                {
                    fop = new DSKFATOperation(FileName);
                }
                else if (strExt.Equals(".SAV"))
                {
                    fop = new SAVFATOperation(FileName);
                }
                InittvwVDMSX();
                VDFileListShow();
                lvwVDFile.ContextMenuStrip = this.CtxMnuEditFile;
                VFDExplore_FileOpened = true;
            }
            catch (FileNotFoundException)
            {
                // FileNotFoundException derives from IOException, so it must be caught first or
                // this message could never be reached.
                MessageBox.Show(Resources.MSGB_FNFND, "ERROR",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                lblVDiskMnt.Text = "";
            }
            catch (IOException)
            {
                MessageBox.Show(Resources.MSGB_FUSNG, "ERROR",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                lblVDiskMnt.Text = "";
            }
            catch (Exception e)
            {
                // Any other failure shows the message and the stack trace, then unmounts, which
                // also disposes a half-built fop.
                MessageBox.Show(Resources.MSGB_ERROR + e.Message + Environment.NewLine + e.StackTrace, "ERROR",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClearMountVDisk();
            }
        }

        /// <summary>
        /// Rebuilds lvwVDFile from fop.CurDir and refreshes the space line in lblStatus. Entries
        /// not in use and the volume label are skipped. Each row holds five strings: name, write
        /// time, type, size and the entry's index in CurDir. The index has no column header, so it
        /// stays hidden, but it lets other handlers map a row back to its entry.
        /// </summary>
        private void VDFileListShow()
        {
            string[] list = { "", "", "", "", "" };
            
            lvwVDFile.Items.Clear();
            for (int i = 0; i < fop.CurDir.Length; i++)
            {
                if (fop.CurDir[i].UsingFlag && ((fop.CurDir[i].Attribute & FLAGS.Label) == 0))
                {
                    int imgIdx = 0;
                    if ((fop.CurDir[i].Attribute & FLAGS.Directory) != 0)
                    {
                        list[0] = fop.CurDir[i].Name;
                        list[1] = fop.CurDir[i].WriteDateTime.ToString("yyyy/MM/dd HH:mm:ss");
                        list[2] = "Folder";
                        list[3] = "";
                        list[4] = i.ToString();
                        imgIdx = 1;
                    }
                    else
                    {
                        list[0] = fop.CurDir[i].Name;
                        list[1] = fop.CurDir[i].WriteDateTime.ToString("yyyy/MM/dd HH:mm:ss");
                        if (list[0].Contains("."))
                        {
                            // For example, "GAME.BAS" has the extension ".BAS", which shows as
                            // "BAS File".
                            list[2] = Path.GetExtension(list[0]).Substring(1) + " File";
                        }
                        else
                        {
                            list[2] = "File";
                        }
                        list[3] = fop.CurDir[i].Size.ToString();
                        list[4] = i.ToString();
                        imgIdx = 3;
                    }
                    // MSX-DOS1で表示したくないフォルダがあったために追加
                    if (((fop.CurDir[i].Attribute & FLAGS.Directory) == 0)
                        || (fop.CurDir[i].Name.StartsWith(".") == false))
                    {
                        // Directories whose names start with a period, such as the . and ..
                        // entries, are left out; files are added whatever their names.
                        ListViewItem lstTmp = new ListViewItem(list, imgIdx);
                        lvwVDFile.Items.Add(lstTmp);
                    }
                }
            }
            // The "#,0" format groups thousands, so 737280 bytes shows as "737,280" under a
            // culture that groups with commas.
            lblStatus.Text = "Disk Space :" + fop.DiskSpace.ToString("#,0") + " Byte" +
                            ", Disk Free:" + fop.DiskFreeSpace.ToString("#,0") + " Byte";
        }

        /// <summary>
        /// Unmounts the image; ClearMountVDisk disposes fop and empties the tree and the list.
        /// </summary>
        private void BtnEject_Click(object sender, EventArgs e)
        {
            ClearMountVDisk();
            lvwVDFile.ContextMenuStrip = null;
            VFDExplore_FileOpened = false;
        }

        /// <summary>
        /// Builds the tree from scratch. The root node is keyed by the image's file name, first
        /// titled with it and given the drive icon. Below it comes one child per root-directory
        /// folder, keyed by its first cluster number as text and shown with the closed and open
        /// folder icons (1 and 2). A volume-label entry only retitles the root; the key stays the
        /// file name, so lookups by regName still find it.
        /// </summary>
        private void InittvwVDMSX()
        {
            string regName = Path.GetFileName(lblVDiskMnt.Text);
            tvwVDMSX.ImageList = imgVDList;

            tvwVDMSX.Nodes.Clear();
            tvwVDMSX.Nodes.Add(regName, regName, 0);
            for (int i = 0; i < fop.RootDir.Length; i++)
            {
                if (fop.RootDir[i].UsingFlag)
                {
                    if ((fop.RootDir[i].Attribute & FLAGS.Label) != 0)
                    {
                        tvwVDMSX.Nodes[regName].Text = fop.RootDir[i].Name;
                    }
                    else if ((fop.RootDir[i].Attribute & FLAGS.Directory) != 0)
                    {
                        tvwVDMSX.Nodes[0].Nodes.Add(fop.RootDir[i].FirstClusterNo.ToString(),
                            fop.RootDir[i].Name, 1, 2);
                    }
                }
            }
            tvwVDMSX.SelectedNode = tvwVDMSX.Nodes[0];
        }

        /// <summary>
        /// Refreshes only the root's children from fop.RootDir and keeps the root node itself, so
        /// clicking the root drops any deeper levels loaded earlier. regName must match the key
        /// InittvwVDMSX gave the root, which holds while lblVDiskMnt is unchanged.
        /// </summary>
        private void SetVDiskFolderTree()
        {

            string regName = Path.GetFileName(lblVDiskMnt.Text);
            tvwVDMSX.Nodes[0].Nodes.Clear();
            for (int i = 0; i < fop.RootDir.Length; i++)
            {
                if (fop.RootDir[i].UsingFlag)
                {
                    if ((fop.RootDir[i].Attribute & FLAGS.Label) != 0)
                    {
                        tvwVDMSX.Nodes[regName].Text = fop.RootDir[i].Name;
                    }
                    else if ((fop.RootDir[i].Attribute & FLAGS.Directory) != 0)
                    {
                        tvwVDMSX.Nodes[0].Nodes.Add(fop.RootDir[i].FirstClusterNo.ToString(),
                            fop.RootDir[i].Name, 1, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Sets up a details view with four visible columns; rows carry a fifth string, the CurDir
        /// index, that gets no header. LabelEdit is switched on because both F2 renaming and naming
        /// a new folder go through lvwVDFile_AfterLabelEdit. MainForm_Load calls this once, and a
        /// second call would add the columns again.
        /// </summary>
        private void InitlvwVDFile()
        {
            lvwVDFile.FullRowSelect = true;
            lvwVDFile.LabelEdit = true;
            lvwVDFile.View = View.Details;

            ColumnHeader columnHeader1 = new ColumnHeader();
            ColumnHeader columnHeader2 = new ColumnHeader();
            ColumnHeader columnHeader3 = new ColumnHeader();
            ColumnHeader columnHeader4 = new ColumnHeader();

            columnHeader1.Text = Resources.LVWH_FNAME;
            columnHeader1.Width = 200;
            columnHeader1.TextAlign = HorizontalAlignment.Left;
            columnHeader2.Text = Resources.LVWH_MODIF;
            columnHeader2.Width = 200;
            columnHeader2.TextAlign = HorizontalAlignment.Left;
            columnHeader3.Text = Resources.LVWH_FTYPE;
            columnHeader3.Width = 60;
            columnHeader3.TextAlign = HorizontalAlignment.Left;
            columnHeader4.Text = Resources.LVWH_FSIZE;
            columnHeader4.TextAlign = HorizontalAlignment.Right;
            columnHeader4.Width = 50;

            ColumnHeader[] lvwHeaders = { columnHeader1,
                                          columnHeader2,
                                          columnHeader3,
                                          columnHeader4 };

            lvwVDFile.Columns.AddRange(lvwHeaders);
            Font fonts = new Font("MS UI Gothic", 9);
            lvwVDFile.Font = fonts;
            lvwVDFile.SmallImageList = imgVDList;
        }

        /// <summary>
        /// Unmounts: disposes and drops fop, clears the flag and the context menu, and empties the
        /// tree and list. The null-conditional Dispose lets it run when nothing is mounted, as
        /// btnVDSKMount_Click and NewVDiskCreate do before each mount.
        /// </summary>
        private void ClearMountVDisk()
        {
            lblVDiskMnt.Text = "";
            lblStatus.Text = "";
            fop?.Dispose();
            fop = null;
            VFDExplore_FileOpened = false;
            lvwVDFile.ContextMenuStrip = null;

            tvwVDMSX.Nodes.Clear();
            lvwVDFile.Items.Clear();
        }

        /// <summary>
        /// Accepts a drop only when Windows file paths are offered and an image is mounted, because
        /// lvwVDFile_DragDrop writes through fop without checking it.
        /// </summary>
        private void lvwVDFile_DragEnter(object sender, DragEventArgs e)
        {
            if ((fop != null) && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Drags the selected entries out of the image: GetListFileNames extracts them to the temp
        /// folder, and the drag carries those paths as a file drop. DoDragDrop does not return
        /// until the drop ends, so the temporary copies can be deleted right after it. Extraction
        /// errors are reported only after the drag, and when every extraction fails no drag starts.
        /// </summary>
        private void lvwVDFile_ItemDrag(object sender, ItemDragEventArgs e)
        {
            string[] strWriteFiles;
            bool isError = false;

            ListView listBox = (ListView)sender;

            strWriteFiles = GetListFileNames(listBox, ref isError);
            if (strWriteFiles.Count() > 0)
            {
                DataObject info = new DataObject(DataFormats.FileDrop, strWriteFiles);

                DragDropEffects dde = DragDropEffects.Copy;

                lvwVDFile.DoDragDrop(info, dde);
                DeleteTemporaryFile(strWriteFiles);
            }
            if (isError)
            {
                MessageBox.Show(Resources.MSGB_EREXT, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }   
        }

        /// <summary>
        /// Removes the temporary extracted files and folders after a drag. Failures are swallowed,
        /// and because the try wraps the whole loop, the first failing path also leaves every later
        /// one in place.
        /// </summary>
        private void DeleteTemporaryFile(string[] PathFiles)
        {
            try
            {
                foreach (string strPath in PathFiles)
                {
                    if (File.GetAttributes(strPath).HasFlag(FileAttributes.Directory))
                    {
                        Directory.Delete(strPath, true);
                    }
                    else
                    {
                        File.Delete(strPath);
                    }
                }
            }
            catch (Exception)
            {

            };
        }

        //ドロップされたとき
        private void lvwVDFile_DragDrop(object sender, DragEventArgs e)
        {
            // Writes each dropped Windows file or folder into the current image directory. Three
            // cases stop the loop with a message: a file larger than the free space, any folder on
            // an MSX-DOS1 disk, and a folder larger than the free space. Paths already written
            // stay written, and the list is still redrawn. A file whose name fop already has is
            // written only after the user agrees to overwrite. Each size is compared with
            // DiskFreeSpace as it stands before that write.
            foreach (string strPath in (string[])(e.Data.GetData(DataFormats.FileDrop, false)))
            {
                if (File.Exists(strPath))
                {
                    long sz = WinFileSystemUtils.GetFileSize(strPath);
                    if (fop.DiskFreeSpace < sz)
                    {
                        // Diskの空きスペースなし
                        MessageBox.Show(Resources.MSGB_NDSK1 + Environment.NewLine + Resources.MSGB_NDSK2,
                            "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    else if (fop.FileExists(strPath) == false)
                    {
                        fop.WriteFileToVDisk(strPath);
                    }
                    else
                    {
                        // 同名ファイルの上書き確認
                        DialogResult dr = MessageBox.Show(Resources.MSGB_FEXST, "CONFIRM",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == DialogResult.Yes)
                        {
                            // 上書きする
                            fop.WriteFileToVDisk(strPath);
                        }
                    }
                }
                else if (Directory.Exists(strPath))
                {
                    if (fop.DiskFormatType == FormatType.MSX_DOS1)
                    {
                        // フォルダは出来ない
                        MessageBox.Show(Resources.MSGB_DOS1F, "ERROR",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }
                    long sz = WinFileSystemUtils.GetFolderSize(strPath);
                    if (fop.DiskFreeSpace < sz)
                    {
                        // Diskの空きスペースなし
                        MessageBox.Show(Resources.MSGB_NDSK1 + Environment.NewLine + Resources.MSGB_NDSK2,
                            "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    fop.WriteFileToVDisk(strPath);
                }
            }
            VDFileListShow();
        }

        /// <summary>
        /// Acts only while the dragged data holds a ListViewItem; for any other data the effect
        /// chosen in lvwVDFile_DragEnter stands. KeyState bit 4 is Shift and bit 8 is Ctrl. A
        /// KeyState of exactly 1 means only the left mouse button is down, which also gives a copy.
        /// Shift is tested first, so it gives a move even when Ctrl is held too.
        /// </summary>
        private void lvwVDFile_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                if ((e.KeyState & 4) > 0)   // SHIFT
                {
                    e.Effect = DragDropEffects.Move;
                }
                else if (e.KeyState == 1 || (e.KeyState & 8) > 0)   // CTRL
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        /// <summary>
        /// Writes an image file to a removable drive. The file, the drive, the file's existence and
        /// IsFloppy2DD are checked in that order, and each failure warns and returns. There is no
        /// separate Directory.Exists check on the drive as in BtnCreateVDsk. The tab control is
        /// disabled during VDiskToRDisk, and chkVFD2FDDFormat is passed as its format flag.
        /// </summary>
        private void BtnCreateFDD_Click(object sender, EventArgs e)
        {
            VirtualDisk vfd = new VirtualDisk();
            string strVDSKFile = lblVDiskFileV.Text;
            string strDrive = cboDriveV.Text;
            bool forceFormat = chkVFD2FDDFormat.Checked;

            if (strVDSKFile.Equals(""))
            {
                MessageBox.Show(Resources.MSGB_FNSET, "WARINING",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnBrowseV.Focus();
                return;
            }
            if (strDrive.Equals(""))
            {
                MessageBox.Show(Resources.MSGB_NODRV, "WARINING",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cboDriveV.Focus();
                return;
            }
            if (File.Exists(strVDSKFile) == false)
            {
                MessageBox.Show(Resources.MSGB_FNFND, "WARNING",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (DiskUtils.IsFloppy2DD(strDrive) == false)
            {
                MessageBox.Show(Resources.MSGB_NRWRT, "WARNING",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DialogResult res = MessageBox.Show(Resources.MSGB_PSTRT, "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res == DialogResult.No)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;
            tabFunc.Enabled = false;
            if (vfd.VDiskToRDisk(strVDSKFile, strDrive, prgBarFD, forceFormat))
            {
                Cursor = Cursors.Default;
                MessageBox.Show(Resources.MSGB_PNEND, "INFO",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                Cursor = Cursors.Default;
                MessageBox.Show(Resources.MSGB_FWFDD, "ERROR",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            tabFunc.Enabled = true;
        }

        /// <summary>
        /// Clicking a folder node loads that folder into fop.CurDir by its first cluster, which is
        /// the node's key, and rebuilds the node's children from it, so the tree fills one level at
        /// a time as the user clicks. Clicking the root passes cluster 0 and resets the root's
        /// children. Either way the list is then redrawn from the new CurDir.
        /// </summary>
        private void tvwVDMSX_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Parent != null)
            {
                uint FirstCluster = uint.Parse(e.Node.Name);
                fop.GetSelectedDirectory(FirstCluster);

                e.Node.Nodes.Clear();
                for (int i = 0; i < fop.CurDir.Count(); i++)
                {
                    if (((fop.CurDir[i].Attribute & FLAGS.Directory) != 0)
                        && (fop.CurDir[i].Name.StartsWith(".") == false))
                    {
                        e.Node.Nodes.Add(fop.CurDir[i].FirstClusterNo.ToString(), fop.CurDir[i].Name, 1, 2);
                    }
                }
            }
            else
            {
                fop.GetSelectedDirectory(0);

                SetVDiskFolderTree();
            }
            VDFileListShow();
        }

        /// <summary>
        /// Acts only with exactly one row selected, whose hidden fifth column gives the CurDir
        /// index. A folder becomes the new current directory and the list is redrawn, but the tree
        /// is not updated; a file does nothing.
        /// </summary>
        private void lvwVDFile_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lvwVDFile.SelectedItems.Count == 1)
            {
                int selIndex = int.Parse(lvwVDFile.SelectedItems[0].SubItems[4].Text);
                if ((fop.CurDir[selIndex].Attribute & FLAGS.Directory) != 0)
                {
                    uint FirstCluster = fop.CurDir[selIndex].FirstClusterNo;
                    fop.GetSelectedDirectory(FirstCluster);
                    VDFileListShow();
                }
            }
        }

        /// <summary>
        /// Shows the FDDFormat dialog modally, so the main form waits until it closes.
        /// </summary>
        private void mnuToolFormat_Click(object sender, EventArgs e)
        {
            FDDFormat fddFmt = new FDDFormat();

            fddFmt.ShowDialog();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        /// <summary>
        /// Copies only when a list view has focus: the selected entries are extracted to the temp
        /// folder, and their paths go on the clipboard as a file drop. The temporary files are not
        /// deleted here, because a later paste reads them by path.
        /// </summary>
        private void CopyToClipboard()
        {
            Control actCtl = GetActiveControl(this);
            
            if(actCtl is ListView)
            {
                ListView list = (ListView)actCtl;
                bool isError = false;

                string[] strCopyFiles = GetListFileNames(list, ref isError);
                if (strCopyFiles.Count() > 0)
                {
                    Clipboard.SetDataObject(new DataObject(DataFormats.FileDrop, strCopyFiles));
                }
            }
            else if(actCtl is TreeView)
            {
                TreeView tree = (TreeView)actCtl;
            }
        }

        /// <summary>
        /// Extracts each selected entry into the temp folder with FileMode.Create, which replaces
        /// an earlier copy of the same name there, and returns the paths that succeeded. A failed
        /// entry sets Error but does not stop the rest. With three rows selected and the second
        /// failing, two paths come back and Error is true. The array grows by one slot for each
        /// success.
        /// </summary>
        private string[] GetListFileNames(ListView list, ref bool Error)
        {
            string[] strGetFiles = new string[0];
            int selIndex = 0;
            string strBase = Path.GetTempPath();
            int cnt = 0;

            Error = false;
            foreach (ListViewItem li in list.SelectedItems)
            {
                selIndex = int.Parse(li.SubItems[4].Text);
                if (fop.ReadFileFromVDisk(fop.CurDir[selIndex], strBase, FileMode.Create))
                {
                    Array.Resize(ref strGetFiles, cnt + 1);
                    strGetFiles[cnt] = Path.Combine(strBase, fop.CurDir[selIndex].Name);
                    cnt++;
                }
                else
                {
                    // 展開エラー
                    Error = true;
                }
            }
            return strGetFiles;
        }

        /// <summary>
        /// Does nothing without a mounted image; otherwise pastes and then redraws the list.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fop == null) return;
            PasteFromClipBoard();
            VDFileListShow();
        }

        /// <summary>
        /// Only a file-drop list on the clipboard is used, such as files copied in Explorer or the
        /// extracted ones from CopyToClipboard.
        /// </summary>
        private void PasteFromClipBoard()
        {
            if (Clipboard.ContainsFileDropList())
            {
                PasteToVDisk((string[])Clipboard.GetData(DataFormats.FileDrop));
            }
        }

        /// <summary>
        /// Applies the same rules as lvwVDFile_DragDrop to pasted paths. Each size is checked
        /// against DiskFreeSpace before its write, a name already on the disk needs an overwrite
        /// confirmation, and folders are refused on MSX-DOS1 disks. The first space or folder
        /// failure ends the loop.
        /// </summary>
        private void PasteToVDisk(string[] Files)
        {
            foreach (string strPath in Files)
            {
                if (File.Exists(strPath))
                {
                    long sz = WinFileSystemUtils.GetFileSize(strPath);
                    if (fop.DiskFreeSpace < sz)
                    {
                        // Diskの空きスペースなし
                        MessageBox.Show(Resources.MSGB_NDSK1 + Environment.NewLine + Resources.MSGB_NDSK2,
                            "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    else if (fop.FileExists(strPath) == false)
                    {
                        fop.WriteFileToVDisk(strPath);
                    }
                    else
                    {
                        // 同名ファイルの上書き確認
                        DialogResult dr = MessageBox.Show(Resources.MSGB_FEXST, "CONFIRM",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == DialogResult.Yes)
                        {
                            // 上書きする
                            fop.WriteFileToVDisk(strPath);
                        }
                    }
                }
                else if (Directory.Exists(strPath))
                {
                    if (fop.DiskFormatType == FormatType.MSX_DOS1)
                    {
                        // フォルダは出来ない
                        MessageBox.Show(Resources.MSGB_DOS1F, "ERROR",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }
                    long sz = WinFileSystemUtils.GetFolderSize(strPath);
                    if (fop.DiskFreeSpace < sz)
                    {
                        // Diskの空きスペースなし
                        MessageBox.Show(Resources.MSGB_NDSK1 + Environment.NewLine + Resources.MSGB_NDSK2,
                            "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    else
                    {
                        fop.WriteFileToVDisk(strPath);
                    }
                }
            }
            return;
        }

        private void mnuToolDiskHexEditorOpen_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// KeyData must equal Delete with no modifier, so Shift+Delete or Ctrl+Delete do nothing
        /// here.
        /// </summary>
        private void lvwVDFile_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyData == Keys.Delete)
            {
                DeleteVDFolderFiles();
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteVDFolderFiles();
        }

        /// <summary>
        /// Deletes the entry behind every selected row after one confirmation, mapping each row to
        /// CurDir through the hidden index column. Failures do not stop the loop; one message
        /// afterwards reports that at least one deletion failed. The tree is then rebuilt from the
        /// root and the list redrawn, since a deleted folder may appear in either.
        /// </summary>
        private void DeleteVDFolderFiles()
        {
            if (lvwVDFile.SelectedItems.Count <= 0) return;

            DialogResult qret = MessageBox.Show(Resources.MSGB_DLCNF, 
                "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (qret == DialogResult.No) return;

            bool isRet = true;
            foreach (ListViewItem li in lvwVDFile.SelectedItems)
            {
                int selIndex = int.Parse(li.SubItems[4].Text);
                if (fop.DeleteVDiskDirFile(fop.CurDir[selIndex]) == false)
                {
                    isRet = false;
                }
            }
            if(isRet == false)
            {
                MessageBox.Show(Resources.MSGB_DLFAL, "ERROR",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            InittvwVDMSX();
            VDFileListShow();
        }

        private void mnuToolOption_Click(object sender, EventArgs e)
        {
            AppSettingForm optform = new AppSettingForm();
            optform.ShowDialog();
        }

        private void mnuAboutThis_Click(object sender, EventArgs e)
        {
            AboutForm ab = new AboutForm();

            ab.ShowDialog();
        }

        /// <summary>
        /// Switches to the image-to-drive tab and repaints it before the browse dialog opens, so
        /// the dialog appears over the right page.
        /// </summary>
        private void mnuOpenWriteVFDFile_Click(object sender, EventArgs e)
        {
            tabFunc.SelectedIndex = 1;
            tabFunc.Refresh();
            btnBrowseV.PerformClick();
        }

        /// <summary>
        /// Does the same for the explore tab, then runs the mount button's dialog.
        /// </summary>
        private void mnuOpenVFDFile_Click(object sender, EventArgs e)
        {
            tabFunc.SelectedIndex = 2;
            tabFunc.Refresh();
            btnVDSKMount.PerformClick();
        }
        private void mnuQuitProgram_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }
    
        /// <summary>
        /// Copy, cut, paste and delete are enabled only on the explore tab, index 2, and tabs 0 and
        /// 1 disable them. On every tab, setMenuCreateNewFolder decides the new-folder items
        /// separately.
        /// </summary>
        private void SetEditMenuEnable(int TabIndex)
        {
            switch (TabIndex)
            {
                case 0:
                case 1:
                    mnuEditCopy.Enabled = false;
                    mnuEditCut.Enabled = false;
                    mnuEditPaste.Enabled = false;
                    mnuEditDelete.Enabled = false;
                    setMenuCreateNewFolder();
                    break;
                case 2:
                    mnuEditCopy.Enabled = true;
                    mnuEditCut.Enabled = true;
                    mnuEditPaste.Enabled = true;
                    mnuEditDelete.Enabled = true;
                    setMenuCreateNewFolder();
                    break;
            }
        }

        /// <summary>
        /// Enables both new-folder items only for a mounted MSX-DOS2 image, matching the drop and
        /// paste paths that refuse folders on MSX-DOS1 disks. The flag is tested first, so fop is
        /// never read while it is null.
        /// </summary>
        private void setMenuCreateNewFolder()
        {
            if (VFDExplore_FileOpened && fop.DiskFormatType == FormatType.MSX_DOS2)
            {
                mnuEditCreateNewFolder.Enabled = true;
                CtxCreateNewFolderToolMenuItem.Enabled = true;
            }
            else
            {
                mnuEditCreateNewFolder.Enabled = false;
                CtxCreateNewFolderToolMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Re-evaluated each time the menu opens, because the mounted image can change without a
        /// tab change.
        /// </summary>
        private void mnuEdit_DropDownOpened(object sender, EventArgs e)
        {
            SetEditMenuEnable(tabFunc.SelectedIndex);
        }

        private void mnuNewVDSKDOS1_Click(object sender, EventArgs e)
        {
            NewVDiskCreate(1);
        }

        private void mnuNewVDSKDOS2_Click(object sender, EventArgs e)
        {
            NewVDiskCreate(2);
        }

        /// <summary>
        /// Creates a blank image by copying a template from the program folder. The template's file
        /// name comes from appSettings under "DOS1dskFileName" or "DOS2dskFileName", chosen by
        /// DOSVer. The current image is unmounted before the target path is touched. An existing
        /// target is deleted first because File.Copy without overwrite fails on an existing file.
        /// The copy is then mounted and the explore tab shown, and any exception shows MSGB_FLNFL.
        /// </summary>
        private void NewVDiskCreate(int DOSVer)
        {
            string strFilePath = Application.StartupPath;
            // Appends a backslash when StartupPath has none, so the setting's file name joins as a
            // path.
            if (!strFilePath.EndsWith("\\"))
            {
                strFilePath += "\\";
            }
            string strFile = strFilePath + ConfigurationManager.AppSettings["DOS" + DOSVer.ToString() + "dskFileName"];

            string strPath = ShowSaveFileDialog();
            if (strPath.Equals("")) return;

            try
            {
                ClearMountVDisk();
                if(File.Exists(strPath))
                {
                    File.Delete(strPath);
                }
                File.Copy(strFile, strPath);
                MountVDisk(strPath);
                setMenuCreateNewFolder();
                tabFunc.SelectedIndex = 2;
                tabFunc.Refresh();
            }
            catch(Exception)
            {
                MessageBox.Show(Resources.MSGB_FLNFL, "ERROR",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebuilds the list each time it opens, so drives inserted after start-up appear.
        /// </summary>
        private void cboDriveF_DropDown(object sender, EventArgs e)
        {
            SetCboDriveF();
        }

        /// <summary>
        /// Rebuilds the list each time it opens, so drives inserted after start-up appear.
        /// </summary>
        private void cboDriveV_DropDown(object sender, EventArgs e)
        {
            SetCboDriveV();
        }

        /// <summary>
        /// Opens the converter window modelessly, so the main form stays usable while it is open.
        /// </summary>
        private void mnuConvertVDisk_Click(object sender, EventArgs e)
        {
            ConvDiskImage ci = new ConvDiskImage();
            ci.Show();
        }

        /// <summary>
        /// Opens the MSXPLAYer disk window modelessly, like the converter window.
        /// </summary>
        private void mnuSetVDSKtoMSXPLAYer_Click(object sender, EventArgs e)
        {
            MSXPLAYerDiskChanger m3 = new MSXPLAYerDiskChanger();
            m3.Show();
        }

        /// <summary>
        /// Accepts any file drop with every effect; the drop handler decides what to keep.
        /// </summary>
        private void tabPGV2F_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Takes only the first dropped path, and only when its extension is .dsk in any case.
        /// Other files are ignored silently, including .sav images, which the browse dialog allows.
        /// </summary>
        private void tabPGV2F_DragDrop(object sender, DragEventArgs e)
        {
            string[] strfiles = (string[])(e.Data.GetData(DataFormats.FileDrop, false));

            if(Path.GetExtension(strfiles[0]).ToUpper().Equals(".DSK"))
            {
                lblVDiskFileV.Text = strfiles[0];
            }
        }

        // フォルダ追加メニューを追加

        private void CtxCreateNewFolderToolMenuItem_Click(object sender, EventArgs e)
        {
            CreateVDSKNewFolder();
        }

        private void createNewFolder_Click(object sender, EventArgs e)
        {
            CreateVDSKNewFolder();
        }

        /// <summary>
        /// Acts only when a list view has focus. It adds a placeholder row named NewDir with the
        /// closed-folder icon and an empty index column, sets FolderCreated and opens the row's
        /// label for editing. Nothing is written to the image until lvwVDFile_AfterLabelEdit
        /// accepts the name.
        /// </summary>
        private void CreateVDSKNewFolder()
        {
            Control actCtl = GetActiveControl(this);

            if (actCtl is ListView)
            {
                ListView list = (ListView)actCtl;
                DateTime dt = DateTime.Now;
                string wDate = dt.ToString("yyyy/MM/dd HH:mm:ss");
                string[] wds = new string[5] { "NewDir", wDate, "Folder", "" , "" };
                ListViewItem wli = new ListViewItem(wds, 1);

                list.Items.Add(wli);
                FolderCreated = true;
                wli.BeginEdit();
            }
        }

        /// <summary>
        /// Checks a label edit, whether a rename or a new folder. A null label normally means no
        /// change, but for a pending new folder the placeholder's current text, NewDir, is used
        /// instead. The name must differ from every other row's text (a case-sensitive comparison),
        /// pass IsValidName and fit in 8 bytes of Shift_JIS.
        /// </summary>
        private void lvwVDFile_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // 新しいフォルダの名前を変えずに確定したとき (Esc も) は、既定の名前で作る
            string label = e.Label ?? (FolderCreated ? ((ListView)sender).Items[e.Item].Text : null);
            if (label != null)
            {
                ListView list = (ListView)sender;

                foreach (ListViewItem li in list.Items)
                {
                    // ラベル名称の比較 あえて foreach ループを利用
                    if ((li.Index != e.Item) && (li.Text == label))
                    {
                        // フォルダ名重複
                        MessageBox.Show(Resources.MSGB_ITEXS, "WARNING", 
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // A duplicate cancels the edit. For a pending folder, the flag is cleared
                        // and the list is redrawn from CurDir, which removes the placeholder.
                        e.CancelEdit = true;
                        if (FolderCreated)
                        {
                            FolderCreated = false;
                            VDFileListShow();
                        }
                        return;
                    }
                }
                if(IsValidName(label) == false)
                {
                    MessageBox.Show(Resources.MSGB_FINVL, "WARNING", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // An invalid name cancels this edit and reopens the editor on the same row.
                    // FolderCreated stays set, so the next accepted name still creates the folder.
                    e.CancelEdit = true;
                    // OSから文章修正を受け付けない場合の為、続行する
                    list.Items[e.Item].BeginEdit();
                    return;
                }
                else if (Encoding.GetEncoding("Shift_JIS").GetByteCount(label) > 8)
                {
                    // The limit counts Shift_JIS bytes: "GAMEDATA" is 8 bytes and passes,
                    // "GAMEDATA1" is 9 and fails, and a full-width kana counts as 2 bytes.
                    MessageBox.Show(Resources.MSGB_FNTLG, "WARNING",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.CancelEdit = true;
                    // OSから文章修正を受け付けない場合の為、続行する
                    list.Items[e.Item].BeginEdit();
                    return;
                }
                // Only a pending new folder is written to the image. The edit is cancelled because
                // VDFileListShow rebuilds every row from CurDir, replacing the placeholder with
                // whatever CurDir now holds.
                if (FolderCreated)
                {
                    fop.CreateNewEmptyFolder(label);
                    FolderCreated = false;
                    e.CancelEdit = true;
                    VDFileListShow();
                }
            }
        }

        /// <summary>
        /// F2 starts renaming the focused row; the key is checked on release, and only while
        /// LabelEdit is on.
        /// </summary>
        private void lvwVDFile_KeyUp(object sender, KeyEventArgs e)
        {
            ListView wList = (ListView)sender;

            if(e.KeyCode == Keys.F2 && wList.FocusedItem != null && wList.LabelEdit)
            {
                wList.FocusedItem.BeginEdit();
            }
        }

        /// <summary>
        /// Returns false in three cases: the regex matches, an invalid path character appears, or
        /// the name starts with a period. The regex matches a control character or any of
        /// &lt;&gt;:"/\|?*, a reserved device name alone or before a dot (CON, PRN, AUX, NUL,
        /// COM0-COM9, LPT0-LPT9, LST, CLOCK$, in any case), and a trailing dot or space. For
        /// example, "AUX.BAS" and "GAME " fail while "AUXDATA" passes.
        /// </summary>
        bool IsValidName(string FileName)
        {
            Regex ck = new Regex(@"[\x00-\x1f<>:""/\\|?*]" +
                                 @"|^(CON|PRN|AUX|NUL|COM[0-9]|LPT[0-9]|LST|CLOCK\$)(\.|$)" +
                                 @"|[\. ]$", RegexOptions.IgnoreCase);
            char[] invalidPathChars = Path.GetInvalidPathChars();
            // Path without filename and such, so don't check for ? and *
            bool hasIllegalChar = FileName.IndexOfAny(invalidPathChars) > 0;
            bool starWithPeriod = FileName.StartsWith(".");
            return !ck.IsMatch(FileName) && !hasIllegalChar && !starWithPeriod;
        }

        #region 不要メソッド
        /// <summary>
        /// Returns true for any of , / : ; [ ] + = " * ? and the period, and for any character from
        /// NUL through space.
        /// </summary>
        bool IsInvalidChar(char KeyChar)
        {
            if(",/:;[]+=\"*?. ".Contains(KeyChar) || (KeyChar >= '\0' && KeyChar <= ' '))
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// The media list is usable only while forcing is on, matching BtnCreateVDsk, which reads
        /// the selection only in that case.
        /// </summary>
        private void chkForceMedia_CheckedChanged(object sender, EventArgs e)
        {
            cboMediaType.Enabled = chkForceMedia.Checked;
        }
    }
}
