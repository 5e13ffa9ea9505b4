namespace MSXDiskMgr
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splMainContainer = new System.Windows.Forms.SplitContainer();
            this.tabFunc = new System.Windows.Forms.TabControl();
            this.tabPGF2V = new System.Windows.Forms.TabPage();
            this.cboMediaType = new System.Windows.Forms.ComboBox();
            this.chkForceMedia = new System.Windows.Forms.CheckBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.prgBarVFD = new System.Windows.Forms.ProgressBar();
            this.btnBrowseF = new System.Windows.Forms.Button();
            this.lblVDiskFileF = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cboDriveF = new System.Windows.Forms.ComboBox();
            this.chkErrEmuF = new System.Windows.Forms.CheckBox();
            this.BtnCreateVDsk = new System.Windows.Forms.Button();
            this.tabPGV2F = new System.Windows.Forms.TabPage();
            this.prgBarFD = new System.Windows.Forms.ProgressBar();
            this.chkVFD2FDDFormat = new System.Windows.Forms.CheckBox();
            this.btnBrowseV = new System.Windows.Forms.Button();
            this.lblVDiskFileV = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cboDriveV = new System.Windows.Forms.ComboBox();
            this.BtnCreateFDD = new System.Windows.Forms.Button();
            this.tabPGVEx = new System.Windows.Forms.TabPage();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblDiskType = new System.Windows.Forms.Label();
            this.BtnEject = new System.Windows.Forms.Button();
            this.splMSXFileContainer = new System.Windows.Forms.SplitContainer();
            this.tvwVDMSX = new System.Windows.Forms.TreeView();
            this.lvwVDFile = new System.Windows.Forms.ListView();
            this.btnVDSKMount = new System.Windows.Forms.Button();
            this.lblVDiskMnt = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.fileFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileNewVDisk = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewVDSKDOS1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewVDSKDOS2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenWriteVFDFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenVFDFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuQuitProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditCreateNewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTool = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolDiskHexEditorOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMSXPLAYer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConvertVDisk = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSetVDSKtoMSXPLAYer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuToolOption = new System.Windows.Forms.ToolStripMenuItem();
            this.HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAboutThis = new System.Windows.Forms.ToolStripMenuItem();
            this.imgWinList = new System.Windows.Forms.ImageList(this.components);
            this.CtxMnuEditFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CtxCutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CtxCopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CtxPasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.CtxDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.CtxCreateNewFolderToolMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.名前の変更MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stsMessage = new System.Windows.Forms.StatusStrip();
            this.imgVDList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splMainContainer)).BeginInit();
            this.splMainContainer.Panel1.SuspendLayout();
            this.splMainContainer.Panel2.SuspendLayout();
            this.splMainContainer.SuspendLayout();
            this.tabFunc.SuspendLayout();
            this.tabPGF2V.SuspendLayout();
            this.tabPGV2F.SuspendLayout();
            this.tabPGVEx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splMSXFileContainer)).BeginInit();
            this.splMSXFileContainer.Panel1.SuspendLayout();
            this.splMSXFileContainer.Panel2.SuspendLayout();
            this.splMSXFileContainer.SuspendLayout();
            this.mnuMain.SuspendLayout();
            this.CtxMnuEditFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // splMainContainer
            // 
            resources.ApplyResources(this.splMainContainer, "splMainContainer");
            this.splMainContainer.Name = "splMainContainer";
            resources.ApplyResources(this.splMainContainer.Panel1, "splMainContainer.Panel1");
            this.splMainContainer.Panel1.Controls.Add(this.tabFunc);
            resources.ApplyResources(this.splMainContainer.Panel2, "splMainContainer.Panel2");
            this.splMainContainer.Panel2.Controls.Add(this.txtLog);
            // 
            // tabFunc
            // 
            resources.ApplyResources(this.tabFunc, "tabFunc");
            this.tabFunc.Controls.Add(this.tabPGF2V);
            this.tabFunc.Controls.Add(this.tabPGV2F);
            this.tabFunc.Controls.Add(this.tabPGVEx);
            this.tabFunc.Name = "tabFunc";
            this.tabFunc.SelectedIndex = 0;
            this.tabFunc.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabFunc_Selected);
            // 
            // tabPGF2V
            // 
            resources.ApplyResources(this.tabPGF2V, "tabPGF2V");
            this.tabPGF2V.BackColor = System.Drawing.Color.Blue;
            this.tabPGF2V.Controls.Add(this.cboMediaType);
            this.tabPGF2V.Controls.Add(this.chkForceMedia);
            this.tabPGF2V.Controls.Add(this.lblWarning);
            this.tabPGF2V.Controls.Add(this.prgBarVFD);
            this.tabPGF2V.Controls.Add(this.btnBrowseF);
            this.tabPGF2V.Controls.Add(this.lblVDiskFileF);
            this.tabPGF2V.Controls.Add(this.label2);
            this.tabPGF2V.Controls.Add(this.label1);
            this.tabPGF2V.Controls.Add(this.cboDriveF);
            this.tabPGF2V.Controls.Add(this.chkErrEmuF);
            this.tabPGF2V.Controls.Add(this.BtnCreateVDsk);
            this.tabPGF2V.Name = "tabPGF2V";
            // 
            // cboMediaType
            // 
            resources.ApplyResources(this.cboMediaType, "cboMediaType");
            this.cboMediaType.BackColor = System.Drawing.Color.Blue;
            this.cboMediaType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMediaType.ForeColor = System.Drawing.Color.White;
            this.cboMediaType.FormattingEnabled = true;
            this.cboMediaType.Name = "cboMediaType";
            // 
            // chkForceMedia
            // 
            resources.ApplyResources(this.chkForceMedia, "chkForceMedia");
            this.chkForceMedia.ForeColor = System.Drawing.Color.White;
            this.chkForceMedia.Name = "chkForceMedia";
            this.chkForceMedia.UseVisualStyleBackColor = true;
            this.chkForceMedia.CheckedChanged += new System.EventHandler(this.chkForceMedia_CheckedChanged);
            // 
            // lblWarning
            // 
            resources.ApplyResources(this.lblWarning, "lblWarning");
            this.lblWarning.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.lblWarning.Name = "lblWarning";
            // 
            // prgBarVFD
            // 
            resources.ApplyResources(this.prgBarVFD, "prgBarVFD");
            this.prgBarVFD.Name = "prgBarVFD";
            // 
            // btnBrowseF
            // 
            resources.ApplyResources(this.btnBrowseF, "btnBrowseF");
            this.btnBrowseF.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.btnBrowseF.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 255, 255);
            this.btnBrowseF.ForeColor = System.Drawing.Color.White;
            this.btnBrowseF.Name = "btnBrowseF";
            this.btnBrowseF.UseVisualStyleBackColor = false;
            this.btnBrowseF.Click += new System.EventHandler(this.btnBrowseF_Click);
            // 
            // lblVDiskFileF
            // 
            resources.ApplyResources(this.lblVDiskFileF, "lblVDiskFileF");
            this.lblVDiskFileF.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblVDiskFileF.ForeColor = System.Drawing.Color.White;
            this.lblVDiskFileF.Name = "lblVDiskFileF";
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
            // cboDriveF
            // 
            resources.ApplyResources(this.cboDriveF, "cboDriveF");
            this.cboDriveF.BackColor = System.Drawing.Color.Blue;
            this.cboDriveF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDriveF.ForeColor = System.Drawing.Color.White;
            this.cboDriveF.FormattingEnabled = true;
            this.cboDriveF.Name = "cboDriveF";
            this.cboDriveF.DropDown += new System.EventHandler(this.cboDriveF_DropDown);
            // 
            // chkErrEmuF
            // 
            resources.ApplyResources(this.chkErrEmuF, "chkErrEmuF");
            this.chkErrEmuF.ForeColor = System.Drawing.Color.White;
            this.chkErrEmuF.Name = "chkErrEmuF";
            this.chkErrEmuF.UseVisualStyleBackColor = true;
            // 
            // BtnCreateVDsk
            // 
            resources.ApplyResources(this.BtnCreateVDsk, "BtnCreateVDsk");
            this.BtnCreateVDsk.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.BtnCreateVDsk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.BtnCreateVDsk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 255, 255);
            this.BtnCreateVDsk.ForeColor = System.Drawing.Color.White;
            this.BtnCreateVDsk.Name = "BtnCreateVDsk";
            this.BtnCreateVDsk.UseVisualStyleBackColor = false;
            this.BtnCreateVDsk.Click += new System.EventHandler(this.BtnCreateVDsk_Click);
            // 
            // tabPGV2F
            // 
            resources.ApplyResources(this.tabPGV2F, "tabPGV2F");
            this.tabPGV2F.AllowDrop = true;
            this.tabPGV2F.BackColor = System.Drawing.Color.Blue;
            this.tabPGV2F.Controls.Add(this.prgBarFD);
            this.tabPGV2F.Controls.Add(this.chkVFD2FDDFormat);
            this.tabPGV2F.Controls.Add(this.btnBrowseV);
            this.tabPGV2F.Controls.Add(this.lblVDiskFileV);
            this.tabPGV2F.Controls.Add(this.label4);
            this.tabPGV2F.Controls.Add(this.label5);
            this.tabPGV2F.Controls.Add(this.cboDriveV);
            this.tabPGV2F.Controls.Add(this.BtnCreateFDD);
            this.tabPGV2F.Name = "tabPGV2F";
            this.tabPGV2F.DragDrop += new System.Windows.Forms.DragEventHandler(this.tabPGV2F_DragDrop);
            this.tabPGV2F.DragEnter += new System.Windows.Forms.DragEventHandler(this.tabPGV2F_DragEnter);
            // 
            // prgBarFD
            // 
            resources.ApplyResources(this.prgBarFD, "prgBarFD");
            this.prgBarFD.Name = "prgBarFD";
            // 
            // chkVFD2FDDFormat
            // 
            resources.ApplyResources(this.chkVFD2FDDFormat, "chkVFD2FDDFormat");
            this.chkVFD2FDDFormat.ForeColor = System.Drawing.Color.White;
            this.chkVFD2FDDFormat.Name = "chkVFD2FDDFormat";
            this.chkVFD2FDDFormat.UseVisualStyleBackColor = true;
            // 
            // btnBrowseV
            // 
            resources.ApplyResources(this.btnBrowseV, "btnBrowseV");
            this.btnBrowseV.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.btnBrowseV.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 255, 255);
            this.btnBrowseV.ForeColor = System.Drawing.Color.White;
            this.btnBrowseV.Name = "btnBrowseV";
            this.btnBrowseV.UseVisualStyleBackColor = false;
            this.btnBrowseV.Click += new System.EventHandler(this.btnBrowseV_Click);
            // 
            // lblVDiskFileV
            // 
            resources.ApplyResources(this.lblVDiskFileV, "lblVDiskFileV");
            this.lblVDiskFileV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblVDiskFileV.ForeColor = System.Drawing.Color.White;
            this.lblVDiskFileV.Name = "lblVDiskFileV";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Name = "label5";
            // 
            // cboDriveV
            // 
            resources.ApplyResources(this.cboDriveV, "cboDriveV");
            this.cboDriveV.BackColor = System.Drawing.Color.Blue;
            this.cboDriveV.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDriveV.ForeColor = System.Drawing.Color.White;
            this.cboDriveV.FormattingEnabled = true;
            this.cboDriveV.Name = "cboDriveV";
            this.cboDriveV.DropDown += new System.EventHandler(this.cboDriveV_DropDown);
            // 
            // BtnCreateFDD
            // 
            resources.ApplyResources(this.BtnCreateFDD, "BtnCreateFDD");
            this.BtnCreateFDD.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.BtnCreateFDD.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.BtnCreateFDD.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 255, 255);
            this.BtnCreateFDD.ForeColor = System.Drawing.Color.White;
            this.BtnCreateFDD.Name = "BtnCreateFDD";
            this.BtnCreateFDD.UseVisualStyleBackColor = false;
            this.BtnCreateFDD.Click += new System.EventHandler(this.BtnCreateFDD_Click);
            // 
            // tabPGVEx
            // 
            resources.ApplyResources(this.tabPGVEx, "tabPGVEx");
            this.tabPGVEx.AllowDrop = true;
            this.tabPGVEx.BackColor = System.Drawing.Color.Blue;
            this.tabPGVEx.Controls.Add(this.lblStatus);
            this.tabPGVEx.Controls.Add(this.lblDiskType);
            this.tabPGVEx.Controls.Add(this.BtnEject);
            this.tabPGVEx.Controls.Add(this.splMSXFileContainer);
            this.tabPGVEx.Controls.Add(this.btnVDSKMount);
            this.tabPGVEx.Controls.Add(this.lblVDiskMnt);
            this.tabPGVEx.Controls.Add(this.label6);
            this.tabPGVEx.Name = "tabPGVEx";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblStatus.ForeColor = System.Drawing.Color.White;
            this.lblStatus.Name = "lblStatus";
            // 
            // lblDiskType
            // 
            resources.ApplyResources(this.lblDiskType, "lblDiskType");
            this.lblDiskType.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDiskType.ForeColor = System.Drawing.Color.White;
            this.lblDiskType.Name = "lblDiskType";
            // 
            // BtnEject
            // 
            resources.ApplyResources(this.BtnEject, "BtnEject");
            this.BtnEject.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.BtnEject.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.BtnEject.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 255, 255);
            this.BtnEject.ForeColor = System.Drawing.Color.White;
            this.BtnEject.Name = "BtnEject";
            this.BtnEject.UseVisualStyleBackColor = true;
            this.BtnEject.Click += new System.EventHandler(this.BtnEject_Click);
            // 
            // splMSXFileContainer
            // 
            resources.ApplyResources(this.splMSXFileContainer, "splMSXFileContainer");
            this.splMSXFileContainer.Name = "splMSXFileContainer";
            resources.ApplyResources(this.splMSXFileContainer.Panel1, "splMSXFileContainer.Panel1");
            this.splMSXFileContainer.Panel1.Controls.Add(this.tvwVDMSX);
            resources.ApplyResources(this.splMSXFileContainer.Panel2, "splMSXFileContainer.Panel2");
            this.splMSXFileContainer.Panel2.Controls.Add(this.lvwVDFile);
            // 
            // tvwVDMSX
            // 
            resources.ApplyResources(this.tvwVDMSX, "tvwVDMSX");
            this.tvwVDMSX.BackColor = System.Drawing.Color.Blue;
            this.tvwVDMSX.ForeColor = System.Drawing.Color.White;
            this.tvwVDMSX.Name = "tvwVDMSX";
            this.tvwVDMSX.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvwVDMSX_NodeMouseClick);
            // 
            // lvwVDFile
            // 
            resources.ApplyResources(this.lvwVDFile, "lvwVDFile");
            this.lvwVDFile.AllowDrop = true;
            this.lvwVDFile.BackColor = System.Drawing.Color.Blue;
            this.lvwVDFile.ForeColor = System.Drawing.Color.White;
            this.lvwVDFile.HideSelection = false;
            this.lvwVDFile.Name = "lvwVDFile";
            this.lvwVDFile.UseCompatibleStateImageBehavior = false;
            this.lvwVDFile.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvwVDFile_AfterLabelEdit);
            this.lvwVDFile.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvwVDFile_ItemDrag);
            this.lvwVDFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvwVDFile_DragDrop);
            this.lvwVDFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvwVDFile_DragEnter);
            this.lvwVDFile.DragOver += new System.Windows.Forms.DragEventHandler(this.lvwVDFile_DragOver);
            this.lvwVDFile.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvwVDFile_KeyDown);
            this.lvwVDFile.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvwVDFile_KeyUp);
            this.lvwVDFile.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvwVDFile_MouseDoubleClick);
            // 
            // btnVDSKMount
            // 
            resources.ApplyResources(this.btnVDSKMount, "btnVDSKMount");
            this.btnVDSKMount.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnVDSKMount.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.btnVDSKMount.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 255, 255);
            this.btnVDSKMount.ForeColor = System.Drawing.Color.White;
            this.btnVDSKMount.Name = "btnVDSKMount";
            this.btnVDSKMount.UseVisualStyleBackColor = false;
            this.btnVDSKMount.Click += new System.EventHandler(this.btnVDSKMount_Click);
            // 
            // lblVDiskMnt
            // 
            resources.ApplyResources(this.lblVDiskMnt, "lblVDiskMnt");
            this.lblVDiskMnt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblVDiskMnt.ForeColor = System.Drawing.Color.White;
            this.lblVDiskMnt.Name = "lblVDiskMnt";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Name = "label6";
            // 
            // txtLog
            // 
            resources.ApplyResources(this.txtLog, "txtLog");
            this.txtLog.BackColor = System.Drawing.Color.Blue;
            this.txtLog.ForeColor = System.Drawing.Color.White;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            // 
            // mnuMain
            // 
            resources.ApplyResources(this.mnuMain, "mnuMain");
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileFToolStripMenuItem,
            this.mnuEdit,
            this.mnuTool,
            this.HToolStripMenuItem});
            this.mnuMain.Name = "mnuMain";
            // 
            // fileFToolStripMenuItem
            // 
            resources.ApplyResources(this.fileFToolStripMenuItem, "fileFToolStripMenuItem");
            this.fileFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileNewVDisk,
            this.mnuOpen,
            this.toolStripMenuItem1,
            this.mnuQuitProgram});
            this.fileFToolStripMenuItem.Name = "fileFToolStripMenuItem";
            // 
            // mnuFileNewVDisk
            // 
            resources.ApplyResources(this.mnuFileNewVDisk, "mnuFileNewVDisk");
            this.mnuFileNewVDisk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewVDSKDOS1,
            this.mnuNewVDSKDOS2});
            this.mnuFileNewVDisk.Name = "mnuFileNewVDisk";
            // 
            // mnuNewVDSKDOS1
            // 
            resources.ApplyResources(this.mnuNewVDSKDOS1, "mnuNewVDSKDOS1");
            this.mnuNewVDSKDOS1.Name = "mnuNewVDSKDOS1";
            this.mnuNewVDSKDOS1.Click += new System.EventHandler(this.mnuNewVDSKDOS1_Click);
            // 
            // mnuNewVDSKDOS2
            // 
            resources.ApplyResources(this.mnuNewVDSKDOS2, "mnuNewVDSKDOS2");
            this.mnuNewVDSKDOS2.Name = "mnuNewVDSKDOS2";
            this.mnuNewVDSKDOS2.Click += new System.EventHandler(this.mnuNewVDSKDOS2_Click);
            // 
            // mnuOpen
            // 
            resources.ApplyResources(this.mnuOpen, "mnuOpen");
            this.mnuOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpenWriteVFDFile,
            this.mnuOpenVFDFile});
            this.mnuOpen.Name = "mnuOpen";
            // 
            // mnuOpenWriteVFDFile
            // 
            resources.ApplyResources(this.mnuOpenWriteVFDFile, "mnuOpenWriteVFDFile");
            this.mnuOpenWriteVFDFile.Name = "mnuOpenWriteVFDFile";
            this.mnuOpenWriteVFDFile.Click += new System.EventHandler(this.mnuOpenWriteVFDFile_Click);
            // 
            // mnuOpenVFDFile
            // 
            resources.ApplyResources(this.mnuOpenVFDFile, "mnuOpenVFDFile");
            this.mnuOpenVFDFile.Name = "mnuOpenVFDFile";
            this.mnuOpenVFDFile.Click += new System.EventHandler(this.mnuOpenVFDFile_Click);
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // mnuQuitProgram
            // 
            resources.ApplyResources(this.mnuQuitProgram, "mnuQuitProgram");
            this.mnuQuitProgram.Name = "mnuQuitProgram";
            this.mnuQuitProgram.Click += new System.EventHandler(this.mnuQuitProgram_Click);
            // 
            // mnuEdit
            // 
            resources.ApplyResources(this.mnuEdit, "mnuEdit");
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditCut,
            this.mnuEditCopy,
            this.mnuEditPaste,
            this.toolStripSeparator1,
            this.mnuEditDelete,
            this.toolStripSeparator5,
            this.mnuEditCreateNewFolder});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.DropDownOpened += new System.EventHandler(this.mnuEdit_DropDownOpened);
            // 
            // mnuEditCut
            // 
            resources.ApplyResources(this.mnuEditCut, "mnuEditCut");
            this.mnuEditCut.Name = "mnuEditCut";
            this.mnuEditCut.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // mnuEditCopy
            // 
            resources.ApplyResources(this.mnuEditCopy, "mnuEditCopy");
            this.mnuEditCopy.Name = "mnuEditCopy";
            this.mnuEditCopy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // mnuEditPaste
            // 
            resources.ApplyResources(this.mnuEditPaste, "mnuEditPaste");
            this.mnuEditPaste.Name = "mnuEditPaste";
            this.mnuEditPaste.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // mnuEditDelete
            // 
            resources.ApplyResources(this.mnuEditDelete, "mnuEditDelete");
            this.mnuEditDelete.Name = "mnuEditDelete";
            this.mnuEditDelete.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // mnuEditCreateNewFolder
            // 
            resources.ApplyResources(this.mnuEditCreateNewFolder, "mnuEditCreateNewFolder");
            this.mnuEditCreateNewFolder.Name = "mnuEditCreateNewFolder";
            this.mnuEditCreateNewFolder.Click += new System.EventHandler(this.createNewFolder_Click);
            // 
            // mnuTool
            // 
            resources.ApplyResources(this.mnuTool, "mnuTool");
            this.mnuTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolFormat,
            this.mnuToolDiskHexEditorOpen,
            this.mnuMSXPLAYer,
            this.toolStripSeparator3,
            this.mnuToolOption});
            this.mnuTool.Name = "mnuTool";
            // 
            // mnuToolFormat
            // 
            resources.ApplyResources(this.mnuToolFormat, "mnuToolFormat");
            this.mnuToolFormat.Name = "mnuToolFormat";
            this.mnuToolFormat.Click += new System.EventHandler(this.mnuToolFormat_Click);
            // 
            // mnuToolDiskHexEditorOpen
            // 
            resources.ApplyResources(this.mnuToolDiskHexEditorOpen, "mnuToolDiskHexEditorOpen");
            this.mnuToolDiskHexEditorOpen.Name = "mnuToolDiskHexEditorOpen";
            this.mnuToolDiskHexEditorOpen.Click += new System.EventHandler(this.mnuToolDiskHexEditorOpen_Click);
            // 
            // mnuMSXPLAYer
            // 
            resources.ApplyResources(this.mnuMSXPLAYer, "mnuMSXPLAYer");
            this.mnuMSXPLAYer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuConvertVDisk,
            this.mnuSetVDSKtoMSXPLAYer});
            this.mnuMSXPLAYer.Name = "mnuMSXPLAYer";
            // 
            // mnuConvertVDisk
            // 
            resources.ApplyResources(this.mnuConvertVDisk, "mnuConvertVDisk");
            this.mnuConvertVDisk.Name = "mnuConvertVDisk";
            this.mnuConvertVDisk.Click += new System.EventHandler(this.mnuConvertVDisk_Click);
            // 
            // mnuSetVDSKtoMSXPLAYer
            // 
            resources.ApplyResources(this.mnuSetVDSKtoMSXPLAYer, "mnuSetVDSKtoMSXPLAYer");
            this.mnuSetVDSKtoMSXPLAYer.Name = "mnuSetVDSKtoMSXPLAYer";
            this.mnuSetVDSKtoMSXPLAYer.Click += new System.EventHandler(this.mnuSetVDSKtoMSXPLAYer_Click);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // mnuToolOption
            // 
            resources.ApplyResources(this.mnuToolOption, "mnuToolOption");
            this.mnuToolOption.Name = "mnuToolOption";
            this.mnuToolOption.Click += new System.EventHandler(this.mnuToolOption_Click);
            // 
            // HToolStripMenuItem
            // 
            resources.ApplyResources(this.HToolStripMenuItem, "HToolStripMenuItem");
            this.HToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAboutThis});
            this.HToolStripMenuItem.Name = "HToolStripMenuItem";
            // 
            // mnuAboutThis
            // 
            resources.ApplyResources(this.mnuAboutThis, "mnuAboutThis");
            this.mnuAboutThis.Name = "mnuAboutThis";
            this.mnuAboutThis.Click += new System.EventHandler(this.mnuAboutThis_Click);
            // 
            // imgWinList
            // 
            this.imgWinList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imgWinList, "imgWinList");
            this.imgWinList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // CtxMnuEditFile
            // 
            resources.ApplyResources(this.CtxMnuEditFile, "CtxMnuEditFile");
            this.CtxMnuEditFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CtxCutToolStripMenuItem,
            this.CtxCopyToolStripMenuItem,
            this.CtxPasteToolStripMenuItem,
            this.toolStripSeparator2,
            this.CtxDeleteToolStripMenuItem,
            this.toolStripSeparator4,
            this.CtxCreateNewFolderToolMenuItem,
            this.名前の変更MToolStripMenuItem});
            this.CtxMnuEditFile.Name = "CtxMnuEditFile";
            // 
            // CtxCutToolStripMenuItem
            // 
            resources.ApplyResources(this.CtxCutToolStripMenuItem, "CtxCutToolStripMenuItem");
            this.CtxCutToolStripMenuItem.Name = "CtxCutToolStripMenuItem";
            // 
            // CtxCopyToolStripMenuItem
            // 
            resources.ApplyResources(this.CtxCopyToolStripMenuItem, "CtxCopyToolStripMenuItem");
            this.CtxCopyToolStripMenuItem.Name = "CtxCopyToolStripMenuItem";
            this.CtxCopyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // CtxPasteToolStripMenuItem
            // 
            resources.ApplyResources(this.CtxPasteToolStripMenuItem, "CtxPasteToolStripMenuItem");
            this.CtxPasteToolStripMenuItem.Name = "CtxPasteToolStripMenuItem";
            this.CtxPasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // CtxDeleteToolStripMenuItem
            // 
            resources.ApplyResources(this.CtxDeleteToolStripMenuItem, "CtxDeleteToolStripMenuItem");
            this.CtxDeleteToolStripMenuItem.Name = "CtxDeleteToolStripMenuItem";
            this.CtxDeleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // CtxCreateNewFolderToolMenuItem
            // 
            resources.ApplyResources(this.CtxCreateNewFolderToolMenuItem, "CtxCreateNewFolderToolMenuItem");
            this.CtxCreateNewFolderToolMenuItem.Name = "CtxCreateNewFolderToolMenuItem";
            this.CtxCreateNewFolderToolMenuItem.Click += new System.EventHandler(this.CtxCreateNewFolderToolMenuItem_Click);
            // 
            // 名前の変更MToolStripMenuItem
            // 
            resources.ApplyResources(this.名前の変更MToolStripMenuItem, "名前の変更MToolStripMenuItem");
            this.名前の変更MToolStripMenuItem.Name = "名前の変更MToolStripMenuItem";
            // 
            // stsMessage
            // 
            resources.ApplyResources(this.stsMessage, "stsMessage");
            this.stsMessage.Name = "stsMessage";
            // 
            // imgVDList
            // 
            this.imgVDList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVDList.ImageStream")));
            this.imgVDList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVDList.Images.SetKeyName(0, "floppy_drive_3-5_cool.ico");
            this.imgVDList.Images.SetKeyName(1, "directory_closed_cool.ico");
            this.imgVDList.Images.SetKeyName(2, "directory_open_cool.ico");
            this.imgVDList.Images.SetKeyName(3, "file_lines.ico");
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Cyan;
            this.Controls.Add(this.splMainContainer);
            this.Controls.Add(this.mnuMain);
            this.Controls.Add(this.stsMessage);
            this.MainMenuStrip = this.mnuMain;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.splMainContainer.Panel1.ResumeLayout(false);
            this.splMainContainer.Panel2.ResumeLayout(false);
            this.splMainContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splMainContainer)).EndInit();
            this.splMainContainer.ResumeLayout(false);
            this.tabFunc.ResumeLayout(false);
            this.tabPGF2V.ResumeLayout(false);
            this.tabPGF2V.PerformLayout();
            this.tabPGV2F.ResumeLayout(false);
            this.tabPGV2F.PerformLayout();
            this.tabPGVEx.ResumeLayout(false);
            this.tabPGVEx.PerformLayout();
            this.splMSXFileContainer.Panel1.ResumeLayout(false);
            this.splMSXFileContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splMSXFileContainer)).EndInit();
            this.splMSXFileContainer.ResumeLayout(false);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.CtxMnuEditFile.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip mnuMain;
        private System.Windows.Forms.ToolStripMenuItem fileFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuQuitProgram;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuEditCut;
        private System.Windows.Forms.ToolStripMenuItem mnuEditCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuEditPaste;
        private System.Windows.Forms.ImageList imgWinList;
        private System.Windows.Forms.SplitContainer splMainContainer;
        private System.Windows.Forms.TabControl tabFunc;
        private System.Windows.Forms.TabPage tabPGF2V;
        private System.Windows.Forms.Button btnBrowseF;
        private System.Windows.Forms.Label lblVDiskFileF;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboDriveF;
        private System.Windows.Forms.CheckBox chkErrEmuF;
        private System.Windows.Forms.Button BtnCreateVDsk;
        private System.Windows.Forms.TabPage tabPGV2F;
        private System.Windows.Forms.Button btnBrowseV;
        private System.Windows.Forms.Label lblVDiskFileV;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboDriveV;
        private System.Windows.Forms.Button BtnCreateFDD;
        private System.Windows.Forms.TabPage tabPGVEx;
        private System.Windows.Forms.Button BtnEject;
        private System.Windows.Forms.SplitContainer splMSXFileContainer;
        private System.Windows.Forms.TreeView tvwVDMSX;
        private System.Windows.Forms.ListView lvwVDFile;
        private System.Windows.Forms.Button btnVDSKMount;
        private System.Windows.Forms.Label lblVDiskMnt;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.StatusStrip stsMessage;
        private System.Windows.Forms.ProgressBar prgBarVFD;
        private System.Windows.Forms.ImageList imgVDList;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblDiskType;
        private System.Windows.Forms.ToolStripMenuItem mnuTool;
        private System.Windows.Forms.ToolStripMenuItem mnuToolFormat;
        private System.Windows.Forms.CheckBox chkVFD2FDDFormat;
        private System.Windows.Forms.ToolStripMenuItem mnuToolDiskHexEditorOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuEditDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ContextMenuStrip CtxMnuEditFile;
        private System.Windows.Forms.ToolStripMenuItem CtxCutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CtxCopyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CtxPasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem CtxDeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuToolOption;
        private System.Windows.Forms.ToolStripMenuItem HToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuAboutThis;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenWriteVFDFile;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenVFDFile;
        private System.Windows.Forms.ToolStripMenuItem mnuFileNewVDisk;
        private System.Windows.Forms.ToolStripMenuItem mnuNewVDSKDOS1;
        private System.Windows.Forms.ToolStripMenuItem mnuNewVDSKDOS2;
        private System.Windows.Forms.ProgressBar prgBarFD;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.ToolStripMenuItem mnuMSXPLAYer;
        private System.Windows.Forms.ToolStripMenuItem mnuConvertVDisk;
        private System.Windows.Forms.ToolStripMenuItem mnuSetVDSKtoMSXPLAYer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem CtxCreateNewFolderToolMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuEditCreateNewFolder;
        private System.Windows.Forms.ToolStripMenuItem 名前の変更MToolStripMenuItem;
        private System.Windows.Forms.CheckBox chkForceMedia;
        private System.Windows.Forms.ComboBox cboMediaType;
    }
}
