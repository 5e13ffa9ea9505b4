/*
 * Opens a fresh main window for each test, together with a temp folder. It then drives the
 * explorer tab through its private methods and handlers: mounting DSK images, pasting files and
 * folders, opening folders, ejecting and remounting, copying out to the clipboard, and naming new
 * folders by label edit. The assembly attribute here turns off parallel runs for every test class
 * in this assembly. Field and Call wrap Private with the form as target, and ListedNames reads the
 * file list's item texts after each step. The DOS1-after-DOS2 case runs in its own AppDomain,
 * where a timer answers the file dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The WinForms tests share one display, the user settings and the registry: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MSXDiskMgr.Tests
{
    // The main window as the program starts it, driven through its own private handlers.
    public class MainFormTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "msxform" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Built with the instance and shown in the constructor, so each test starts from a freshly
        /// loaded window.
        /// </summary>
        private readonly MainForm form = new MainForm();

        public MainFormTests()
        {
            Directory.CreateDirectory(dir);
            form.Show();
        }

        public void Dispose()
        {
            // Close on a shown modeless form also disposes it.
            form.Close();
            Directory.Delete(dir, true);
        }

        private T Field<T>(string name)
        {
            return Private.Field<T>(form, name);
        }

        private void Call(string name, params object[] args)
        {
            Private.Invoke(form, name, args);
        }

        private string[] ListedNames()
        {
            return Field<ListView>("lvwVDFile").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void StartsWithItsTabsListColumnsAndIcons()
        {
            Assert.Equal(new[] { "FD -> VDisk", "VDisk -> FD", "VDisk Explorer" },
                Field<TabControl>("tabFunc").TabPages.Cast<TabPage>().Select(t => t.Text));
            // Four list columns, and four icons in the list's image list.
            Assert.Equal(4, Field<ListView>("lvwVDFile").Columns.Count);
            Assert.Equal(4, Field<ImageList>("imgVDList").Images.Count);
            // The drive combo is expected empty, since this host lists no removable drive.
            Assert.Empty(Field<ComboBox>("cboDriveF").Items);
        }

        [Fact]
        public void EveryDialogLoadsItsResources()
        {
            foreach (Type t in new[] { typeof(FDDFormat), typeof(AppSettingForm), typeof(ConvDiskImage),
                                       typeof(MSXPLAYerDiskChanger), typeof(AboutForm) })
            {
                // Each dialog is created but not shown. A title and a non-zero size on every
                // top-level control show that its resources loaded.
                using (Form f = (Form)Activator.CreateInstance(t))
                {
                    Assert.False(string.IsNullOrEmpty(f.Text), t.Name);
                    Assert.True(f.Controls.Cast<Control>().All(c => c.Width > 0 && c.Height > 0), t.Name);
                }
            }
        }

        [Fact]
        public void ExplorerMountsPastesCopiesAndOpensFolders()
        {
            string dsk = Path.Combine(dir, "DISK.DSK");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DOS2Blank.dsk"), dsk);
            File.WriteAllText(Path.Combine(dir, "HELLO.TXT"), "hello");
            Directory.CreateDirectory(Path.Combine(dir, "GAMES"));
            File.WriteAllText(Path.Combine(dir, "GAMES", "RUN.BAS"), "10 RUN");

            // Index 2 is the VDisk Explorer tab, per the tab order checked above; the explorer
            // calls below act on it.
            Field<TabControl>("tabFunc").SelectedIndex = 2;
            Call("MountVDisk", dsk);
            // The array is cast to object so that it reaches Call's params object[] as one
            // argument instead of being spread into two.
            Call("PasteToVDisk", (object)new[] { Path.Combine(dir, "HELLO.TXT"), Path.Combine(dir, "GAMES") });
            Call("VDFileListShow");
            Assert.Equal(new[] { "HELLO.TXT", "GAMES" }, ListedNames());
            // 727,040 is 10,240 bytes under the 737,280 of a 720 KB image; those 10,240 bytes hold
            // the image's system areas and the space the paste used.
            Assert.Contains("Disk Free:727,040 Byte", Field<Label>("lblStatus").Text);

            ListView list = Field<ListView>("lvwVDFile");
            list.Items[1].Selected = true;
            // No mouse arguments are passed; opening the selected GAMES item replaces the root
            // listing with that folder's contents.
            Call("lvwVDFile_MouseDoubleClick", list, null);
            Assert.Equal(new[] { "RUN.BAS" }, ListedNames());

            // 取り出し後にマウントし直しても内容が残る
            Call("BtnEject_Click", this, EventArgs.Empty);
            Assert.Empty(ListedNames());
            Call("MountVDisk", dsk);
            // After remounting, the folder tree's root node has GAMES as its first child, read
            // back from the image.
            Assert.Equal("GAMES", Field<TreeView>("tvwVDMSX").Nodes[0].Nodes[0].Text);

            // Copy で取り出したフォルダは、別のイメージの同名フォルダの Copy で置き換わる
            form.ActiveControl = list;
            list.Items[1].Selected = true;
            Call("copyToolStripMenuItem_Click", this, EventArgs.Empty);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DOS2Blank.dsk"), Path.Combine(dir, "OTHER.DSK"));
            // CreateDirectory returns the folder's DirectoryInfo, whose FullName is where F.TXT is
            // written; this GAMES holds only F.TXT.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "OTHER", "GAMES")).FullName, "F.TXT"), "f");
            Call("MountVDisk", Path.Combine(dir, "OTHER.DSK"));
            Call("PasteToVDisk", (object)new[] { Path.Combine(dir, "OTHER", "GAMES") });
            Call("VDFileListShow");
            // The other image was blank before the paste, so GAMES is its only entry, at index 0.
            list.Items[0].Selected = true;
            Call("copyToolStripMenuItem_Click", this, EventArgs.Empty);
            // Single asserts that exactly one path was put on the clipboard as a file drop.
            string copied = ((string[])Clipboard.GetData(DataFormats.FileDrop)).Single();
            // Only F.TXT: RUN.BAS from the first copy is gone.
            Assert.Equal(new[] { "F.TXT" }, Directory.GetFiles(copied).Select(Path.GetFileName));
            // Dispose removes only dir, so the copied folder is deleted here.
            Directory.Delete(copied, true);
        }

        [Fact]
        public void ExplorerWithNoDiskTakesPasteAndTabChanges()
        {
            string dsk = Path.Combine(dir, "DISK.DSK");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DOS2Blank.dsk"), dsk);
            Field<TabControl>("tabFunc").SelectedIndex = 2;
            // Paste with no disk mounted must return without error.
            Call("pasteToolStripMenuItem_Click", this, EventArgs.Empty);

            // マウントし直しを取り消すと、ディスクのない状態に戻る
            Call("MountVDisk", dsk);
            using (Private.Closer())
            {
                // Closer closes any window the handler opens, so an unanswered dialog cannot block
                // the test.
                Call("btnVDSKMount_Click", this, EventArgs.Empty);
            }
            // The Edit menu is refreshed on opening; with no disk, New Folder is disabled and the
            // list has no context menu.
            Call("mnuEdit_DropDownOpened", this, EventArgs.Empty);
            Assert.False(Field<ToolStripMenuItem>("mnuEditCreateNewFolder").Enabled);
            Assert.Null(Field<ListView>("lvwVDFile").ContextMenuStrip);
        }

        [Fact]
        public void CreatesFolderOnDos2Image()
        {
            string dsk = Path.Combine(dir, "DISK.DSK");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DOS2Blank.dsk"), dsk);
            Field<TabControl>("tabFunc").SelectedIndex = 2;
            Call("MountVDisk", dsk);
            ListView list = Field<ListView>("lvwVDFile");
            form.ActiveControl = list;

            Call("CreateVDSKNewFolder");
            // The label edit event for item 0 gives the new folder its name.
            Call("lvwVDFile_AfterLabelEdit", list, new LabelEditEventArgs(0, "MYDIR"));
            // Ejecting and remounting reads the list back from the image, so MYDIR must have been
            // written there.
            Call("BtnEject_Click", this, EventArgs.Empty);
            Call("MountVDisk", dsk);
            Assert.Equal(new[] { "MYDIR" }, ListedNames());

            // 大文字小文字だけが違う名前は、イメージに二つ目として書かれず、一覧にも残らない
            Call("CreateVDSKNewFolder");
            // Index 1 is the new item after MYDIR.
            Call("lvwVDFile_AfterLabelEdit", list, new LabelEditEventArgs(1, "mydir"));
            Assert.Equal(new[] { "MYDIR" }, ListedNames());
            Call("BtnEject_Click", this, EventArgs.Empty);
            Call("MountVDisk", dsk);
            Assert.Equal(new[] { "MYDIR" }, ListedNames());

            // 名前を変えずに確定 (Esc も) すると既定の名前で作られ、マウントし直さずに開ける
            Call("CreateVDSKNewFolder");
            // A null label is what WinForms passes when an edit is cancelled or left unchanged.
            Call("lvwVDFile_AfterLabelEdit", list, new LabelEditEventArgs(1, null));
            Assert.Equal(new[] { "MYDIR", "NEWDIR" }, ListedNames());
            list.Items[1].Selected = true;
            // Opening it right away, with no remount in between, must show an empty listing.
            Call("lvwVDFile_MouseDoubleClick", list, null);
            Assert.Empty(ListedNames());
        }

        [Fact]
        public void NewDos1ImageAfterADos2MountOffersNoNewFolder()
        {
            string dsk = Path.Combine(dir, "DISK.DSK"), dos1 = Path.Combine(dir, "DOS1.DSK");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DOS2Blank.dsk"), dsk);
            AppDomain domain = Private.DomainWithTemplate("DOS1dskFileName", "DOS1Blank.dsk", Path.Combine(dir, "new.config"));
            // The names are answered in order: first the DSK to mount, then the DOS1 file to
            // create.
            domain.SetData("args", new[] { dsk, dos1 });
            domain.DoCallBack(NewDos1AfterDos2);
            // Expected: the mount label shows the new DOS1 path, and New Folder was enabled for
            // the DOS2 mount but is disabled afterwards.
            Assert.Equal(new[] { dos1, "True", "False" }, (string[])domain.GetData("seen"));
            AppDomain.Unload(domain);
        }

        // Mount a DOS2 image, then File > New VDisk > MSX-DOS1: a timer types each file dialog's name and presses its button,
        // and closes any other modal window so that a fault ends the test instead of blocking it.
        private static void NewDos1AfterDos2()
        {
            var names = new Queue<string>((string[])AppDomain.CurrentDomain.GetData("args"));
            using (var main = new MainForm())
            using (var t = new Timer { Interval = 1000, Enabled = true })
            {
                // Every second the tick looks at the first modal window. If it has a plain
                // ComboBox and a name is still queued, the tick types the name and presses the
                // accept button; otherwise it closes the window.
                t.Tick += (s, e) =>
                {
                    Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Modal);
                    // The exact type check skips classes derived from ComboBox and takes only a
                    // plain one.
                    ComboBox name = f == null ? null : f.Controls.OfType<ComboBox>().LastOrDefault(c => c.GetType() == typeof(ComboBox));
                    if (name == null || names.Count == 0)
                    {
                        f?.Close();
                        return;
                    }
                    name.Text = names.Dequeue();
                    ((Button)f.AcceptButton).PerformClick();
                };
                main.Show();
                Private.Field<TabControl>(main, "tabFunc").SelectedIndex = 2;
                // Blocks in its file dialog until the tick fills in the first queued name.
                Private.Invoke(main, "btnVDSKMount_Click", main, EventArgs.Empty);
                ToolStripMenuItem item = Private.Field<ToolStripMenuItem>(main, "CtxCreateNewFolderToolMenuItem");
                // Read right after the DOS2 mount, before a new image replaces it.
                bool dos2 = item.Enabled;
                Private.Invoke(main, "NewVDiskCreate", 1);
                // Only strings are stored, so the results can cross back to the calling domain.
                AppDomain.CurrentDomain.SetData("seen", new[] { Private.Field<Label>(main, "lblVDiskMnt").Text, dos2.ToString(), item.Enabled.ToString() });
            }
        }
    }
}
