/*
 * Checks MSXPLAYer3's DSK-to-SAV and SAV-to-DSK conversions on a disk filled to its last byte.
 * Also checks the disk changer's insert of a stocked SAV file into a slot of the emulator's
 * virtual disk folder. The round trip writes files with DSKFATOperation, converts to SAV and back,
 * and expects the original DSK byte for byte, even over an existing destination. The SAV-to-DSK
 * step runs in a separate AppDomain built by DomainWithTemplate and reports back through AppDomain
 * data. The changer test removes only the registry key, folders and files it created itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static MSXDiskMgr.Tests.Private;

namespace MSXDiskMgr.Tests
{
    // Tools > MSXPLAYer: MSXPLAYer3's conversions and the disk changer's insert, with any message box closed by a timer
    // so that a fault ends the test instead of blocking it.
    public class MSXPLAYerTests : IDisposable
    {
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "msxplayer" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Each instance gets its own timer for the life of the test; Dispose disposes it before
        /// deleting the folder.
        /// </summary>
        private readonly Timer closer = Closer();

        public MSXPLAYerTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            closer.Dispose();
            Directory.Delete(dir, true);
        }

        private string P(string name)
        {
            return Path.Combine(dir, name);
        }

        [Fact]
        public void DskToSavAndBackKeepsAFullDiskOverAnExistingDestination()
        {
            string dsk = P("GAME.DSK"), sav = P("GAME.SAV"), back = P("BACK.DSK");
            File.Copy(Path.Combine(Bin, "DOS2Blank.dsk"), dsk);
            Directory.CreateDirectory(P("SUB"));
            // 3000 bytes spans several 512-byte sectors, so the file inside the subfolder takes
            // more than one.
            File.WriteAllBytes(P(Path.Combine("SUB", "IN.BAS")), new byte[3000]);
            // A varying, non-zero pattern: i * 7 keeps only its low 8 bits, so for example i = 40
            // gives 280, stored as 24.
            File.WriteAllBytes(P("BIG.BIN"), Enumerable.Range(0, 30000).Select(i => (byte)(i * 7)).ToArray());
            using (var v = new DSKFATOperation(dsk))
            {
                // Both writes must succeed; && skips SUB if BIG.BIN fails, and the assert fails
                // either way.
                Assert.True(v.WriteFileToVDisk(P("BIG.BIN")) && v.WriteFileToVDisk(P("SUB")));
                // the rest of the disk, up to its last sector (1439)
                File.WriteAllBytes(P("FULL.BIN"), Enumerable.Repeat((byte)0x5a, (int)v.DiskFreeSpace).ToArray());
                // A file of exactly DiskFreeSpace bytes must be accepted and must leave zero bytes
                // free.
                Assert.True(v.WriteFileToVDisk(P("FULL.BIN")) && v.DiskFreeSpace == 0);
            }
            File.WriteAllText(back, "an older file the save dialog agreed to replace");

            var msxp = new MSXPLAYer3();
            Assert.True(msxp.ConvDSK2SAV(dsk, sav));
            using (var v = new SAVFATOperation(sav))
            {
                // The root entries must come through the conversion in the order they were
                // written.
                Assert.Equal(new[] { "BIG.BIN", "SUB", "FULL.BIN" }, v.RootDir.Where(d => d.UsingFlag).Select(d => d.Name));
            }

            // A separate AppDomain, unloaded after use, keeps the configuration DomainWithTemplate
            // sets up for it away from this domain.
            AppDomain domain = DomainWithTemplate("DOS2dskFileName", "DOS2Blank.dsk", P("conv.config"));
            // Only serializable data crosses the domain boundary: the two paths go in as a string
            // array, and the result comes back as a boxed bool under done.
            domain.SetData("args", new[] { sav, back });
            domain.DoCallBack(SavToDsk);
            Assert.True((bool)domain.GetData("done"));
            AppDomain.Unload(domain);
            // The round trip must return the original DSK byte for byte, replacing the older
            // content of BACK.DSK.
            Assert.Equal(File.ReadAllBytes(dsk), File.ReadAllBytes(back));
        }

        [Fact]
        public void DiskChangerInsertsTheStockedImageIntoTheChosenSlot()
        {
            // What the MSXPLAYer stand-in leaves (stubs/MSXPLAYer), made here if missing and removed afterwards.
            const string key = @"Software\ASCII\MSXマガジン永久保存版3(BASIC)";
            // ownKey and ownFolder record whether the ASCII key and the MSX Association folder
            // were absent, so that finally removes only what this test creates.
            string vdisk = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MSX Association", "MSXPLAYer");
            bool ownKey = Registry.CurrentUser.OpenSubKey(@"Software\ASCII") == null, ownFolder = !Directory.Exists(Path.GetDirectoryName(vdisk));
            string slot = Path.Combine(vdisk, "MMAG3BASIC(TR)_C.SAV");
            // The slot file must not exist beforehand, because finally deletes it in every case.
            Assert.False(File.Exists(slot));
            // The stock list's folder is named by the program's product name.
            string stock = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                typeof(MSXPLAYerDiskChanger).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product);
            bool ownStock = !Directory.Exists(stock);
            var form = new MSXPLAYerDiskChanger();
            try
            {
                if (ownKey)
                {
                    // InstallDir points at the temp folder and is set only when the ASCII key was
                    // absent, so an existing install's key is left untouched.
                    Registry.CurrentUser.CreateSubKey(key).SetValue("InstallDir", dir);
                }
                Directory.CreateDirectory(vdisk);
                form.Show();
                // Written after Show, which must already have created the stock folder, because
                // WriteAllBytes does not create folders; F5 then lists the new file.
                File.WriteAllBytes(Path.Combine(stock, "TEST.sav"), new byte[] { 1, 0, 0, 0, 42 });
                Invoke(form, "MSXPLAYerDiskChanger_KeyDown", form, new KeyEventArgs(Keys.F5));
                ListView list = Field<ListView>(form, "lvStockList");
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "TEST.sav").Selected = true;

                // the slot first, then the mode: the mode enables Insert
                Field<RadioButton>(form, "rdoDiskC").Checked = true;
                // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
                // handler is invoked by hand.
                Field<ComboBox>(form, "cboPlayerMode").SelectedIndex = (int)EnumPlayerMode.MSXTR_M3BASIC;
                Invoke(form, "cboPlayerMode_SelectionChangeCommitted", form, EventArgs.Empty);
                // Slot C reads as not in use before the insert.
                Assert.Equal("-- Not Using --", Field<Label>(form, "lblUsingDiskC").Text);
                Assert.True(Field<Button>(form, "btnInsertSAV").Enabled);
                Invoke(form, "btnInsertSAV_Click", form, EventArgs.Empty);

                // The slot receives the stock file's bytes unchanged, and afterwards only C is
                // marked as in use.
                Assert.Equal(new byte[] { 1, 0, 0, 0, 42 }, File.ReadAllBytes(slot));
                Assert.Equal(new[] { "-- Not Using --", "-- Not Using --", "-- Using --", "-- Not Using --" },
                    "ABCD".Select(c => Field<Label>(form, "lblUsingDisk" + c).Text));
            }
            finally
            {
                // Runs even after a failed assert. File.Delete does nothing for a missing file,
                // and the folders and key go only when the own flags show this test made them.
                form.Dispose();
                File.Delete(slot);
                File.Delete(Path.Combine(stock, "TEST.sav"));
                if (ownStock) Directory.Delete(stock);
                if (ownFolder) Directory.Delete(Path.GetDirectoryName(vdisk), true);
                if (ownKey) Registry.CurrentUser.DeleteSubKeyTree(@"Software\ASCII");
            }
        }

        private static void SavToDsk()
        {
            string[] args = (string[])AppDomain.CurrentDomain.GetData("args");
            // Made in this domain too, so it covers any message box raised during the conversion
            // here.
            using (Closer())
            {
                // ConvSAV2DSK's bool result is stored under done for the calling domain to read.
                AppDomain.CurrentDomain.SetData("done", new MSXPLAYer3().ConvSAV2DSK(args[0], args[1], LanvoraLib.DiskAccessLib.DiskUtils.FormatType.MSX_DOS2));
            }
        }
    }
}
