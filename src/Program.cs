/*
 * Chooses the user interface from the command line. With no arguments, or with a first argument
 * other than /C, it opens the main window; otherwise the whole argument array goes to ConsoleApp.
 */
using System;
using System.Windows.Forms;

namespace MSXDiskMgr
{
    internal static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                RunWindowsApp();
                return;
            }
            // ToUpper makes the switch case-insensitive, so /c and /C both select console mode,
            // while any other first argument, such as /X, still opens the window.
            if (args[0].ToUpper() != "/C")
            {
                RunWindowsApp();
                return;
            }

            RunConsoleApp(args);
        }

        private static void RunWindowsApp()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        private static void RunConsoleApp(string[] args)
        {
            ConsoleApp cons = new ConsoleApp();
            cons.Run(args);
            // Dispose is reached only when Run returns normally; an exception from Run skips it.
            cons.Dispose();
        }
    }
}
