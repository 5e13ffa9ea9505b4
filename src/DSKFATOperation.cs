/*
 * Reads the geometry of a raw sector image from its boot sector and maps each sector number
 * straight to a file offset. The base constructor calls Initialize before it loads the FAT, so
 * every geometry field and the format type are set first. After that, ReadSector and WriteSector
 * serve all of the base class's disk access.
 */
using System;
using System.IO;
using System.Text;

namespace MSXDiskMgr
{
    internal class DSKFATOperation : VFATOperation
    {
        public DSKFATOperation(string Target) : base(Target) { }

        // ブートセクタの BPB からディスク形状を得る
        protected override void Initialize()
        {
            // A fixed 512 bytes are read because the sector size is not known until this buffer
            // has been parsed.
            byte[] boot = new byte[512];
            fs.Seek(0, SeekOrigin.Begin);
            fs.Read(boot, 0, boot.Length);

            SectorSize = BitConverter.ToUInt16(boot, 0x0b);
            SectorPerCluster = boot[0x0d];
            FATStartSector = BitConverter.ToUInt16(boot, 0x0e);
            NumOfFAT = boot[0x10];
            RootDirEntryCount = BitConverter.ToUInt16(boot, 0x11);
            // The per-FAT sector count is multiplied by the number of copies, so FATSectors, and
            // later FATSize, span all copies. The base class relies on this when it divides
            // FATSize by NumOfFAT to size its single in-memory copy.
            FATSectors = BitConverter.ToUInt16(boot, 0x16) * NumOfFAT;
            RootDirStartSector = FATStartSector + FATSectors;
            DirectorySize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(DIR_BYTE));
            // Rounds up to whole sectors: 112 entries of 32 bytes are 3584 bytes, and (3584 + 511)
            // / 512 gives 7 sectors.
            RootDirSectors = (DirectorySize * RootDirEntryCount + SectorSize - 1) / SectorSize;
            DataStartSector = RootDirStartSector + RootDirSectors;
            // The total-sector word minus everything before the data area leaves the sectors that
            // hold clusters.
            DataSectors = BitConverter.ToUInt16(boot, 0x13) - DataStartSector;
            ClusterSize = SectorPerCluster * SectorSize;
            FATSize = FATSectors * SectorSize;
            // The result is the highest cluster number, not a count, because data clusters are
            // numbered from 2. For example, 1426 data sectors of 512 bytes with 1024-byte clusters
            // give 713 clusters, so FATEntry is 714.
            FATEntry = DataSectors * SectorSize / ClusterSize + 1;
            FATType = EnumFATType.FAT12;

            // MSX-DOS2 のブートセクタは 0x20 に "VOL_ID" を持つ
            _DiskFormatType = Encoding.ASCII.GetString(boot, 0x20, 6) == "VOL_ID" ? FormatType.MSX_DOS2 : FormatType.MSX_DOS1;
        }

        protected override void ReadSector(int secNo, byte[] buf, int ptr)
        {
            // The long cast keeps the byte offset secNo * SectorSize from overflowing int; sector
            // 7 at 512 bytes starts at offset 3584.
            fs.Seek((long)secNo * SectorSize, SeekOrigin.Begin);
            fs.Read(buf, ptr, SectorSize);
        }

        protected override void WriteSector(int secNo, byte[] buf, int ptr)
        {
            fs.Seek((long)secNo * SectorSize, SeekOrigin.Begin);
            fs.Write(buf, ptr, SectorSize);
        }
    }
}
