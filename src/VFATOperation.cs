/*
 * Edits a FAT12 file system stored in a disk image. The constructor opens the file, lets the
 * subclass fill the geometry fields in Initialize, loads one FAT copy into memory and reads the
 * root directory. Each public change runs inside Commit. Commit applies the job to the in-memory
 * FAT and to directory and data sectors, then writes the FAT to every on-disk copy and rereads
 * RootDir and CurDir. CurCluster, set by GetSelectedDirectory, selects the directory that lookups,
 * writes and new folders act on, and 0 means the root. Each entry remembers its sector and offset
 * so it can be rewritten in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace MSXDiskMgr
{
    /// <summary>
    /// 仮想ディスク (FAT12) の操作。セクタの読み書きとディスク形状は派生クラス (.dsk / .sav) が受け持つ。
    /// </summary>
    internal abstract class VFATOperation : IDisposable
    {
        public enum FormatType { MSX_DOS1, MSX_DOS2 }
        public enum EnumFATType { FAT12 }

        [Flags]
        public enum FLAGS : byte
        {
            ReadOnly = 0x01, Hidden = 0x02, System = 0x04, Label = 0x08, Directory = 0x10, Archive = 0x20
        }

        // ディレクトリエントリ (32 バイト) の並び
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DIR_BYTE
        {
            /// <summary>
            /// The fields add up to 32 bytes (11+1+10+2+2+2+4). ReadDir and SetEntry read and write
            /// the matching offsets 11, 22, 24, 26 and 28 directly.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
            public byte[] Name;
            public byte Attribute;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] Reserved;
            public ushort Time;
            public ushort Date;
            public ushort FirstCluster;
            public uint Size;
        }

        /// <summary>
        /// This is the decoded form of one directory slot. An unused slot has only Sector and
        /// Offset set, with UsingFlag false, and FreeSlot hands such slots to PutEntry to fill.
        /// </summary>
        public class DirEntry
        {
            public bool UsingFlag;
            public FLAGS Attribute;
            public string Name;
            public DateTime WriteDateTime;
            public uint Size;
            public uint FirstClusterNo;
            internal int Sector, Offset;    // エントリのあるセクタと位置
        }

        protected FileStream fs;
        /// <summary>
        /// Initialize fills these fields before anything else runs. FATSectors and FATSize must
        /// cover all FAT copies together, and FATEntry holds the highest valid cluster number.
        /// </summary>
        protected int FATStartSector, SectorSize, NumOfFAT, FATSectors, RootDirStartSector, RootDirEntryCount,
            DirectorySize, RootDirSectors, DataStartSector, DataSectors, SectorPerCluster, ClusterSize, FATSize, FATEntry;
        protected EnumFATType FATType;
        protected FormatType _DiskFormatType;

        private static readonly Encoding SJIS = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// This holds a single FAT copy. Every cluster link is read and changed here, and the disk
        /// copies are only updated in Commit.
        /// </summary>
        private byte[] FAT;
        private uint CurCluster = 0;

        public DirEntry[] RootDir { get; private set; }
        public DirEntry[] CurDir { get; private set; }
        public FormatType DiskFormatType => _DiskFormatType;
        public virtual uint DiskSpace => (uint)fs.Length;
        /// <summary>
        /// Range(2, FATEntry - 1) yields clusters 2 through FATEntry. With FATEntry 714, that is
        /// 713 clusters, and each one marked 0 adds ClusterSize bytes to the total.
        /// </summary>
        public uint DiskFreeSpace => (uint)(Enumerable.Range(2, FATEntry - 1).Count(c => GetFAT((uint)c) == 0) * ClusterSize);

        protected VFATOperation(string Target)
        {
            fs = new FileStream(Target, FileMode.Open, FileAccess.ReadWrite);
            Initialize();
            // This must run after Initialize, because FATSize and NumOfFAT are only known then.
            // With FATSize 3072 and two copies, the array is 1536 bytes and the loop reads 3
            // sectors.
            FAT = new byte[FATSize / NumOfFAT];
            for (int i = 0; i < FAT.Length / SectorSize; i++)
            {
                ReadSector(FATStartSector + i, FAT, i * SectorSize);
            }
            RootDir = CurDir = ReadDir(0);
        }

        protected abstract void Initialize();
        protected abstract void ReadSector(int secNo, byte[] buf, int ptr);
        protected abstract void WriteSector(int secNo, byte[] buf, int ptr);

        public void Dispose()
        {
            fs.Dispose();
        }

        /// <summary>
        /// Passing 0 selects the root. Nothing checks that the cluster actually starts a directory.
        /// </summary>
        public void GetSelectedDirectory(uint FirstCluster)
        {
            CurCluster = FirstCluster;
            CurDir = ReadDir(FirstCluster);
        }

        public bool FileExists(string PathFile)
        {
            // The lookup compares names after 8.3 conversion, so "readme.txt" matches an entry
            // shown as "README.TXT".
            return FindEntry(CurCluster, ToMSXName(Path.GetFileName(PathFile))) != null;
        }

        public bool WriteFileToVDisk(string PathFile)
        {
            return Commit(() => WriteEntry(PathFile, CurCluster));
        }

        public bool DeleteVDiskDirFile(DirEntry Entry)
        {
            return Commit(() => { Delete(Entry); return true; });
        }

        public bool CreateNewEmptyFolder(string FolderName)
        {
            byte[] raw = ToMSXName(FolderName);
            // A name that already exists returns false before Commit runs, so the disk is not
            // touched. MakeDir reports failure by returning 0.
            return FindEntry(CurCluster, raw) == null && Commit(() => MakeDir(raw, DateTime.Now, CurCluster) != 0);
        }

        public bool ReadFileFromVDisk(DirEntry Entry, string Folder, FileMode Mode)
        {
            try
            {
                string path = Path.Combine(Folder, Entry.Name);
                // A directory is copied out recursively, skipping "." and "..", and All stops at
                // the first child that fails.
                if ((Entry.Attribute & FLAGS.Directory) != 0)
                {
                    // FileMode.Create replaces an existing folder with all its contents, while
                    // other modes write into it as it is.
                    if (Mode == FileMode.Create && Directory.Exists(path))
                    {
                        Directory.Delete(path, true);
                    }
                    Directory.CreateDirectory(path);
                    return ReadDir(Entry.FirstClusterNo).Where(d => d.UsingFlag && !d.Name.StartsWith("."))
                        .All(d => ReadFileFromVDisk(d, path, Mode));
                }
                // Whole clusters are read and then cut to Entry.Size. For example, Size 1500 with
                // 1024-byte clusters uses 2 clusters and a 2048-byte buffer, of which 1500 bytes
                // are written. In the loop, i / SectorPerCluster picks the cluster and i %
                // SectorPerCluster picks the sector within it.
                List<uint> cl = Chain(Entry.FirstClusterNo);
                byte[] data = new byte[cl.Count * ClusterSize];
                for (int i = 0; i < cl.Count * SectorPerCluster; i++)
                {
                    ReadSector(ClusterSector(cl[i / SectorPerCluster]) + i % SectorPerCluster, data, i * SectorSize);
                }
                using (FileStream w = new FileStream(path, Mode))
                {
                    w.Write(data, 0, (int)Math.Min(Entry.Size, (uint)data.Length));
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception yields false, and files already written during the recursion stay
                // on the Windows side.
                return false;
            }
        }

        // 変更を実行し、FAT を全コピーへ書き戻してイメージを確定させ、ディレクトリを読み直す
        private bool Commit(Func<bool> Job)
        {
            bool ret;
            try
            {
                ret = Job();
            }
            catch (Exception)
            {
                ret = false;
            }
            // spf is the sector count of one copy. Every copy is written from the same buffer:
            // with spf 3 and two copies, sectors FATStartSector to FATStartSector + 5 take buffer
            // sectors 0, 1, 2, 0, 1, 2. This runs even when the job failed, so any partial
            // allocation is written out as well.
            int spf = FAT.Length / SectorSize;
            for (int i = 0; i < spf * NumOfFAT; i++)
            {
                WriteSector(FATStartSector + i, FAT, i % spf * SectorSize);
            }
            fs.Flush();
            // Jobs write directory sectors directly, so both cached listings are rebuilt from
            // disk.
            RootDir = ReadDir(0);
            CurDir = ReadDir(CurCluster);
            return ret;
        }

        // Windows のファイル (フォルダなら中身ごと) をディレクトリ Cluster へ書き込む。同名のものは置き換える
        private bool WriteEntry(string PathFile, uint Cluster)
        {
            // Trailing separators are trimmed so that a folder path ending in a slash still yields
            // its name.
            byte[] raw = ToMSXName(Path.GetFileName(PathFile.TrimEnd('\\', '/')));
            DirEntry old = FindEntry(Cluster, raw);
            // The old entry and its clusters are freed first, so this write can reuse that slot
            // and those clusters.
            if (old != null)
            {
                Delete(old);
            }
            if (Directory.Exists(PathFile))
            {
                uint sub = MakeDir(raw, Directory.GetLastWriteTime(PathFile), Cluster);
                // Each child is written into the new directory's cluster, and All stops at the
                // first failure.
                return sub != 0 && Directory.GetFileSystemEntries(PathFile).All(s => WriteEntry(s, sub));
            }
            byte[] data = File.ReadAllBytes(PathFile);
            uint size = (uint)data.Length;
            DirEntry slot = FreeSlot(Cluster);
            // A slot is found before any clusters are taken. Rounding up means 1500 bytes in
            // 1024-byte clusters need 2 clusters, and an empty file needs 0, which gives an empty
            // list, not null.
            List<uint> cl = slot == null ? null : AllocChain((data.Length + ClusterSize - 1) / ClusterSize);
            if (cl == null)
            {
                return false;
            }
            // The data is padded to whole clusters so WriteCluster can always read full sectors
            // from it.
            Array.Resize(ref data, cl.Count * ClusterSize);
            for (int i = 0; i < cl.Count; i++)
            {
                WriteCluster(cl[i], data, i * ClusterSize);
            }
            // An empty file gets first cluster 0, which Chain treats as an empty chain.
            PutEntry(slot, raw, FLAGS.Archive, File.GetLastWriteTime(PathFile), cl.Count > 0 ? cl[0] : 0, size);
            return true;
        }

        // フォルダを "." と ".." 付きで作り、そのクラスタ番号を返す (失敗なら 0)
        private uint MakeDir(byte[] raw, DateTime dt, uint Parent)
        {
            DirEntry slot = FreeSlot(Parent);
            List<uint> cl = slot == null ? null : AllocChain(1);
            if (cl == null)
            {
                return 0;
            }
            // The zeroed cluster makes every slot after ".." begin with 0x00, which ReadDir reads
            // as the end of the directory.
            byte[] buf = new byte[ClusterSize];
            SetEntry(buf, 0, Encoding.ASCII.GetBytes(".          "), FLAGS.Directory, dt, cl[0], 0);
            // ".." points to Parent, and that is 0 when the parent is the root.
            SetEntry(buf, DirectorySize, Encoding.ASCII.GetBytes("..         "), FLAGS.Directory, dt, Parent, 0);
            WriteCluster(cl[0], buf, 0);
            PutEntry(slot, raw, FLAGS.Directory, dt, cl[0], 0);
            return cl[0];
        }

        // エントリを削除し、クラスタを解放する (フォルダは中身ごと)
        private void Delete(DirEntry d)
        {
            // The FirstClusterNo check keeps ReadDir(0) from walking the root when an entry has no
            // clusters.
            if ((d.Attribute & FLAGS.Directory) != 0 && d.FirstClusterNo != 0)
            {
                foreach (DirEntry c in ReadDir(d.FirstClusterNo).Where(c => c.UsingFlag && !c.Name.StartsWith(".")))
                {
                    Delete(c);
                }
            }
            foreach (uint c in Chain(d.FirstClusterNo))
            {
                SetFAT(c, 0);
            }
            byte[] buf = new byte[SectorSize];
            ReadSector(d.Sector, buf, 0);
            // A first byte of 0xe5 marks the slot as deleted, so ReadDir reports it as unused and
            // FreeSlot can reuse it. The sector is read first so the other entries in it are kept.
            buf[d.Offset] = 0xe5;
            WriteSector(d.Sector, buf, 0);
        }

        private DirEntry FindEntry(uint Cluster, byte[] raw)
        {
            // Volume label entries are skipped, so a file name never matches the label. Names are
            // compared in their decoded "NAME.EXT" form.
            return ReadDir(Cluster).FirstOrDefault(d => d.UsingFlag && (d.Attribute & FLAGS.Label) == 0 && d.Name == MakeName(raw));
        }

        // 空きエントリを探す。サブディレクトリが満杯ならクラスタを 1 つ足す
        private DirEntry FreeSlot(uint Cluster)
        {
            DirEntry slot = ReadDir(Cluster).FirstOrDefault(d => !d.UsingFlag);
            // The root has a fixed number of sectors, so when it is full, null is returned.
            if (slot != null || Cluster == 0)
            {
                return slot;
            }
            List<uint> cl = AllocChain(1);
            if (cl == null)
            {
                return null;
            }
            // A full subdirectory grows by linking a new zeroed cluster after the last cluster of
            // its chain. The new slot is the first one in that cluster.
            SetFAT(Chain(Cluster).Last(), cl[0]);
            WriteCluster(cl[0], new byte[ClusterSize], 0);
            return new DirEntry { Sector = ClusterSector(cl[0]), Offset = 0 };
        }

        // ディレクトリの全スロットをスロット順に読む (0x00 のスロットから後ろは未使用)
        private DirEntry[] ReadDir(uint Cluster)
        {
            List<DirEntry> list = new List<DirEntry>();
            // The root is a fixed run of sectors, while a subdirectory follows its cluster chain
            // sector by sector.
            IEnumerable<int> sectors = Cluster == 0 ? Enumerable.Range(RootDirStartSector, RootDirSectors)
                : Chain(Cluster).SelectMany(c => Enumerable.Range(ClusterSector(c), SectorPerCluster));
            bool end = false;
            foreach (int sec in sectors)
            {
                byte[] buf = new byte[SectorSize];
                ReadSector(sec, buf, 0);
                for (int p = 0; p < SectorSize; p += DirectorySize)
                {
                    // end stays true once it is set. After the first slot that starts with 0x00,
                    // that slot and every later one count as unused, whatever they contain.
                    end |= buf[p] == 0;
                    DirEntry d = new DirEntry { Sector = sec, Offset = p, UsingFlag = !end && buf[p] != 0xe5 };
                    if (d.UsingFlag)
                    {
                        byte[] raw = new byte[11];
                        Array.Copy(buf, p, raw, 0, 11);
                        // A leading 0x05 stores a real 0xe5 name byte, because 0xe5 itself marks a
                        // deleted slot. SetEntry applies the reverse mapping.
                        if (raw[0] == 0x05)
                        {
                            raw[0] = 0xe5;
                        }
                        d.Attribute = (FLAGS)buf[p + 11];
                        // A label keeps all 11 bytes as one string, while other names are split
                        // into 8.3 by MakeName.
                        d.Name = (d.Attribute & FLAGS.Label) != 0 ? SJIS.GetString(raw).TrimEnd() : MakeName(raw);
                        // The date word is at offset 24 and the time word at offset 22, passed in
                        // that order.
                        d.WriteDateTime = ToDateTime(BitConverter.ToUInt16(buf, p + 24), BitConverter.ToUInt16(buf, p + 22));
                        d.FirstClusterNo = BitConverter.ToUInt16(buf, p + 26);
                        d.Size = BitConverter.ToUInt32(buf, p + 28);
                    }
                    // Unused slots are added too, so FreeSlot can take their position.
                    list.Add(d);
                }
            }
            return list.ToArray();
        }

        private void PutEntry(DirEntry slot, byte[] raw, FLAGS attr, DateTime dt, uint first, uint size)
        {
            byte[] buf = new byte[SectorSize];
            ReadSector(slot.Sector, buf, 0);
            SetEntry(buf, slot.Offset, raw, attr, dt, first, size);
            WriteSector(slot.Sector, buf, 0);
        }

        private void SetEntry(byte[] buf, int p, byte[] raw, FLAGS attr, DateTime dt, uint first, uint size)
        {
            // All 32 bytes are cleared first, so the reserved bytes end up zero.
            Array.Clear(buf, p, DirectorySize);
            raw.CopyTo(buf, p);
            if (buf[p] == 0xe5)
            {
                buf[p] = 0x05;
            }
            buf[p + 11] = (byte)attr;
            // The time word packs the hour in 5 bits, the minute in 6 bits and the seconds halved
            // in 5 bits. For example, 13:45:30 becomes (13<<11)|(45<<5)|15 = 28079, so odd seconds
            // are lost.
            BitConverter.GetBytes((ushort)((dt.Hour << 11) | (dt.Minute << 5) | (dt.Second / 2))).CopyTo(buf, p + 22);
            // The date word packs the years since 1980 in 7 bits, the month in 4 bits and the day
            // in 5 bits.
            BitConverter.GetBytes((ushort)(((dt.Year - 1980) << 9) | (dt.Month << 5) | dt.Day)).CopyTo(buf, p + 24);
            BitConverter.GetBytes((ushort)first).CopyTo(buf, p + 26);
            BitConverter.GetBytes(size).CopyTo(buf, p + 28);
        }

        private static DateTime ToDateTime(int date, int time)
        {
            try
            {
                // Fields that cannot form a date, such as month 0 from a zeroed entry, throw an
                // exception and fall back to a fixed default.
                return new DateTime(1980 + (date >> 9), (date >> 5) & 15, date & 31, time >> 11, (time >> 5) & 63, (time & 31) * 2);
            }
            catch (ArgumentOutOfRangeException)
            {
                return new DateTime(1980, 1, 1);
            }
        }

        // Windows のファイル名から MSX の 8.3 形式 (11 バイト, 大文字) を作る
        private static byte[] ToMSXName(string FileName)
        {
            // The name is space-padded and upper-cased, so "readme.txt" becomes "README  TXT".
            byte[] raw = Enumerable.Repeat((byte)' ', 11).ToArray();
            PutName(raw, 0, 8, Path.GetFileNameWithoutExtension(FileName).ToUpper());
            PutName(raw, 8, 3, Path.GetExtension(FileName).TrimStart('.').ToUpper());
            return raw;
        }

        private static void PutName(byte[] raw, int pos, int len, string s)
        {
            foreach (char c in s)
            {
                // Each character is encoded in Shift_JIS. When its bytes no longer fit the
                // remaining room, copying stops. This cuts long names, and it drops a two-byte
                // character that would straddle the field's end.
                byte[] b = SJIS.GetBytes(c.ToString());
                if (b.Length > len)
                {
                    break;
                }
                b.CopyTo(raw, pos);
                pos += b.Length;
                len -= b.Length;
            }
        }

        private static string MakeName(byte[] raw)
        {
            string name = SJIS.GetString(raw, 0, 8).TrimEnd(), ext = SJIS.GetString(raw, 8, 3).TrimEnd();
            // The dot is added only when the extension is not blank after trimming.
            return ext.Length > 0 ? name + "." + ext : name;
        }

        private int ClusterSector(uint Cluster)
        {
            // Cluster 2 is the first data cluster. With DataStartSector 14 and 2 sectors per
            // cluster, cluster 5 starts at sector 14 + 3 * 2 = 20.
            return DataStartSector + (int)(Cluster - 2) * SectorPerCluster;
        }

        private void WriteCluster(uint Cluster, byte[] buf, int ptr)
        {
            for (int i = 0; i < SectorPerCluster; i++)
            {
                WriteSector(ClusterSector(Cluster) + i, buf, ptr + i * SectorSize);
            }
        }

        private List<uint> Chain(uint Cluster)
        {
            List<uint> list = new List<uint>();
            // The walk stops at values below 2 (free or reserved) or at 0xff8 and above, which end
            // a chain.
            for (uint c = Cluster; c >= 2 && c < 0xff8; c = GetFAT(c))
            {
                list.Add(c);
            }
            return list;
        }

        // 空きクラスタを Count 個つないで返す (足りなければ null)
        private List<uint> AllocChain(int Count)
        {
            List<uint> list = new List<uint>();
            // Free clusters are chosen first-fit from cluster 2. Nothing is marked until enough
            // have been found, so a failed request leaves the FAT unchanged.
            for (uint c = 2; c <= FATEntry && list.Count < Count; c++)
            {
                if (GetFAT(c) == 0)
                {
                    list.Add(c);
                }
            }
            if (list.Count < Count)
            {
                return null;
            }
            for (int i = 0; i < Count; i++)
            {
                // Each cluster is linked to the next, and the last one gets 0xfff as its end mark.
                SetFAT(list[i], i + 1 < Count ? list[i + 1] : 0xfff);
            }
            return list;
        }

        private uint GetFAT(uint Cluster)
        {
            // Each entry takes 12 bits. Cluster 3 starts at byte 4, and because it is odd, its
            // value is the upper 12 bits of bytes 4 and 5. Cluster 2 starts at byte 3 and uses the
            // lower 12 bits.
            int p = (int)(Cluster * 3 / 2);
            int v = FAT[p] | (FAT[p + 1] << 8);
            return (uint)((Cluster & 1) != 0 ? v >> 4 : v & 0xfff);
        }

        private void SetFAT(uint Cluster, uint Value)
        {
            int p = (int)(Cluster * 3 / 2);
            if ((Cluster & 1) != 0)
            {
                // For an odd cluster, the low nibble of the first byte belongs to the previous
                // cluster and is kept.
                FAT[p] = (byte)((FAT[p] & 0x0fu) | (Value << 4));
                FAT[p + 1] = (byte)(Value >> 4);
            }
            else
            {
                // For an even cluster, the high nibble of the second byte belongs to the next
                // cluster and is kept.
                FAT[p] = (byte)Value;
                FAT[p + 1] = (byte)((FAT[p + 1] & 0xf0u) | (Value >> 8));
            }
        }
    }
}
