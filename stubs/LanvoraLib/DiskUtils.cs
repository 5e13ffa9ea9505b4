/*
 * Stands in for the format and file utilities of the raw floppy access library the program was
 * built against (not available here). The floppy drive is a plain stand-in: the drive name is
 * opened as a path holding the raw 512-byte sectors (a device node or an image file).
 * FormatDisk lays a fresh MSX-DOS1 or MSX-DOS2 file system on a 720 KB medium; IsFloppy2DD tells a
 * 720 KB medium; TrashFile moves a file to the desktop trash (freedesktop.org trash folder).
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LanvoraLib.DiskAccessLib
{
    public class DiskUtils
    {
        public enum FormatType { MSX_DOS1, MSX_DOS2 }

        internal const int SECTOR_SIZE = 512, SECTORS_2DD = 1440, SECTORS_1DD = 720;

        // ブート 1 + FAT 3 x 2 + ルートディレクトリ 7 (112 エントリ)
        const int FAT_START = 1, FAT_SECTORS = 3, ROOT_START = 7, SYSTEM_SECTORS = 14;

        // 2DD のブートセクタ先頭 (ジャンプ, OEM 名, BPB, 0x1E に RET)
        static readonly byte[] BOOT_2DD =
        {
            0xEB, 0xFE, 0x90, 0x4D, 0x53, 0x58, 0x5F, 0x44, 0x4F, 0x53, 0x20,   // "MSX_DOS "
            0x00, 0x02,     // バイト/セクタ 512
            0x02,           // セクタ/クラスタ
            0x01, 0x00,     // 予約セクタ
            0x02,           // FAT 数
            0x70, 0x00,     // ルートエントリ数 112
            0xA0, 0x05,     // 総セクタ数 1440
            0xF9,           // メディア
            0x03, 0x00,     // セクタ/FAT
            0x09, 0x00,     // セクタ/トラック
            0x02, 0x00,     // ヘッド数
            0x00, 0x00,     // 隠しセクタ
            0xC9            // RET
        };

        /// <summary>
        /// ドライブをフォーマットする (720KB)
        /// </summary>
        /// <param name="drive">ドライブ（生セクタを持つパス）</param>
        /// <param name="type">MSX-DOS1 / MSX-DOS2</param>
        /// <param name="volumeLabel">ボリュームラベル（MSX-DOS2 のみ、空なら無し）</param>
        /// <param name="quick">true:システム領域だけ書く</param>
        /// <param name="startup">起動ディスク（この代替では使わない）</param>
        /// <param name="bar">進捗表示（null 可）</param>
        /// <returns>true:成功 / false:失敗</returns>
        public bool FormatDisk(string drive, FormatType type, string volumeLabel, bool quick, bool startup, ProgressBar bar)
        {
            try
            {
                byte[] sys = new byte[SYSTEM_SECTORS * SECTOR_SIZE];
                BOOT_2DD.CopyTo(sys, 0);
                if (type == FormatType.MSX_DOS2)
                {
                    Encoding.ASCII.GetBytes("VOL_ID").CopyTo(sys, 0x20);
                    sys[0x26] = 0;  // アンデリートフラグ
                    BitConverter.GetBytes((int)DateTime.Now.Ticks).CopyTo(sys, 0x27);  // シリアル
                }
                for (int i = 0; i < 2; i++)
                {
                    int p = (FAT_START + i * FAT_SECTORS) * SECTOR_SIZE;
                    sys[p] = 0xF9;
                    sys[p + 1] = 0xFF;
                    sys[p + 2] = 0xFF;
                }
                if (type == FormatType.MSX_DOS2 && !string.IsNullOrEmpty(volumeLabel))
                {
                    // ボリュームラベルはルートディレクトリの属性 0x08 のエントリ
                    int p = ROOT_START * SECTOR_SIZE;
                    byte[] name = Encoding.GetEncoding("Shift_JIS").GetBytes(volumeLabel.PadRight(11));
                    Array.Copy(name, 0, sys, p, 11);
                    sys[p + 0x0B] = 0x08;
                    DateTime now = DateTime.Now;
                    BitConverter.GetBytes((ushort)((now.Hour << 11) | (now.Minute << 5) | (now.Second / 2))).CopyTo(sys, p + 0x16);
                    BitConverter.GetBytes((ushort)(((now.Year - 1980) << 9) | (now.Month << 5) | now.Day)).CopyTo(sys, p + 0x18);
                }

                using (FileStream fs = new FileStream(drive, FileMode.Open, FileAccess.Write))
                {
                    int done = 0;
                    if (bar != null)
                    {
                        bar.Value = 0;
                        bar.Maximum = quick ? SYSTEM_SECTORS : SECTORS_2DD + SYSTEM_SECTORS;
                    }
                    if (!quick)
                    {
                        // 全セクタを空白にする
                        byte[] blank = new byte[SECTOR_SIZE];
                        for (int i = 0; i < SECTORS_2DD; i++)
                        {
                            fs.Write(blank, 0, SECTOR_SIZE);
                            if (bar != null)
                            {
                                bar.Value = ++done;
                            }
                        }
                        fs.Position = 0;
                    }
                    for (int i = 0; i < SYSTEM_SECTORS; i++)
                    {
                        fs.Write(sys, i * SECTOR_SIZE, SECTOR_SIZE);
                        if (bar != null)
                        {
                            bar.Value = ++done;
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

        /// <summary>
        /// ドライブのメディアが 720KB (1440 セクタ) か
        /// </summary>
        public static bool IsFloppy2DD(string drive)
        {
            try
            {
                using (FileStream fs = new FileStream(drive, FileMode.Open, FileAccess.Read))
                {
                    return MediaSectors(fs) == SECTORS_2DD;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// ファイルをごみ箱 ($XDG_DATA_HOME/Trash または ~/.local/share/Trash) へ移す
        /// </summary>
        /// <param name="path">ファイル</param>
        /// <param name="ownerHandle">親ウィンドウ（この代替では使わない）</param>
        /// <returns>true:移した / false:失敗</returns>
        public static bool TrashFile(string path, IntPtr ownerHandle)
        {
            try
            {
                string data = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                if (string.IsNullOrEmpty(data))
                {
                    data = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".local/share");
                }
                string files = Path.Combine(data, "Trash/files");
                string info = Path.Combine(data, "Trash/info");
                Directory.CreateDirectory(files);
                Directory.CreateDirectory(info);

                // プログラムは Windows の区切り文字でパスを作る
                string full = Path.GetFullPath(path.Replace('\\', '/'));
                string name = Path.GetFileName(full);
                for (int n = 2; File.Exists(Path.Combine(info, name + ".trashinfo")) || File.Exists(Path.Combine(files, name)); n++)
                {
                    name = Path.GetFileNameWithoutExtension(full) + "." + n + Path.GetExtension(full);
                }
                File.Move(full, Path.Combine(files, name));
                File.WriteAllText(Path.Combine(info, name + ".trashinfo"),
                    "[Trash Info]\nPath=" + Uri.EscapeUriString(full) + "\nDeletionDate=" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "\n");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// メディアのセクタ数 (1440 / 720)。長さを持たないデバイスは BPB の総セクタ数で判断する
        /// </summary>
        internal static int MediaSectors(FileStream fs)
        {
            if (fs.Length >= SECTORS_1DD * SECTOR_SIZE)
            {
                return fs.Length >= SECTORS_2DD * SECTOR_SIZE ? SECTORS_2DD : SECTORS_1DD;
            }
            byte[] boot = new byte[SECTOR_SIZE];
            fs.Position = 0;
            fs.Read(boot, 0, SECTOR_SIZE);
            return (boot[0x13] | (boot[0x14] << 8)) == SECTORS_1DD ? SECTORS_1DD : SECTORS_2DD;
        }
    }
}
