/*
 * Converts between a sparse sector file and a plain image where sector n starts at byte n*512. In
 * the sparse file each record is a 4-byte little-endian sector number followed by one 512-byte
 * sector. The form only collects the direction and the two paths into its labels. BtnStart_Click
 * then creates an MSXPLAYer3 and calls the matching conversion. Each browse handler builds its own
 * MSXPLAYer3 only to choose the starting folder. The converters show their own error boxes and
 * return false, so the form reports just the final outcome.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MSXDiskMgr
{
  public partial class ConvDiskImage : Form
  {
    public ConvDiskImage()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Only the handler of the newly checked button changes colours, marking it Navy and the other
    /// Blue, so the pair stays in step without both handlers acting on one change.
    /// </summary>
    private void rdoSAV2DSK_CheckedChanged(object sender, EventArgs e)
    {
      if (rdoSAV2DSK.Checked)
      {
        rdoSAV2DSK.BackColor = Color.Navy;
        rdoDSK2SAV.BackColor = Color.Blue;
      }
    }

    private void rdoDSK2SAV_CheckedChanged(object sender, EventArgs e)
    {
      if (rdoDSK2SAV.Checked)
      {
        rdoDSK2SAV.BackColor = Color.Navy;
        rdoSAV2DSK.BackColor = Color.Blue;
      }
    }

    private void btnBrowseSrc_Click(object sender, EventArgs e)
    {
      // OpenFileDialogクラスのインスタンスを作成
      OpenFileDialog ofd = new OpenFileDialog();
      MSXPLAYer3 msxp = new MSXPLAYer3();

      ofd.FileName = "";
      // The source is a .sav file only in the SAV-to-DSK direction, so only then does the dialog
      // open in the virtual disk folder, and only when the registry check passes.
      if (rdoSAV2DSK.Checked && msxp.IsInstalled())
      { 
        ofd.InitialDirectory = msxp.VirtualDiskFolder;
      }
      else
      {
        ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      }
      ofd.ValidateNames = true;

      // [ファイルの種類] ボックスに表示される選択肢を指定する
      if (rdoSAV2DSK.Checked)
      {
        ofd.Filter = "MSXPLAYer image file (*.sav) | *.sav";
      }
      else
      {
        ofd.Filter = "fMSX/blueMSX image file (*.dsk) | *.dsk";
      }
      
      // ダイアログを表示する
      if (ofd.ShowDialog() == DialogResult.OK)
      {
        this.lblSourceFile.Text = ofd.FileName;
      }
    }

    private void btnBrowseDst_Click(object sender, EventArgs e)
    {
      // SaveFileDialog クラスのインスタンスを作成
      SaveFileDialog sfd = new SaveFileDialog();
      MSXPLAYer3 msxp = new MSXPLAYer3();

      //はじめのファイル名を指定する
      sfd.FileName = "";
      // はじめに表示されるフォルダを指定する      
      if (rdoDSK2SAV.Checked && msxp.IsInstalled())
      {
        sfd.InitialDirectory = msxp.VirtualDiskFolder;
      }
      else
      {
        sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      }

      //[ファイルの種類] に表示される選択肢を指定する
      if (rdoDSK2SAV.Checked)
      {
        sfd.Filter = "MSXPLAYer image file (*.sav) | *.sav";
      }
      else
      {
        sfd.Filter = "fMSX/blueMSX image file (*.dsk) | *.dsk";
      }

      sfd.ValidateNames = true;
      //ダイアログを表示する
      if (sfd.ShowDialog() == DialogResult.OK)
      {
        this.lblDestFile.Text = sfd.FileName;
      }
    }

    private void ConvDiskImage_Load(object sender, EventArgs e)
    {
      toolTip.SetToolTip(this.rdoSAV2DSK, Properties.Resources.TLTP_SAV2DSK);
      toolTip.SetToolTip(this.rdoDSK2SAV, Properties.Resources.TLTP_DSK2SAV);
    }

    private void BtnClose_Click(object sender, EventArgs e)
    {
      Close();
      Dispose();
    }

    private void BtnStart_Click(object sender, EventArgs e)
    {
      // Exception
      if (lblSourceFile.Text.Equals(""))
      {
        MessageBox.Show(Properties.Resources.MSGB_FNSET, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        btnBrowseSrc.Focus();
        return;
      }
      if (lblDestFile.Text.Equals(""))
      {
        MessageBox.Show(Properties.Resources.MSGB_FNSET, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        btnBrowseDst.Focus();
        return;
      }

      //Comfirmation
      if (MessageBox.Show(Properties.Resources.MSGB_PSTRT, "QUESTION", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
      {
        return;
      }

      //Conversion
      MSXPLAYer3 msxp3 = new MSXPLAYer3();
      if (rdoDSK2SAV.Checked)
      {
        if (msxp3.ConvDSK2SAV(lblSourceFile.Text, lblDestFile.Text))
        {
          MessageBox.Show(Properties.Resources.MSGB_PNEND, "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else
        {
          MessageBox.Show(Properties.Resources.MSGB_PAEND, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      else
      {
        // Images built from a .sav file always start from the DOS2 template here, overriding the
        // method's DOS1 default.
        if (msxp3.ConvSAV2DSK(lblSourceFile.Text, lblDestFile.Text, LanvoraLib.DiskAccessLib.DiskUtils.FormatType.MSX_DOS2))
        {
          MessageBox.Show(Properties.Resources.MSGB_PNEND, "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else
        {
          MessageBox.Show(Properties.Resources.MSGB_PAEND, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      
    }
  }

  #region MSXPLAYer3 Class
  class MSXPLAYer3
  {
    /// <summary>
    /// Each record in the sparse file is HEADER_SIZE bytes of sector number followed by SECTOR_SIZE
    /// bytes of data; 1440 sectors of 512 bytes give a 737,280-byte plain image.
    /// </summary>
    private const int HEADER_SIZE = 4; // 各区切りのヘッダサイズ
    private const int SECTOR_SIZE = 512; // セクタサイズ
    private const int SECTORS = 1440; // 総セクタ数
    private const string INSTALL_KEY = @"Software\ASCII\MSXマガジン永久保存版3(BASIC)";
    private const string WORK_DIR = @"MSX Association\MSXPLAYer\";

    /// <summary>
    /// Holds the roaming application data path plus WORK_DIR, ending in a backslash, or an empty
    /// string when the registry check fails.
    /// </summary>
    private string _VirtualDiskFolder = "";

    public MSXPLAYer3()
    {
        if (IsInstalled())
        {
            _VirtualDiskFolder =
              Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + WORK_DIR;
        }
        else
        {
            _VirtualDiskFolder = "";
        }
    }

    /// <summary>
    /// セクタが空かどうかをチェックする
    /// </summary>
    /// <param name="buf">チェックするバッファ</param>
    /// <param name="ptr">チェックするバッファの開始ポインタ</param>
    /// <returns>trueなら空</returns>
    static public bool IsSectorEmpty(byte[] buf, int ptr)
    {
      bool flag = true;
      for (int i = ptr; i < (ptr + SECTOR_SIZE); i++)
      {
        if (buf[i] != 0)
        {
          flag = false;
          break;
        }
      }
      return flag;
    }

    /// <summary>
    /// 仮想ディスクのホームフォルダ
    /// </summary>
    public string VirtualDiskFolder
    {
        get
        {
            return _VirtualDiskFolder;
        }
    }

    /// <summary>
    /// MSXPlayerがインストールされているかどうかを調べる
    /// </summary>
    /// <returns>true=インストールされているを判定する条件が成立 / false=判定条件失敗</returns>
    public bool IsInstalled()
    {
      try
      {
        // OpenSubKey returns null for a missing key, and GetValue returns null for a missing
        // value, so either case makes the chained call throw NullReferenceException, which becomes
        // false.
        using Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(INSTALL_KEY);
        string value = regKey.GetValue("InstallDir").ToString();
        return true;
      }
      catch (NullReferenceException)
      {
        return false;
      }
    }


    /// <summary>
    /// SAV形式ディスクイメージファイルをDSK形式に変換して保存する。
    /// </summary>
    /// <param name="SourceFile">変換対象ディスクイメージファイル</param>
    /// <param name="DestinationFile">変換後のディスクイメージファイル</param>
    /// <param name="type">メンテナンスするディスクイメージの形式</param>
    /// <returns>true:成功 / false:失敗</returns>
    public bool ConvSAV2DSK(string SourceFile, string DestinationFile, LanvoraLib.DiskAccessLib.DiskUtils.FormatType type = LanvoraLib.DiskAccessLib.DiskUtils.FormatType.MSX_DOS1)
    {
      byte[] madrb = new byte[HEADER_SIZE];
      byte[] buf = new byte[SECTOR_SIZE];
      string appPath;
      string emptyDskPath = "";

      try
      {
        appPath = System.Windows.Forms.Application.StartupPath;
        if (!appPath.EndsWith(@"\"))
        {
          appPath += @"\";
        }

        // A type other than the two handled leaves emptyDskPath empty, so File.Copy throws and the
        // general catch returns false.
        if (type.Equals(LanvoraLib.DiskAccessLib.DiskUtils.FormatType.MSX_DOS1))
        {
          emptyDskPath = appPath + System.Configuration.ConfigurationManager.AppSettings["DOS1dskFileName"];
        }
        else if (type.Equals(LanvoraLib.DiskAccessLib.DiskUtils.FormatType.MSX_DOS2))
        {
          emptyDskPath = appPath + System.Configuration.ConfigurationManager.AppSettings["DOS2dskFileName"];
        }
        // The template supplies every sector the .sav file omits.
        System.IO.File.Copy(emptyDskPath, DestinationFile, true);

        using (System.IO.FileStream fpS = new System.IO.FileStream(SourceFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
          using (System.IO.FileStream fpT = new System.IO.FileStream(DestinationFile, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
          {
            int addr = 0;
            while (true)
            {
              // The loop ends at the first short header or short sector, so a truncated trailing
              // record is dropped without an error.
              if ((fpS.Read(madrb, 0, HEADER_SIZE) < HEADER_SIZE) || (fpS.Read(buf, 0, SECTOR_SIZE) < SECTOR_SIZE))
              {
                break;
              }
              // The header is read back to front, so the bytes form a little-endian number. For
              // bytes 05 00 00 00, addr ends as 5. The four 8-bit shifts push any earlier value
              // fully out of the 32-bit int, so addr needs no reset between records.
              for (int i = 0; i < HEADER_SIZE; i++)
              {
                addr <<= 8;
                addr |= madrb[(HEADER_SIZE - 1) - i];
              }
              // Sector 5 is written at byte offset 5 * 512 = 2560. Records may come in any order,
              // and a repeated number overwrites the earlier data.
              fpT.Seek(addr * SECTOR_SIZE, System.IO.SeekOrigin.Begin);
              fpT.Write(buf, 0, SECTOR_SIZE);
            }
          }
        }

        return true;
      }
      catch (System.IO.FileNotFoundException ex)
      {
        MessageBox.Show(string.Format(Properties.Resources.MSGB_FLNTF, ex.FileName), "WARING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      catch (System.Exception ex)
      {
        MessageBox.Show(Properties.Resources.MSGB_FTLER + Environment.NewLine + ex.Message, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
    }

    /// <summary>
    /// DSK形式ディスクイメージファイルをSAV形式に変換して保存する。
    /// </summary>
    /// <param name="SourceFile">変換対象ディスクイメージファイル</param>
    /// <param name="DestinationFile">変換後のディスクイメージファイル</param>
    /// <returns>true:成功 / false:失敗</returns>
    public bool ConvDSK2SAV(string SourceFile, string DestinationFile)
    {
      byte[] madrb = new byte[HEADER_SIZE];
      byte[] buf = new byte[SECTOR_SIZE];

      try
      {
        using (System.IO.FileStream fpS = new System.IO.FileStream(SourceFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
          using (System.IO.FileStream fpT = new System.IO.FileStream(DestinationFile, System.IO.FileMode.Create, System.IO.FileAccess.Write))
          {
            // Sector 0 is never read (the template supplies it), so sectors 1 to 1439 can appear in
            // the output.
            fpS.Seek(SECTOR_SIZE, System.IO.SeekOrigin.Begin); // 1 SECTOR目から走査

            // 2 SECTORから1440 SECTOR目まで走査
            for (int i = 1; i < SECTORS; i++)
            {
              int iSize = fpS.Read(buf, 0, SECTOR_SIZE);
              if (iSize == SECTOR_SIZE)
              {
                // All-zero sectors get no record, which keeps the file sparse. Sector 3 with data
                // becomes the header 03 00 00 00 followed by its 512 bytes.
                if (!IsSectorEmpty(buf, 0))
                {
                  // 全部空でなければ
                  madrb[0] = (byte)(i & 0x000000ff);
                  madrb[1] = (byte)((i & 0x0000ff00) >> 8);
                  madrb[2] = (byte)((i & 0x00ff0000) >> 16);
                  madrb[3] = (byte)((i & 0xff000000) >> 24);
                  fpT.Write(madrb, 0, HEADER_SIZE); // ヘッダを書き出し
                  fpT.Write(buf, 0, SECTOR_SIZE); // 一セクタを書き出し
                }
              }
              else
              {
                // A zero-byte read means the image ended on a sector boundary and the file written
                // so far is kept. A partial sector raises the exception instead, and the catch
                // reports it and returns false.
                if (iSize == 0)
                {
                  break;
                }
                throw new MSXPLAYer3FileInvalidException("Sector read error.."); 
              }
            }
          }
        }

        return true;
      }
      catch (System.IO.FileNotFoundException ex)
      {
        MessageBox.Show(string.Format(Properties.Resources.MSGB_FLNTF, ex.FileName), "WARING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      catch (System.Exception ex)
      {
        MessageBox.Show(Properties.Resources.MSGB_FTLER + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
    }

    /// <summary>
    /// Produces the same little-endian layout as the header bytes; for example, 1439 (0x59F) gives
    /// 9F 05 00 00.
    /// </summary>
    private byte[] SectorNoByte(int SectorNo)
    {
      byte[] Data_byte = new byte[4];
      Data_byte[0] = (byte)(SectorNo & 0x000000ff);
      Data_byte[1] = (byte)((SectorNo & 0x0000ff00) >> 8);
      Data_byte[2] = (byte)((SectorNo & 0x00ff0000) >> 16);
      Data_byte[3] = (byte)((SectorNo & 0xff000000) >> 24);
      return Data_byte;
    }

    /// <summary>
    /// Thrown by ConvDSK2SAV when a read returns part of a sector; the general catch there shows
    /// its message.
    /// </summary>
    public class MSXPLAYer3FileInvalidException : System.Exception
    {
      public MSXPLAYer3FileInvalidException() : base() { }
      public MSXPLAYer3FileInvalidException(string message) : base(message) { }
      public MSXPLAYer3FileInvalidException(string message, System.Exception innerException) : base(message, innerException) { }
      protected MSXPLAYer3FileInvalidException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
  }
  #endregion

}
