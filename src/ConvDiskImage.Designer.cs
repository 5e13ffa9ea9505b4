namespace MSXDiskMgr
{
  partial class ConvDiskImage
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvDiskImage));
      this.BtnStart = new System.Windows.Forms.Button();
      this.BtnClose = new System.Windows.Forms.Button();
      this.grpSelFunctions = new System.Windows.Forms.GroupBox();
      this.rdoDSK2SAV = new System.Windows.Forms.RadioButton();
      this.rdoSAV2DSK = new System.Windows.Forms.RadioButton();
      this.label1 = new System.Windows.Forms.Label();
      this.btnBrowseSrc = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.btnBrowseDst = new System.Windows.Forms.Button();
      this.label4 = new System.Windows.Forms.Label();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.lblSourceFile = new System.Windows.Forms.Label();
      this.lblDestFile = new System.Windows.Forms.Label();
      this.grpSelFunctions.SuspendLayout();
      this.SuspendLayout();
      // 
      // BtnStart
      // 
      resources.ApplyResources(this.BtnStart, "BtnStart");
      this.BtnStart.ForeColor = System.Drawing.Color.White;
      this.BtnStart.Name = "BtnStart";
      this.toolTip.SetToolTip(this.BtnStart, resources.GetString("BtnStart.ToolTip"));
      this.BtnStart.UseVisualStyleBackColor = true;
      this.BtnStart.Click += new System.EventHandler(this.BtnStart_Click);
      // 
      // BtnClose
      // 
      resources.ApplyResources(this.BtnClose, "BtnClose");
      this.BtnClose.ForeColor = System.Drawing.Color.White;
      this.BtnClose.Name = "BtnClose";
      this.toolTip.SetToolTip(this.BtnClose, resources.GetString("BtnClose.ToolTip"));
      this.BtnClose.UseVisualStyleBackColor = true;
      this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
      // 
      // grpSelFunctions
      // 
      resources.ApplyResources(this.grpSelFunctions, "grpSelFunctions");
      this.grpSelFunctions.Controls.Add(this.rdoDSK2SAV);
      this.grpSelFunctions.Controls.Add(this.rdoSAV2DSK);
      this.grpSelFunctions.ForeColor = System.Drawing.Color.White;
      this.grpSelFunctions.Name = "grpSelFunctions";
      this.grpSelFunctions.TabStop = false;
      this.toolTip.SetToolTip(this.grpSelFunctions, resources.GetString("grpSelFunctions.ToolTip"));
      // 
      // rdoDSK2SAV
      // 
      resources.ApplyResources(this.rdoDSK2SAV, "rdoDSK2SAV");
      this.rdoDSK2SAV.BackColor = System.Drawing.Color.Blue;
      this.rdoDSK2SAV.ForeColor = System.Drawing.Color.White;
      this.rdoDSK2SAV.Name = "rdoDSK2SAV";
      this.rdoDSK2SAV.TabStop = true;
      this.toolTip.SetToolTip(this.rdoDSK2SAV, resources.GetString("rdoDSK2SAV.ToolTip"));
      this.rdoDSK2SAV.UseVisualStyleBackColor = false;
      this.rdoDSK2SAV.CheckedChanged += new System.EventHandler(this.rdoDSK2SAV_CheckedChanged);
      // 
      // rdoSAV2DSK
      // 
      resources.ApplyResources(this.rdoSAV2DSK, "rdoSAV2DSK");
      this.rdoSAV2DSK.BackColor = System.Drawing.Color.Navy;
      this.rdoSAV2DSK.Checked = true;
      this.rdoSAV2DSK.ForeColor = System.Drawing.Color.White;
      this.rdoSAV2DSK.Name = "rdoSAV2DSK";
      this.rdoSAV2DSK.TabStop = true;
      this.toolTip.SetToolTip(this.rdoSAV2DSK, resources.GetString("rdoSAV2DSK.ToolTip"));
      this.rdoSAV2DSK.UseVisualStyleBackColor = false;
      this.rdoSAV2DSK.CheckedChanged += new System.EventHandler(this.rdoSAV2DSK_CheckedChanged);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.ForeColor = System.Drawing.Color.White;
      this.label1.Name = "label1";
      this.toolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
      // 
      // btnBrowseSrc
      // 
      resources.ApplyResources(this.btnBrowseSrc, "btnBrowseSrc");
      this.btnBrowseSrc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
      this.btnBrowseSrc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.btnBrowseSrc.ForeColor = System.Drawing.Color.White;
      this.btnBrowseSrc.Name = "btnBrowseSrc";
      this.toolTip.SetToolTip(this.btnBrowseSrc, resources.GetString("btnBrowseSrc.ToolTip"));
      this.btnBrowseSrc.UseVisualStyleBackColor = false;
      this.btnBrowseSrc.Click += new System.EventHandler(this.btnBrowseSrc_Click);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.ForeColor = System.Drawing.Color.White;
      this.label2.Name = "label2";
      this.toolTip.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
      // 
      // btnBrowseDst
      // 
      resources.ApplyResources(this.btnBrowseDst, "btnBrowseDst");
      this.btnBrowseDst.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
      this.btnBrowseDst.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.btnBrowseDst.ForeColor = System.Drawing.Color.White;
      this.btnBrowseDst.Name = "btnBrowseDst";
      this.toolTip.SetToolTip(this.btnBrowseDst, resources.GetString("btnBrowseDst.ToolTip"));
      this.btnBrowseDst.UseVisualStyleBackColor = false;
      this.btnBrowseDst.Click += new System.EventHandler(this.btnBrowseDst_Click);
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.ForeColor = System.Drawing.Color.White;
      this.label4.Name = "label4";
      this.toolTip.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
      // 
      // lblSourceFile
      // 
      resources.ApplyResources(this.lblSourceFile, "lblSourceFile");
      this.lblSourceFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.lblSourceFile.ForeColor = System.Drawing.Color.White;
      this.lblSourceFile.Name = "lblSourceFile";
      this.toolTip.SetToolTip(this.lblSourceFile, resources.GetString("lblSourceFile.ToolTip"));
      // 
      // lblDestFile
      // 
      resources.ApplyResources(this.lblDestFile, "lblDestFile");
      this.lblDestFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.lblDestFile.ForeColor = System.Drawing.Color.White;
      this.lblDestFile.Name = "lblDestFile";
      this.toolTip.SetToolTip(this.lblDestFile, resources.GetString("lblDestFile.ToolTip"));
      // 
      // ConvDiskImage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Blue;
      this.Controls.Add(this.lblDestFile);
      this.Controls.Add(this.lblSourceFile);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.btnBrowseDst);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.btnBrowseSrc);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.grpSelFunctions);
      this.Controls.Add(this.BtnClose);
      this.Controls.Add(this.BtnStart);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ConvDiskImage";
      this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
      this.Load += new System.EventHandler(this.ConvDiskImage_Load);
      this.grpSelFunctions.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button BtnStart;
    private System.Windows.Forms.Button BtnClose;
    private System.Windows.Forms.GroupBox grpSelFunctions;
    private System.Windows.Forms.RadioButton rdoDSK2SAV;
    private System.Windows.Forms.RadioButton rdoSAV2DSK;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button btnBrowseSrc;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button btnBrowseDst;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Label lblSourceFile;
    private System.Windows.Forms.Label lblDestFile;
  }
}
