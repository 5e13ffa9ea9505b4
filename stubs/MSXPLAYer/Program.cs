/*
 * Stand-in for installing MSXPLAYer, the MSX emulator whose virtual disk folder MSXDiskMgr fills.
 * The emulator itself is not here; this only leaves what MSXDiskMgr looks for: the install
 * registry value HKCU\Software\ASCII\MSXマガジン永久保存版3(BASIC)\InstallDir and the virtual disk
 * folder %APPDATA%\MSX Association\MSXPLAYer\ (under Mono, ~/.config/MSX Association/MSXPLAYer/).
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace MSXPLAYerSetup
{
    internal static class Program
    {
        static void Main()
        {
            string installDir = AppDomain.CurrentDomain.BaseDirectory;
            string diskFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "MSX Association", "MSXPLAYer");

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\ASCII\MSXマガジン永久保存版3(BASIC)"))
            {
                key.SetValue("InstallDir", installDir);
            }
            Directory.CreateDirectory(diskFolder);
            Console.WriteLine("InstallDir = {0}", installDir);
            Console.WriteLine("Virtual disk folder = {0}", diskFolder);
        }
    }
}
