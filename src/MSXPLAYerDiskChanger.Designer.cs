namespace MSXDiskMgr
{
    partial class MSXPLAYerDiskChanger
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSXPLAYerDiskChanger));
            this.label1 = new System.Windows.Forms.Label();
            this.cboPlayerMode = new System.Windows.Forms.ComboBox();
            this.BtnVDSKSetToLst = new System.Windows.Forms.Button();
            this.BtnVDSKLstDel = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lvStockList = new System.Windows.Forms.ListView();
            this.rdoDiskA = new System.Windows.Forms.RadioButton();
            this.rdoDiskB = new System.Windows.Forms.RadioButton();
            this.rdoDiskC = new System.Windows.Forms.RadioButton();
            this.rdoDiskD = new System.Windows.Forms.RadioButton();
            this.lblUsingDiskA = new System.Windows.Forms.Label();
            this.lblUsingDiskB = new System.Windows.Forms.Label();
            this.lblUsingDiskC = new System.Windows.Forms.Label();
            this.lblUsingDiskD = new System.Windows.Forms.Label();
            this.btnInsertSAV = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Name = "label1";
            this.toolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // cboPlayerMode
            // 
            resources.ApplyResources(this.cboPlayerMode, "cboPlayerMode");
            this.cboPlayerMode.BackColor = System.Drawing.Color.Blue;
            this.cboPlayerMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPlayerMode.ForeColor = System.Drawing.Color.White;
            this.cboPlayerMode.FormattingEnabled = true;
            this.cboPlayerMode.Name = "cboPlayerMode";
            this.toolTip.SetToolTip(this.cboPlayerMode, resources.GetString("cboPlayerMode.ToolTip"));
            this.cboPlayerMode.SelectionChangeCommitted += new System.EventHandler(this.cboPlayerMode_SelectionChangeCommitted);
            // 
            // BtnVDSKSetToLst
            // 
            resources.ApplyResources(this.BtnVDSKSetToLst, "BtnVDSKSetToLst");
            this.BtnVDSKSetToLst.ForeColor = System.Drawing.Color.White;
            this.BtnVDSKSetToLst.Name = "BtnVDSKSetToLst";
            this.toolTip.SetToolTip(this.BtnVDSKSetToLst, resources.GetString("BtnVDSKSetToLst.ToolTip"));
            this.BtnVDSKSetToLst.UseVisualStyleBackColor = true;
            this.BtnVDSKSetToLst.Click += new System.EventHandler(this.BtnVDSKSetToLst_Click);
            // 
            // BtnVDSKLstDel
            // 
            resources.ApplyResources(this.BtnVDSKLstDel, "BtnVDSKLstDel");
            this.BtnVDSKLstDel.ForeColor = System.Drawing.Color.White;
            this.BtnVDSKLstDel.Name = "BtnVDSKLstDel";
            this.toolTip.SetToolTip(this.BtnVDSKLstDel, resources.GetString("BtnVDSKLstDel.ToolTip"));
            this.BtnVDSKLstDel.UseVisualStyleBackColor = true;
            this.BtnVDSKLstDel.Click += new System.EventHandler(this.BtnVDSKLstDel_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Name = "label6";
            this.toolTip.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Name = "label7";
            this.toolTip.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // lvStockList
            // 
            resources.ApplyResources(this.lvStockList, "lvStockList");
            this.lvStockList.BackColor = System.Drawing.Color.White;
            this.lvStockList.HideSelection = false;
            this.lvStockList.MultiSelect = false;
            this.lvStockList.Name = "lvStockList";
            this.lvStockList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.toolTip.SetToolTip(this.lvStockList, resources.GetString("lvStockList.ToolTip"));
            this.lvStockList.UseCompatibleStateImageBehavior = false;
            // 
            // rdoDiskA
            // 
            resources.ApplyResources(this.rdoDiskA, "rdoDiskA");
            this.rdoDiskA.ForeColor = System.Drawing.Color.White;
            this.rdoDiskA.Name = "rdoDiskA";
            this.rdoDiskA.TabStop = true;
            this.toolTip.SetToolTip(this.rdoDiskA, resources.GetString("rdoDiskA.ToolTip"));
            this.rdoDiskA.UseVisualStyleBackColor = true;
            this.rdoDiskA.CheckedChanged += new System.EventHandler(this.rdoDiskA_CheckedChanged);
            // 
            // rdoDiskB
            // 
            resources.ApplyResources(this.rdoDiskB, "rdoDiskB");
            this.rdoDiskB.ForeColor = System.Drawing.Color.White;
            this.rdoDiskB.Name = "rdoDiskB";
            this.rdoDiskB.TabStop = true;
            this.toolTip.SetToolTip(this.rdoDiskB, resources.GetString("rdoDiskB.ToolTip"));
            this.rdoDiskB.UseVisualStyleBackColor = true;
            this.rdoDiskB.CheckedChanged += new System.EventHandler(this.rdoDiskB_CheckedChanged);
            // 
            // rdoDiskC
            // 
            resources.ApplyResources(this.rdoDiskC, "rdoDiskC");
            this.rdoDiskC.ForeColor = System.Drawing.Color.White;
            this.rdoDiskC.Name = "rdoDiskC";
            this.rdoDiskC.TabStop = true;
            this.toolTip.SetToolTip(this.rdoDiskC, resources.GetString("rdoDiskC.ToolTip"));
            this.rdoDiskC.UseVisualStyleBackColor = true;
            this.rdoDiskC.CheckedChanged += new System.EventHandler(this.rdoDiskC_CheckedChanged);
            // 
            // rdoDiskD
            // 
            resources.ApplyResources(this.rdoDiskD, "rdoDiskD");
            this.rdoDiskD.ForeColor = System.Drawing.Color.White;
            this.rdoDiskD.Name = "rdoDiskD";
            this.rdoDiskD.TabStop = true;
            this.toolTip.SetToolTip(this.rdoDiskD, resources.GetString("rdoDiskD.ToolTip"));
            this.rdoDiskD.UseVisualStyleBackColor = true;
            this.rdoDiskD.CheckedChanged += new System.EventHandler(this.rdoDiskD_CheckedChanged);
            // 
            // lblUsingDiskA
            // 
            resources.ApplyResources(this.lblUsingDiskA, "lblUsingDiskA");
            this.lblUsingDiskA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUsingDiskA.ForeColor = System.Drawing.Color.Lime;
            this.lblUsingDiskA.Name = "lblUsingDiskA";
            this.toolTip.SetToolTip(this.lblUsingDiskA, resources.GetString("lblUsingDiskA.ToolTip"));
            // 
            // lblUsingDiskB
            // 
            resources.ApplyResources(this.lblUsingDiskB, "lblUsingDiskB");
            this.lblUsingDiskB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUsingDiskB.ForeColor = System.Drawing.Color.Lime;
            this.lblUsingDiskB.Name = "lblUsingDiskB";
            this.toolTip.SetToolTip(this.lblUsingDiskB, resources.GetString("lblUsingDiskB.ToolTip"));
            // 
            // lblUsingDiskC
            // 
            resources.ApplyResources(this.lblUsingDiskC, "lblUsingDiskC");
            this.lblUsingDiskC.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUsingDiskC.ForeColor = System.Drawing.Color.Lime;
            this.lblUsingDiskC.Name = "lblUsingDiskC";
            this.toolTip.SetToolTip(this.lblUsingDiskC, resources.GetString("lblUsingDiskC.ToolTip"));
            // 
            // lblUsingDiskD
            // 
            resources.ApplyResources(this.lblUsingDiskD, "lblUsingDiskD");
            this.lblUsingDiskD.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUsingDiskD.ForeColor = System.Drawing.Color.Lime;
            this.lblUsingDiskD.Name = "lblUsingDiskD";
            this.toolTip.SetToolTip(this.lblUsingDiskD, resources.GetString("lblUsingDiskD.ToolTip"));
            // 
            // btnInsertSAV
            // 
            resources.ApplyResources(this.btnInsertSAV, "btnInsertSAV");
            this.btnInsertSAV.ForeColor = System.Drawing.Color.White;
            this.btnInsertSAV.Name = "btnInsertSAV";
            this.toolTip.SetToolTip(this.btnInsertSAV, resources.GetString("btnInsertSAV.ToolTip"));
            this.btnInsertSAV.UseVisualStyleBackColor = true;
            this.btnInsertSAV.Click += new System.EventHandler(this.btnInsertSAV_Click);
            // 
            // MSXPLAYerDiskChanger
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Blue;
            this.Controls.Add(this.btnInsertSAV);
            this.Controls.Add(this.lblUsingDiskD);
            this.Controls.Add(this.lblUsingDiskC);
            this.Controls.Add(this.lblUsingDiskB);
            this.Controls.Add(this.lblUsingDiskA);
            this.Controls.Add(this.rdoDiskD);
            this.Controls.Add(this.rdoDiskC);
            this.Controls.Add(this.rdoDiskB);
            this.Controls.Add(this.rdoDiskA);
            this.Controls.Add(this.lvStockList);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.BtnVDSKLstDel);
            this.Controls.Add(this.BtnVDSKSetToLst);
            this.Controls.Add(this.cboPlayerMode);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MSXPLAYerDiskChanger";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.MSXPLAYerDiskChanger_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MSXPLAYerDiskChanger_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboPlayerMode;
        private System.Windows.Forms.Button BtnVDSKSetToLst;
        private System.Windows.Forms.Button BtnVDSKLstDel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ListView lvStockList;
        private System.Windows.Forms.RadioButton rdoDiskA;
        private System.Windows.Forms.RadioButton rdoDiskB;
        private System.Windows.Forms.RadioButton rdoDiskC;
        private System.Windows.Forms.RadioButton rdoDiskD;
        private System.Windows.Forms.Label lblUsingDiskA;
        private System.Windows.Forms.Label lblUsingDiskB;
        private System.Windows.Forms.Label lblUsingDiskC;
        private System.Windows.Forms.Label lblUsingDiskD;
        private System.Windows.Forms.Button btnInsertSAV;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
