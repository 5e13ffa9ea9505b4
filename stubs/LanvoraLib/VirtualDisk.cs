/*
 * Stands in for the disk copy part of the raw floppy access library the program was built against
 * (not available here). The floppy drive is a plain stand-in: the drive name is opened as a path
 * holding the raw 512-byte sectors (a device node or an image file).
 * WriteToDSKFile copies every sector of the drive into a .dsk; VDiskToRDisk writes a .dsk onto the
 * drive, formatting it first when asked.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LanvoraLib.DiskAccessLib
{
    public class VirtualDisk
    {
        public enum MediaType { DetectType, Type2DD, Type1DD }

        /// <summary>
        /// ドライブの全セクタを DSK ファイルに書き出す
        /// </summary>
        /// <param name="drive">ドライブ（生セクタを持つパス）</param>
        /// <param name="dskFile">出力する DSK ファイル</param>
        /// <param name="errorEmulation">true:読めないセクタを空白で書いて続ける</param>
        /// <param name="log">ログ出力先（null 可）</param>
        /// <param name="bar">進捗表示（null 可）</param>
        /// <param name="type">メディアタイプ</param>
        /// <returns>true:成功 / false:失敗</returns>
        public bool WriteToDSKFile(string drive, string dskFile, bool errorEmulation, TextBox log, ProgressBar bar, MediaType type)
        {
            try
            {
                using (FileStream src = new FileStream(drive, FileMode.Open, FileAccess.Read))
                using (FileStream dst = new FileStream(dskFile, FileMode.Create, FileAccess.Write))
                {
                    int sectors = DiskUtils.SECTORS_2DD;
                    if (type == MediaType.Type1DD)
                    {
                        sectors = DiskUtils.SECTORS_1DD;
                    }
                    else if (type == MediaType.DetectType)
                    {
                        sectors = DiskUtils.MediaSectors(src);
                    }
                    Log(log, string.Format("Reading {0} sectors from {1}", sectors, drive));
                    if (bar != null)
                    {
                        bar.Value = 0;
                        bar.Maximum = sectors;
                    }

                    byte[] buf = new byte[DiskUtils.SECTOR_SIZE];
                    for (int i = 0; i < sectors; i++)
                    {
                        if (!ReadSector(src, i, buf))
                        {
                            if (!errorEmulation)
                            {
                                Log(log, string.Format("Sector {0}: read error", i));
                                return false;
                            }
                            // エラーエミュレーション：読めないセクタは空白で書く
                            Log(log, string.Format("Sector {0}: read error, written blank", i));
                            Array.Clear(buf, 0, buf.Length);
                        }
                        dst.Write(buf, 0, buf.Length);
                        if (bar != null)
                        {
                            bar.Value = i + 1;
                        }
                    }
                }
                Log(log, "Done.");
                return true;
            }
            catch (Exception ex)
            {
                Log(log, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// DSK ファイルをドライブに書き込む
        /// </summary>
        /// <param name="dskFile">DSK ファイル</param>
        /// <param name="drive">ドライブ（生セクタを持つパス）</param>
        /// <param name="bar">進捗表示（null 可）</param>
        /// <param name="forceFormat">true:書き込む前にフォーマットする</param>
        /// <returns>true:成功 / false:失敗</returns>
        public bool VDiskToRDisk(string dskFile, string drive, ProgressBar bar, bool forceFormat)
        {
            try
            {
                byte[] image = File.ReadAllBytes(dskFile);
                if (forceFormat)
                {
                    // イメージのブートセクタに "VOL_ID" があれば MSX-DOS2
                    DiskUtils.FormatType type = Encoding.ASCII.GetString(image, 0x20, 6) == "VOL_ID"
                        ? DiskUtils.FormatType.MSX_DOS2 : DiskUtils.FormatType.MSX_DOS1;
                    if (!new DiskUtils().FormatDisk(drive, type, "", false, false, bar))
                    {
                        return false;
                    }
                }

                using (FileStream fs = new FileStream(drive, FileMode.Open, FileAccess.Write))
                {
                    int sectors = image.Length / DiskUtils.SECTOR_SIZE;
                    if (bar != null)
                    {
                        bar.Value = 0;
                        bar.Maximum = sectors;
                    }
                    for (int i = 0; i < sectors; i++)
                    {
                        fs.Write(image, i * DiskUtils.SECTOR_SIZE, DiskUtils.SECTOR_SIZE);
                        if (bar != null)
                        {
                            bar.Value = i + 1;
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool ReadSector(FileStream fs, int secNo, byte[] buf)
        {
            try
            {
                fs.Position = (long)secNo * DiskUtils.SECTOR_SIZE;
                return fs.Read(buf, 0, buf.Length) == buf.Length;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private static void Log(TextBox log, string text)
        {
            if (log != null)
            {
                log.AppendText(text + Environment.NewLine);
            }
        }
    }
}
