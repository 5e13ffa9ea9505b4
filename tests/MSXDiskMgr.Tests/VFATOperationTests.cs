/*
 * Checks the disk explorer's round trips on copies of the shipped blank images. Each test copies a
 * template into its own temp folder, or converts one to a .sav file. It writes host files or
 * folders into the image, then often reopens the image to check that the entries were stored.
 * Files are read back and compared byte for byte, and free space is checked against the blank
 * figure after writes and deletes. The constructor creates the folder and Dispose removes it with
 * everything in it, so no test sees another's files.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static MSXDiskMgr.VFATOperation;

namespace MSXDiskMgr.Tests
{
    // The explorer's jobs through DSKFATOperation and SAVFATOperation on images made from the shipped templates.
    public class VFATOperationTests : IDisposable
    {
        /// <summary>
        /// 713 KiB is the free space expected on every blank used here: the DOS1 and DOS2 templates
        /// and the .sav converted from the DOS2 one.
        /// </summary>
        private const uint BlankFree = 713 * 1024;
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each test instance gets a folder
        /// name of its own.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "msxfat" + Guid.NewGuid().ToString("N"));

        public VFATOperationTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Joins the test folder with any number of parts, e.g. P("TREE", "SUB") gives
        /// dir\TREE\SUB.
        /// </summary>
        private string P(params string[] names)
        {
            return Path.Combine(new[] { dir }.Concat(names).ToArray());
        }

        private string Image(string dos)
        {
            // File.Copy throws if the target exists, so each template is copied at most once per
            // test.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dos + "Blank.dsk"), P(dos + ".dsk"));
            return P(dos + ".dsk");
        }

        private string Source(string name, int size)
        {
            byte[] data = new byte[size];
            // Seeding with the size makes the content repeatable for a given length; size 0
            // (F0.BIN) gives an empty file.
            new Random(size).NextBytes(data);
            // Creates missing parent folders, so nested names such as TREE\SUB\DEEP.DAT can be
            // written.
            Directory.CreateDirectory(Path.GetDirectoryName(P(name)));
            File.WriteAllBytes(P(name), data);
            return P(name);
        }

        private static DirEntry Entry(VFATOperation v, string name)
        {
            // Single throws unless exactly one in-use entry has that name, so a duplicate entry
            // also fails the test.
            return v.CurDir.Single(d => d.UsingFlag && d.Name == name);
        }

        [Fact]
        public void Dos2FolderIsWrittenReadBackAndDeleted()
        {
            string dsk = Image("DOS2");
            for (int i = 0; i < 40; i++)    // more entries than one directory cluster holds
            {
                Source(Path.Combine("TREE", "F" + i + ".BIN"), 100 * i);
            }
            Source(Path.Combine("TREE", "SUB", "DEEP.DAT"), 5000);

            using (var v = new DSKFATOperation(dsk))
            {
                Assert.Equal(FormatType.MSX_DOS2, v.DiskFormatType);
                Assert.True(v.WriteFileToVDisk(P("TREE")));
            }
            using (var v = new DSKFATOperation(dsk))
            {
                DirEntry tree = Entry(v, "TREE");
                Assert.Contains(v.RootDir, d => d.UsingFlag && d.Name == "TREE" && (d.Attribute & FLAGS.Directory) != 0);
                v.GetSelectedDirectory(tree.FirstClusterNo);
                Assert.Equal(43, v.CurDir.Count(d => d.UsingFlag));     // ".", "..", 40 files, SUB
                Assert.True(v.ReadFileFromVDisk(tree, P("OUT"), FileMode.Create));
                Assert.Equal(File.ReadAllBytes(P("TREE", "SUB", "DEEP.DAT")), File.ReadAllBytes(P("OUT", "TREE", "SUB", "DEEP.DAT")));
                Assert.Equal(File.ReadAllBytes(P("TREE", "F39.BIN")), File.ReadAllBytes(P("OUT", "TREE", "F39.BIN")));

                // Cluster 0 brings the root back into CurDir, where the TREE entry is looked up
                // before it is deleted.
                v.GetSelectedDirectory(0);
                Assert.True(v.DeleteVDiskDirFile(Entry(v, "TREE")));
                // Deleting the folder must free every cluster of its files, of SUB and of its
                // directory clusters.
                Assert.Equal(BlankFree, v.DiskFreeSpace);
                Assert.DoesNotContain(v.RootDir, d => d.UsingFlag);
            }
        }

        [Fact]
        public void Dos1FileOfSameShortNameIsReplaced()
        {
            string dsk = Image("DOS1");
            string src = Source("longfilename.text", 3000);
            using (var v = new DSKFATOperation(dsk))
            {
                Assert.Equal(FormatType.MSX_DOS1, v.DiskFormatType);
                Assert.False(v.FileExists(src));
                Assert.True(v.WriteFileToVDisk(src));
                Assert.True(v.FileExists(src));
                // 3000 bytes round up to three 1024-byte units, i.e. 3072.
                Assert.Equal(BlankFree - 3 * 1024, v.DiskFreeSpace);

                File.WriteAllText(src, "new");
                // Rewriting the same source replaces the entry: one entry remains, under the 8.3
                // name LONGFILE.TEX, and the 3-byte content takes one unit.
                Assert.True(v.WriteFileToVDisk(src));
                Assert.Equal("LONGFILE.TEX", v.CurDir.Single(d => d.UsingFlag).Name);
                Assert.Equal(BlankFree - 1024, v.DiskFreeSpace);
                Assert.True(v.ReadFileFromVDisk(Entry(v, "LONGFILE.TEX"), dir, FileMode.Create));
                Assert.Equal("new", File.ReadAllText(P("LONGFILE.TEX")));
            }
        }

        // a blank .sav made from the template by the program's own converter
        private string Sav()
        {
            // The conversion reads DOS2.dsk, which Image leaves in the test folder beside
            // DISK.SAV.
            Assert.True(new MSXPLAYer3().ConvDSK2SAV(Image("DOS2"), P("DISK.SAV")));
            return P("DISK.SAV");
        }

        [Fact]
        public void SavImageTakesFilesAndFolders()
        {
            string sav = Sav();
            string src = Source("GAME.BIN", 20000);
            using (var v = new SAVFATOperation(sav))
            {
                Assert.Equal(BlankFree, v.DiskFreeSpace);
                Assert.True(v.WriteFileToVDisk(src));
                Assert.True(v.CreateNewEmptyFolder("SAVES"));
            }
            using (var v = new SAVFATOperation(sav))
            {
                Assert.Equal(new[] { "GAME.BIN", "SAVES" }, v.RootDir.Where(d => d.UsingFlag).Select(d => d.Name));
                // CreateDirectory returns the folder's DirectoryInfo, so its full path is the read
                // destination.
                Assert.True(v.ReadFileFromVDisk(Entry(v, "GAME.BIN"), Directory.CreateDirectory(P("OUT")).FullName, FileMode.Create));
                Assert.Equal(File.ReadAllBytes(src), File.ReadAllBytes(P("OUT", "GAME.BIN")));
                v.GetSelectedDirectory(Entry(v, "SAVES").FirstClusterNo);
                Assert.Equal(new[] { ".", ".." }, v.CurDir.Where(d => d.UsingFlag).Select(d => d.Name));
            }
        }

        [Fact]
        public void SavFreesTheSpaceOfDeletedFiles()
        {
            // 400 KB reaches the FAT's second sector; deleting empties it again, and the emptied sector must be stored.
            string sav = Sav();
            using (var v = new SAVFATOperation(sav))
            {
                Assert.True(v.WriteFileToVDisk(Source("BIG.BIN", 400 * 1024)));
                Assert.True(v.DeleteVDiskDirFile(Entry(v, "BIG.BIN")));
            }
            using (var v = new SAVFATOperation(sav))
            {
                Assert.Equal(BlankFree, v.DiskFreeSpace);
            }
        }

        [Fact]
        public void FileLargerThanFreeSpaceIsRefusedWithoutChange()
        {
            string dsk = Image("DOS2");
            using (var v = new DSKFATOperation(dsk))
            {
                // One byte more than the free space: the write is refused and leaves neither an
                // entry nor used space.
                Assert.False(v.WriteFileToVDisk(Source("BIG.BIN", (int)BlankFree + 1)));
                Assert.Equal(BlankFree, v.DiskFreeSpace);
                Assert.DoesNotContain(v.CurDir, d => d.UsingFlag);
            }
        }
    }
}
