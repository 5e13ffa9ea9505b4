/*
 * Drives the Options dialog, the Format dialog and the main window in this process, and checks
 * that the image paths, the removable-drive indexing value under HKLM and the Format dialog's
 * startup box follow one another. The fields set at construction hold the two image paths, the
 * HKLM value and the shallowest missing part of its key path. xUnit builds a new instance for each
 * test, so Dispose can use these to put the settings and the registry back after every test.
 * CloseModal lets a test get past a message box or dialog that would otherwise block the run.
 * Image writes zero-filled files of a chosen size into a temp folder kept for each instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using MSXDiskMgr.Properties;
using Xunit;
using static MSXDiskMgr.Tests.Private;

namespace MSXDiskMgr.Tests
{
    // Tools > Options and what reads its results: the user settings, the indexing value under HKLM (run as root,
    // which Mono counts as administrator), the main window's warning, the Format dialog's startup box; Help > About.
    // The user settings and the registry are put back as they were.
    public class AppSettingFormTests : IDisposable
    {
        private static readonly string Key = StaticConstants.REG_WIN_SEARCH_KEY;
        private static readonly string Value = StaticConstants.REG_WIN_RMVDRV_IDX;
        /// <summary>
        /// A Guid-named folder for each instance keeps the image files of different tests apart;
        /// Dispose deletes it with everything in it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "msxopt" + Guid.NewGuid().ToString("N"));
        private readonly string dos1 = Settings.Default.DOS1ImageFile;
        private readonly string dos2 = Settings.Default.DOS2ImageFile;
        /// <summary>
        /// Null when every part of Key already exists; otherwise the shortest prefix that is
        /// missing, which Dispose deletes as a whole tree so that no key created by the dialog
        /// stays behind.
        /// </summary>
        private readonly string missingKey = FirstMissingKey();
        /// <summary>
        /// Null both when the key is absent and when only the value is absent; in either case
        /// Dispose goes to a branch that removes what the dialog wrote.
        /// </summary>
        private readonly object oldValue = Registry.LocalMachine.OpenSubKey(Key)?.GetValue(Value);

        public AppSettingFormTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The handlers called below save the settings, so the captured paths are assigned and
            // saved again to undo that.
            Settings.Default.DOS1ImageFile = dos1;
            Settings.Default.DOS2ImageFile = dos2;
            Settings.Default.Save();
            // There are three cases. If the key path did not exist, its first missing part is
            // removed with everything under it. If the value existed, it is written back with its
            // old data, and CreateSubKey also makes the key again if it was removed. If the key
            // existed without the value, any value written is deleted, and false keeps a missing
            // value from throwing.
            if (missingKey != null)
            {
                Registry.LocalMachine.DeleteSubKeyTree(missingKey, false);
            }
            else if (oldValue != null)
            {
                Registry.LocalMachine.CreateSubKey(Key).SetValue(Value, oldValue);
            }
            else
            {
                Registry.LocalMachine.OpenSubKey(Key, true).DeleteValue(Value, false);
            }
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Walks Key one segment at a time, for example A, then A\B, then A\B\C, and returns the
        /// first prefix that OpenSubKey cannot open.
        /// </summary>
        private static string FirstMissingKey()
        {
            string path = null;
            foreach (string part in Key.Split('\\'))
            {
                path = path == null ? part : path + "\\" + part;
                if (Registry.LocalMachine.OpenSubKey(path) == null)
                {
                    return path;
                }
            }
            return null;
        }

        private static void Call(object form, string name)
        {
            // Passes the form itself as sender and EventArgs.Empty, the argument shape of a click
            // handler.
            Invoke(form, name, form, EventArgs.Empty);
        }

        // Runs open and closes the first modal window (message box or dialog) it shows; returns that window.
        private static Form CloseModal(Action open)
        {
            // Stays null if no modal window opens while open runs, so callers check the result
            // with ?. or an assertion.
            Form shown = null;
            using (var timer = new Timer { Interval = 100 })
            {
                // A WinForms Timer ticks only while a message loop runs on this thread; the modal
                // loop of the dialog or message box inside open provides that loop, so the tick
                // fires while open is still blocked.
                timer.Tick += (s, e) =>
                {
                    Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
                    // Only the first modal window found is closed; the timer is disposed once open
                    // returns.
                    if (shown == null && f != null)
                    {
                        shown = f;
                        f.Close();
                    }
                };
                timer.Start();
                open();
            }
            return shown;
        }

        private string Image(string name, int size)
        {
            // The file is all zero bytes, so images made here differ only in existence and length.
            File.WriteAllBytes(Path.Combine(dir, name), new byte[size]);
            return Path.Combine(dir, name);
        }

        private static AppSettingForm Options()
        {
            // Show, not ShowDialog, leaves the dialog modeless so the test can set its controls
            // and call its handlers directly; callers dispose it.
            var opt = new AppSettingForm();
            opt.Show();
            return opt;
        }

        private static bool MainWindowWarns()
        {
            // A fresh window each time, so its warning label reflects the registry as it stands
            // now.
            using (var main = new MainForm())
            {
                main.Show();
                return Field<Label>(main, "lblWarning").Visible;
            }
        }

        [Fact]
        public void ImagePathIsSavedShownAgainAndClearedByEmptyBox()
        {
            string dsk = Image("BOOT.DSK", StaticConstants.FDD_2DD_SIZE);
            // Set in memory only; the Reload below discards unsaved values, so the asserts after
            // it see only what btnOK_Click saved.
            Settings.Default.DOS2ImageFile = dsk;
            using (var opt = Options())
            {
                Field<TextBox>(opt, "txtDOS1DiskImage").Text = dsk;
                Field<TextBox>(opt, "txtDOS2DiskImage").Text = "";
                Call(opt, "btnOK_Click");
            }
            Settings.Default.Reload();
            Assert.Equal(dsk, Settings.Default.DOS1ImageFile);
            Assert.Equal("", Settings.Default.DOS2ImageFile);
            using (var opt = Options())
            {
                Assert.Equal(dsk, Field<TextBox>(opt, "txtDOS1DiskImage").Text);
            }
        }

        [Fact]
        public void MissingOrWrongSizeImageWarnsAndSavesNothing()
        {
            Settings.Default.DOS1ImageFile = "";
            Settings.Default.DOS2ImageFile = "";
            using (var opt = Options())
            {
                // Two rejected inputs: a path with no file behind it, and a file of the 1DD size
                // in the DOS2 box.
                foreach (string bad in new[] { Path.Combine(dir, "NONE.DSK"), Image("1DD.DSK", StaticConstants.FDD_1DD_SIZE) })
                {
                    Field<TextBox>(opt, "txtDOS2DiskImage").Text = bad;
                    // The rejection shows a window titled WARNING and leaves the dialog open.
                    Assert.Equal("WARNING", CloseModal(() => Call(opt, "btnOK_Click"))?.Text);
                    Assert.True(opt.Visible);
                }
            }
            // The empty value set above must survive both rejected OK clicks.
            Assert.Equal("", Settings.Default.DOS2ImageFile);
        }

        [Fact]
        public void IndexingBoxWritesValueThatMainWindowFollows()
        {
            using (var opt = Options())
            {
                // btnSetting_Click must reveal the registry group that holds the indexing check
                // box.
                Call(opt, "btnSetting_Click");
                Assert.True(Field<GroupBox>(opt, "grpRegSetting").Visible && Field<CheckBox>(opt, "chkEnviron").Visible);
                Field<CheckBox>(opt, "chkIndexRemovable").Checked = true;
                Call(opt, "btnOK_Click");
            }
            // Checked writes the DWORD 1, and unchecked removes the value, which reads back as
            // null; the main window's warning is hidden in the first case and shown in the second.
            Assert.Equal(1, Registry.LocalMachine.OpenSubKey(Key).GetValue(Value));
            Assert.False(MainWindowWarns());

            using (var opt = Options())
            {
                Assert.True(Field<CheckBox>(opt, "chkIndexRemovable").Checked);
                Field<CheckBox>(opt, "chkIndexRemovable").Checked = false;
                Call(opt, "btnOK_Click");
            }
            Assert.Null(Registry.LocalMachine.OpenSubKey(Key).GetValue(Value));
            Assert.True(MainWindowWarns());
        }

        [Fact]
        public void FormatOffersStartupDiskOnlyForVersionWithImage()
        {
            Settings.Default.DOS1ImageFile = "";
            Settings.Default.DOS2ImageFile = Image("BOOT.DSK", StaticConstants.FDD_2DD_SIZE);
            // A fresh FDDFormat reads Settings.Default as it stands, so only the DOS2 path is
            // non-empty here.
            using (var fmt = new FDDFormat())
            {
                CloseModal(fmt.Show);   // the no-drive warning, here where no removable drive is listed
                ComboBox ver = Field<ComboBox>(fmt, "cboMSXDOSVer");
                CheckBox startup = Field<CheckBox>(fmt, "chkStartUpDisk");
                Assert.False(startup.Enabled);
                // The startup box follows the selected version: enabled at index 1, where an image
                // path is set, and disabled again at index 0, where the path is empty.
                ver.SelectedIndex = 1;
                Assert.True(startup.Enabled);
                ver.SelectedIndex = 0;
                Assert.False(startup.Enabled);
            }
        }

        [Fact]
        public void HelpAboutShowsAboutDialog()
        {
            using (var main = new MainForm())
            {
                // The first modal window the handler opens must be an AboutForm.
                Assert.IsType<AboutForm>(CloseModal(() => Call(main, "mnuAboutThis_Click")));
            }
        }
    }
}
