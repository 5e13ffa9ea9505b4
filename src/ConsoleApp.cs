/*
 * Runs the program as a console command. The constructor attaches to the parent's console when the
 * parent process is cmd or PowerShell, found through a WMI query for the parent process id, or
 * allocates a new console if attaching fails; Dispose and the finalizer release it. Run checks the
 * arguments and prints usage when fewer than four are given. For the /EX mode it calls
 * PathToVDisk, which checks the source file or folder and the target image, picks a FAT handler by
 * the image extension, compares sizes and writes the data. /DV and /VD copy between a floppy drive
 * and a .DSK image through FDtoVDisk and VDiskToFD. Run always ends the process through
 * Environment.Exit with a status code.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;
using LanvoraLib;
using LanvoraLib.DiskAccessLib;
using System.IO;

namespace MSXDiskMgr
{
	internal class ConsoleApp : IDisposable
	{
		/// <summary>
		/// AttachConsole with ATTACH_PARENT_PROCESS binds this process to the parent's console, so
		/// output appears in the calling shell.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("kernel32.dll")]
		private static extern bool AttachConsole(int ProcessID);

		[System.Runtime.InteropServices.DllImport("kernel32.dll")]
		private static extern bool AllocConsole();

		[System.Runtime.InteropServices.DllImport("kernel32.dll" )]
		private static extern bool FreeConsole();

		/// <summary>
		/// Compared with the parent process name after uppercasing, so 'cmd' and 'powershell'
		/// match.
		/// </summary>
		private const string CON_APP1 = "CMD";
		private const string CON_APP2 = "POWERSHELL";

		/// <summary>
		/// Mode switches are compared with args[1] after uppercasing, and OPT_OVWRT with the
		/// optional fifth argument.
		/// </summary>
		private const string OPT_FD2VD = "/DV";
		private const string OPT_VD2FD = "/VD";
		private const string OPT_VFDEX = "/EX";
		private const string OPT_OVWRT = "/O";

		private const int ATTACH_PARENT_PROCESS = -1;

		/// <summary>
		/// Process exit codes passed to Environment.Exit.
		/// </summary>
		private const int END_NORMAL = 0;
		private const int END_NO_COMMANDLINE = 1;
		private const int END_ERROR_OCCURED = 2;

		/// <summary>
		/// Constructor
		/// </summary>
		public ConsoleApp()
		{
			// Only a cmd or PowerShell parent gets a console here; with any other parent no
			// console is attached or created. GetParentProcessId throws if the WMI query returns
			// no row.
			string pNameString = GetParentModuleName();
			pNameString = pNameString.ToUpper();
			if (pNameString.Equals(CON_APP1) || pNameString.Equals(CON_APP2))
			{
				bool isAttached = AttachConsole(ATTACH_PARENT_PROCESS);
				if (!isAttached)
				{
					// When attaching fails, a new console window is allocated; if that fails a
					// message box is shown and the process ends with END_ERROR_OCCURED.
					if (!AllocConsole())
					{
						MessageBox.Show("Failed to open console.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
						Environment.Exit(END_ERROR_OCCURED);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Releases the console when the object is collected, as Dispose does.
		/// </summary>
		~ConsoleApp()
		{
			FreeConsole();
		}

		/// <summary>
		/// args[0] is not checked here; args[1] is the mode, args[2] the source, args[3] the image
		/// and args[4] an optional /O. For example, '/C /EX C:\work\a.bas C:\disks\b.dsk /o' writes
		/// a.bas into b.dsk without prompting.
		/// </summary>
		public void Run(string[] args)
		{
			int status = END_NORMAL;

			if (args.Length < 4)
			{
				// Element 0 of the full command line is the executable path, which is shown in the
				// usage text.
				string file = System.Environment.GetCommandLineArgs()[0];

                Console.WriteLine("MSX Floppy Disk Manager Version " + Application.ProductVersion);
                Console.WriteLine("2020 (c)Evsazo soft");
                Console.WriteLine("  Usage: {0} [option1] [option2] [file1] [file2] (option3)", file);
                Console.WriteLine("  Copy Windows file to Virtual disk.");
                Console.WriteLine("  [option1]");
                Console.WriteLine("   /C  Run Console Mode(This mode)");
                Console.WriteLine("  [option2]");
                Console.WriteLine("   {0} Real FD to VFD", OPT_FD2VD);
                Console.WriteLine("   {0} VFD to Real FD", OPT_VD2FD);
                Console.WriteLine("   {0} Write to VFD", OPT_VFDEX);
                Console.WriteLine("   (option3) overwrite option /o .. overwrite file", OPT_VFDEX);
                Console.WriteLine("");
                Console.WriteLine("  [file1]");
                Console.WriteLine("   {0} Write file or folder on Windows .", OPT_VFDEX);
                Console.WriteLine("  [file2]");
                Console.WriteLine("   {0} Virtual FD File(ex. C:\\Documents\\msxdos.dsk)", OPT_VFDEX);
                status = END_NO_COMMANDLINE;
			}
			else
			{
				string Mode = args[1].ToUpper();
				string File1 = args[2].ToUpper();
				string File2 = args[3].ToUpper();
				string Opt = "";
				if (args.Length >= 5)
				{
					Opt = args[4];
				}
				// Only /O, in any letter case, turns overwrite on; any other fifth argument means
				// the user is prompted.
				bool Overwrite = Opt.ToUpper().Equals(OPT_OVWRT);

				if (Mode.Equals(OPT_FD2VD))
				{
					if (FDtoVDisk(File1, File2, Overwrite))
					{
						status = END_NORMAL;
					}
					else
					{
						status = END_ERROR_OCCURED;
					}
				}
				else if (Mode.Equals(OPT_VD2FD))
				{
					if (VDiskToFD(File2, File1))
					{
						status = END_NORMAL;
					}
					else
					{
						status = END_ERROR_OCCURED;
					}
				}
				else if (Mode.Equals(OPT_VFDEX))
				{
					if (PathToVDisk(File1, File2, Overwrite))
					{
						status = END_NORMAL;
					}
					else
					{
						status = END_ERROR_OCCURED;
					}
				}
				else
				{
					Console.WriteLine("Invalid option {0}", Mode);
					status = END_ERROR_OCCURED;
				}
			}

			// Exit ends the process here, so Run never returns to its caller.
			Environment.Exit(status);
		}

		/// <summary>
		/// Requires Drive to exist, be ready, and report FAT12 with a total size of exactly 737280
		/// bytes. It then writes the drive to a .DSK image with automatic media detection and asks
		/// before replacing an existing image unless Overwrite is set.
		/// </summary>
		private bool FDtoVDisk(string Drive, string VDiskFile, bool Overwrite)
		{
			var dskfile = new VirtualDisk();

			//------------------
			//	FD存在チェック
			//------------------
			if (!Directory.Exists(Drive))
			{
				Console.WriteLine("Drive {0} not found.", Drive);
				return false;
			}

			DriveInfo drives = new DriveInfo(Drive);
			if (!drives.IsReady)
			{
				Console.WriteLine("Drive {0} is not ready to use", Drive);
				return false;
			}
			if (drives.DriveFormat != "FAT12" || drives.TotalSize != StaticConstants.FDD_2DD_SIZE)
			{
				Console.WriteLine("Drive {0} is not FD .", Drive);
				return false;
			}

			//---------------------------
			//	VDISKファイル存在チェック
			//---------------------------
			string ext = Path.GetExtension(VDiskFile);
			if (ext.ToUpper().Equals(".DSK"))
			{
				if (File.Exists(VDiskFile) && !Overwrite)
				{
					if (ConsoleConfirmMsg(string.Format("{0} exists overwrite ?", VDiskFile)) == DialogResult.No)
					{
						Console.WriteLine("Aborted.");
						return false;
					}
				}

				// FD から VIRTUAL DISK ファイルへの変換
				if (!dskfile.WriteToDSKFile(Drive, VDiskFile, true, null, null, VirtualDisk.MediaType.DetectType))
				{
					Console.WriteLine("Write failed ...");
					return false;
				}
			}
			else
			{
				Console.WriteLine("{0} is Invalid Virtual Disk format .", VDiskFile);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Requires Drive to exist and VDiskFile to be an existing .DSK image, then writes the
		/// image to the drive without formatting it first.
		/// </summary>
		private bool VDiskToFD(string VDiskFile, string Drive)
		{
			var dskfile = new VirtualDisk();

			//------------------
			//	FD存在チェック
			//------------------
			// ドライブ (A:) か、生セクタを持つデバイス/イメージファイル
			if (!Directory.Exists(Drive) && !File.Exists(Drive))
			{
				Console.WriteLine("Drive {0} not found.", Drive);
				return false;
			}

			//---------------------------
			//	VDISKファイル存在チェック
			//---------------------------
			if (!Path.GetExtension(VDiskFile).ToUpper().Equals(".DSK"))
			{
				Console.WriteLine("{0} is Invalid Virtual Disk format .", VDiskFile);
				return false;
			}
			if (!File.Exists(VDiskFile))
			{
				Console.WriteLine("{0} not found.", VDiskFile);
				return false;
			}

			// VIRTUAL DISK ファイルから FD への書き込み
			if (!dskfile.VDiskToRDisk(VDiskFile, Drive, null, false))
			{
				Console.WriteLine("Write failed ...");
				return false;
			}
			Console.WriteLine("{0} written to {1}.", VDiskFile, Drive);
			return true;
		}

		/// <summary>
		/// Prints the reason and returns false when the source or image is missing, the extension
		/// is neither .DSK nor .SAV, the user declines to overwrite, the source is larger than
		/// vfat.DiskFreeSpace, or the write fails.
		/// </summary>
		private static bool PathToVDisk(string SrcPathFile, string DstVDSKPathFile, bool Overwrite = false)
		{
			// Windows file , Folderチェック
			if (!File.Exists(SrcPathFile) && !Directory.Exists(SrcPathFile))
			{
				Console.WriteLine("{0} not found.", SrcPathFile);
				return false;
			}

			if (!File.Exists(DstVDSKPathFile))
			{
				Console.WriteLine("{0} not found.", DstVDSKPathFile);
				return false;
			}

			// VFD の仮想ディスク使用容量, (x, a) ビット属性を得る
			VFATOperation vfat;
			string ext = Path.GetExtension(DstVDSKPathFile);
			ext = ext.ToUpper();
			if (ext.Equals(".DSK"))
			{
				vfat = new DSKFATOperation(DstVDSKPathFile);
			}
			else if (ext.Equals(".SAV"))
			{
				vfat = new SAVFATOperation(DstVDSKPathFile);
			}
			else
			{
				Console.WriteLine("{0} is Invalid Virtual Disk format .", DstVDSKPathFile);
				return false;
			}

			// Windows file , Folder容量計算
			long FileSize = 0;
			// Folders use their total size, and files their own size.
			if (File.GetAttributes(SrcPathFile).HasFlag(FileAttributes.Directory))
			{
				FileSize = WinFileSystemUtils.GetFolderSize(SrcPathFile);
			}
			else
			{
				FileSize = WinFileSystemUtils.GetFileSize(SrcPathFile);
			}

			// FileExists is given the full Windows source path.
			if (vfat.FileExists(SrcPathFile) && !Overwrite)
			{
				if(ConsoleConfirmMsg(string.Format("{0} is already exists in {1}.Overwrite ?", 
					SrcPathFile, DstVDSKPathFile)) == DialogResult.No)
				{
					vfat.Dispose();
					return false;
				}
			}

			// Virtual Disk 容量チェック
			if (FileSize > vfat.DiskFreeSpace)
			{
				Console.WriteLine("Out of Virtual FD({0}) space to save {1}", DstVDSKPathFile, SrcPathFile);
				vfat.Dispose();
				return false;
			}

			// Files ,Folderの読み込み、仮想ディスクへ書き込み
			if (!vfat.WriteFileToVDisk(SrcPathFile))
			{
				Console.WriteLine("Failed to save {0} to virtual fd {1} .", SrcPathFile, DstVDSKPathFile);
				vfat.Dispose();
				return false;
			}
			vfat.Dispose();

			Console.WriteLine("{0} saved to {1}.", SrcPathFile, DstVDSKPathFile);
			return true;
		}

		private static string GetParentModuleName()
		{
			Process p = Process.GetProcessById((int)GetParentProcessId());
			return p.ProcessName;
		}

		private static string GetParentArguments()
		{
			Process p = Process.GetProcessById((int)GetParentProcessId());
			return p.StartInfo.Arguments;
		}

		/// <summary>
		/// Queries WMI Win32_Process for the row of this process and returns its ParentProcessId.
		/// It throws ApplicationException when no row comes back.
		/// </summary>
		private static UInt32 GetParentProcessId()
		{
			int processId = Process.GetCurrentProcess().Id;
			string qry = string.Format(@"SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = {0}", processId);

			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\CIMV2", qry))
			{
				using (var mgntEnumerator = searcher.Get().GetEnumerator())
				{
					if (!mgntEnumerator.MoveNext())
					{
						throw new ApplicationException("Couldn't Get ParrentProcessId.");
					}

					return (UInt32)mgntEnumerator.Current["ParentProcessId"];
				}
			}
		}

		/// <summary>
		/// Writes the prompt without a newline and reads one line; only 'y' or 'Y' gives Yes, and
		/// anything else, including an empty line or the end of input, gives No.
		/// </summary>
		private static DialogResult ConsoleConfirmMsg(string Message)
		{
			DialogResult ret = DialogResult.No;

			Console.Write(Message);
			var res = Console.ReadLine();
			if(res != null && res.ToUpper().Equals("Y"))
			{
				ret = DialogResult.Yes;
			}

			return ret;
		}

		/// <summary>
		/// Releases the console attached or allocated by the constructor.
		/// </summary>
		public void Dispose()
		{
			FreeConsole();
		}
	}
}
