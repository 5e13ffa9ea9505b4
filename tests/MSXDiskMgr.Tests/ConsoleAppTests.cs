/*
 * Starts MSXDiskMgr.exe under mono as a separate process for each job, passing /C and the job's
 * switches, then checks its exit status, its console output and the images it leaves. Each
 * instance works in its own temp folder and copies the blank DOS1 or DOS2 templates into it from
 * the folder the tests run from. Listing then mounts an image with the program's own FAT classes
 * to read back what the process wrote. Per the cases below, a run with no job ends with status 1
 * and a failed or declined job with status 2.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MSXDiskMgr;
using Xunit;

namespace MSXDiskMgr.Tests
{
    // Runs the built exe in console mode (mono MSXDiskMgr.exe /C ...) in a temp folder, as a user would.
    public class ConsoleAppTests : IDisposable
    {
        private static readonly string BinDir = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "msxcon" + Guid.NewGuid().ToString("N"));

        public ConsoleAppTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string P(string name)
        {
            return Path.Combine(dir, name);
        }

        private string Template(string dos, string name)
        {
            File.Copy(Path.Combine(BinDir, dos + "Blank.dsk"), P(name));
            return P(name);
        }

        private (int Status, string Output) Run(string input, params string[] args)
        {
            // The arguments are joined with spaces and not quoted, so the file names used here
            // contain no spaces; only the exe path is quoted.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(BinDir, "MSXDiskMgr.exe") + "\" /C " + string.Join(" ", args))
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // MONO_IOMAP=all makes Mono match file paths case-insensitively and accept
            // backslashes, as Windows does.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var p = Process.Start(psi))
            {
                // All input is written and the stream closed first, so a prompt gets its answer or
                // sees end of stream instead of waiting. Output is then read to the end before
                // WaitForExit, so a full pipe cannot stall the child process.
                p.StandardInput.Write(input);
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return (p.ExitCode, output);
            }
        }

        // Root entries and FOLDER's entries as NAME:SIZE, read by mounting the image.
        private static string[] Listing(VFATOperation vfat)
        {
            // Disposes the VFATOperation it is given, so callers pass a newly built one. FOLDER
            // must exist in the root, or First throws.
            using (vfat)
            {
                var names = vfat.RootDir.Where(d => d.UsingFlag).Select(d => d.Name + ":" + d.Size).ToList();
                // Moves CurDir to FOLDER by its first cluster, so the next query lists that
                // folder's entries.
                vfat.GetSelectedDirectory(vfat.RootDir.First(d => d.UsingFlag && d.Name == "FOLDER").FirstClusterNo);
                names.AddRange(vfat.CurDir.Where(d => d.UsingFlag).Select(d => "FOLDER/" + d.Name + ":" + d.Size));
                return names.ToArray();
            }
        }

        [Fact]
        public void NoJobPrintsUsage()
        {
            // With nothing after /C, the exe prints its usage and returns 1.
            var r = Run("");
            Assert.Equal(1, r.Status);
            Assert.Contains("/DV Real FD to VFD", r.Output);
            Assert.Contains("/VD VFD to Real FD", r.Output);
        }

        [Fact]
        public void ExWritesFileAndFolderIntoDskAndSav()
        {
            File.WriteAllText(P("A.BAS"), "10 PRINT \"HELLO\"\r\n");
            Directory.CreateDirectory(P("FOLDER"));
            File.WriteAllText(P("FOLDER/B.TXT"), "B");
            Template("DOS2", "DISK.DSK");
            // The SAV is converted from the same blank DSK, so both formats start with the same
            // contents.
            Assert.True(new MSXPLAYer3().ConvDSK2SAV(P("DISK.DSK"), P("DISK.SAV")));

            foreach (string image in new[] { "DISK.DSK", "DISK.SAV" })
            {
                // With /O, a rerun replaces entries without prompting; a folder name writes the
                // folder with its contents.
                Assert.Equal(0, Run("", "/EX", "A.BAS", image, "/O").Status);
                Assert.Equal(0, Run("", "/EX", "FOLDER", image, "/O").Status);
            }
            foreach (var names in new[] { Listing(new DSKFATOperation(P("DISK.DSK"))), Listing(new SAVFATOperation(P("DISK.SAV"))) })
            {
                // A.BAS is 18 bytes: the 16 characters of the BASIC line plus CR LF, stored
                // unchanged.
                Assert.Contains("A.BAS:18", names);
                Assert.Contains("FOLDER/B.TXT:1", names);
            }
        }

        [Fact]
        public void ExistingNameAnsweredNoLeavesImage()
        {
            File.WriteAllText(P("A.BAS"), "old");
            Template("DOS1", "DISK.DSK");
            // The name is new on the disk, so this first write is not prompted.
            Assert.Equal(0, Run("", "/EX", "A.BAS", "DISK.DSK").Status);
            byte[] before = File.ReadAllBytes(P("DISK.DSK"));
            File.WriteAllText(P("A.BAS"), "new and longer");

            // Without /O an existing name prompts. Answering n ends the run with status 2, and not
            // one byte of the image may change, although the new file differs in size.
            var r = Run("n\n", "/EX", "A.BAS", "DISK.DSK");
            Assert.Equal(2, r.Status);
            Assert.Contains("Overwrite ?", r.Output);
            Assert.Equal(before, File.ReadAllBytes(P("DISK.DSK")));
        }

        [Fact]
        public void ExErrorsEndWithStatus2()
        {
            Template("DOS1", "DISK.DSK");
            File.WriteAllText(P("A.BAS"), "A");
            Assert.Equal(0, Run("", "/EX", "A.BAS", "DISK.DSK").Status);
            // too large for the disk even without the A.BAS already there, yet smaller than the disk: /O must keep that A.BAS
            File.WriteAllBytes(P("A.BAS"), new byte[735000]);
            // 737280 is 1440 sectors of 512 bytes, the size of a 720 KB disk, but this file is all
            // zeros and not a readable image.
            File.WriteAllBytes(P("DISK.IMG"), new byte[737280]);
            // Every case below must leave these bytes unchanged, whichever step fails.
            byte[] before = File.ReadAllBytes(P("DISK.DSK"));

            foreach (var c in new[] {
                new[] { "NONE.BAS", "DISK.DSK", "NONE.BAS not found." },
                new[] { "A.BAS", "NONE.DSK", "NONE.DSK not found." },
                new[] { "A.BAS", "DISK.IMG", "DISK.IMG is Invalid Virtual Disk format ." },
                new[] { "A.BAS", "DISK.DSK", "Out of Virtual FD(DISK.DSK) space to save A.BAS" } })
            {
                // Every case passes /O, so no case fails at the overwrite prompt; the failures
                // come from the missing file, the missing image, the unreadable image and the lack
                // of space.
                var r = Run("", "/EX", c[0], c[1], "/O");
                Assert.Equal(2, r.Status);
                Assert.Contains(c[2], r.Output);
            }
            Assert.Equal(before, File.ReadAllBytes(P("DISK.DSK")));
        }

        [Fact]
        public void FloppyJobs()
        {
            Template("DOS2", "DISK.DSK");
            // /DV reads from a drive, and a drive name that cannot be found ends with status 2.
            var r = Run("", "/DV", "NODRIVE", "DISK.DSK", "/O");
            Assert.Equal(2, r.Status);
            Assert.Contains("Drive NODRIVE not found.", r.Output);

            // a raw 720 KB file stands in for the floppy drive
            File.WriteAllBytes(P("FD.IMG"), new byte[737280]);
            // /VD writes the image to the named target. The target here is a plain file, so equal
            // bytes show a full copy and also that the template is exactly 737280 bytes.
            Assert.Equal(0, Run("", "/VD", "FD.IMG", "DISK.DSK").Status);
            Assert.Equal(File.ReadAllBytes(P("DISK.DSK")), File.ReadAllBytes(P("FD.IMG")));
        }
    }
}
