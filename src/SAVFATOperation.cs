/*
 * Reads and writes a 720 KB FAT12 floppy kept as a sparse record file, where each record is a
 * 4-byte little-endian sector number followed by 512 bytes of that sector's data, in any order.
 * Initialize sets the fixed geometry for the base class, then ReadSectorTable scans the shared
 * stream fs and fills SectorTable, which maps each logical sector to its record index. ReadSector
 * and WriteSector translate through that table; sectors never written have no record.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace MSXDiskMgr
{
    internal class SAVFATOperation : VFATOperation
    {
        /// <summary>
        /// One record is SECTBL_LEN + SECTORSIZE = 516 bytes.
        /// </summary>
        const int SECTORSIZE = 512, SECTORS = 1440, SECTBL_LEN = sizeof(UInt32);
        /// <summary>
        /// Count of records in the file; a newly stored sector is appended at record index
        /// MaxBlockNo.
        /// </summary>
        private UInt32 MaxBlockNo;

        const UInt32 SEC_INI_VAL = 0xffffffff;
        readonly UInt32[] SectorTable = new UInt32[SECTORS];

        public SAVFATOperation(string Target) : base(Target) { }

        protected override void Initialize()
        {
            FATStartSector = 1;
            SectorSize = SECTORSIZE;
            NumOfFAT = 2;
            // Two FAT copies of three sectors each, so the root directory starts at sector 1 + 6 =
            // 7.
            FATSectors = 3 * NumOfFAT;
            RootDirStartSector = FATStartSector + FATSectors;
            RootDirEntryCount = 112;
            DirectorySize = Marshal.SizeOf(typeof(VFATOperation.DIR_BYTE));
            // Rounded up to whole sectors: with a 32-byte entry, 112 entries take 3584 bytes, i.e.
            // 7 sectors, so data would start at sector 14.
            RootDirSectors = (DirectorySize * RootDirEntryCount + SectorSize - 1) / SectorSize;
            DataStartSector = RootDirStartSector + RootDirSectors;
            DataSectors = (SECTORS - DataStartSector);
            SectorPerCluster = 2;
            ClusterSize = SectorPerCluster * SectorSize;
            FATSize = FATSectors * SectorSize;
            // With 1426 data sectors of 512 bytes and 1024-byte clusters this gives 713 clusters,
            // plus one.
            FATEntry = DataSectors * SectorSize / ClusterSize + 1;
            FATType = EnumFATType.FAT12;

            ReadSectorTable();

            _DiskFormatType = FormatType.MSX_DOS2;
        }
        private bool ReadSectorTable()
        {
            bool EoF = false;

            try {
                UInt32 SecCnt = 0;
                byte[] buf = new byte[SECTBL_LEN];
                int TagNo = 0;
                byte[] rbuf = new byte[SECTORSIZE];
                int Length = 0;

                // Resetting every slot lets a sector listed twice be detected.
                for(int i = 0 ; i < SECTORS ; i++) {
                    SectorTable[i] = SEC_INI_VAL;
                }
                while (true) {
                    Length = fs.Read(buf, 0, SECTBL_LEN);
                    // A clean end of file returns true; a trailing partial tag stops the scan and
                    // returns false.
                    if (Length < SECTBL_LEN) {
                        if (Length == 0) {
                            EoF = true;
                            break;
                        }
                        EoF = false;
                        break;
                    }
                    // Bytes are folded from buf[3] down to buf[0], so buf[0] is the low byte: 05
                    // 00 00 00 gives sector 5. A set top bit makes TagNo negative, which the range
                    // check rejects.
                    TagNo = 0;
                    for (int i = 0; i < SECTBL_LEN; i++) {
                        TagNo <<= 8;
                        TagNo |= buf[3 -  i];
                    }
                    if (TagNo < 0 || TagNo >= SECTORS) {
                        throw new VFATOperationException("Bad SAV floppy image.");
                    }
                    if (SectorTable[TagNo] != SEC_INI_VAL) {
                        throw new VFATOperationException("Not a valid file.");
                    }
                    Length = fs.Read(rbuf, 0, SECTORSIZE);
                    if (Length < SECTORSIZE) {
                        throw new VFATOperationException("Invalid file size.");
                    }
                    // Position in the file follows record order, not sector number.
                    SectorTable[TagNo] = SecCnt;
                    SecCnt++;
                }
                MaxBlockNo = SecCnt;
                return EoF;
            }
            catch(Exception e) {
                throw e;
            }
        }
        public override uint DiskSpace => 720U * 1024U;

        protected override void ReadSector(int secNo, byte[] buf, int ptr)
        {
            int abs = 0;

            if (secNo < 0 || secNo >= SECTORS) {
                return;
            }
            // A sector with no record leaves buf untouched.
            if (SectorTable[secNo] == SEC_INI_VAL) {
                return;
            }
            // Record 3 starts at 3 × 516 = 1548, and its data follows the tag at 1552.
            abs = (int)(SectorTable[secNo] * (SECTBL_LEN + SECTORSIZE));
            fs.Seek(abs + SECTBL_LEN, SeekOrigin.Begin);
            fs.Read(buf, ptr, SECTORSIZE);
        }
        protected override void WriteSector(int secNo, byte[] buf, int ptr)
        {
            int abs = 0;
            byte[] Tag = new byte[SECTBL_LEN];

            if (secNo < 0 || secNo >= SECTORS) {
                throw new VFATOperationException("WriteSector : Bad sector number");
            }
            // An empty sector with no record is not stored, keeping the file sparse.
            if (MSXPLAYer3.IsSectorEmpty(buf, ptr) && SectorTable[secNo] == SEC_INI_VAL) {
                return;
            }
            if (SectorTable[secNo] == SEC_INI_VAL) {

                // Appends a new record after the last known one, writing the tag in the byte order
                // ReadSectorTable decodes.
                fs.Seek(MaxBlockNo * (SECTBL_LEN + SECTORSIZE), SeekOrigin.Begin);
                SectorTable[secNo] = MaxBlockNo;

                Tag[0] = (byte)((secNo) & 0xff);
                Tag[1] = (byte)((secNo >> 8) & 0xff);
                Tag[2] = (byte)((secNo >> 16) & 0xff);
                Tag[3] = (byte)((secNo >> 24) & 0xff);
                MaxBlockNo++;
                fs.Write(Tag, 0 , SECTBL_LEN);
            }
            else {
                abs = (int)(SectorTable[secNo] * (SECTBL_LEN + SECTORSIZE));
                fs.Seek(abs + SECTBL_LEN, SeekOrigin.Begin);
            }
            // Data lands directly after the tag, for both new and existing records.
            fs.Write(buf, ptr, SECTORSIZE);
        }
    }
}
