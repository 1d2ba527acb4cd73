/*
 * Starts the game window unless an argument whose key before '=' is /u, in any letter case, is
 * present. For /u=<GUID> it launches msiexec /x with the GUID in braced form. Any /u argument,
 * with a valid GUID or not, keeps the window from opening.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using HoneyCheckers.GUI;

namespace HoneyCheckers
{
    static class Program
    {   
        [STAThread] 
        static void Main()
        {
            // The first element is the program path, which is checked like any other argument.
            string[] args = Environment.GetCommandLineArgs();
            bool flag = true;
            foreach (string str in args)
            {
                if (str.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].ToLower() == "/u")
                {
                    string[] parts = str.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    Guid productCode;
                    if (parts.Length > 1 && Guid.TryParse(parts[1], out productCode))
                    {
                        // Format B wraps the 32 hex digits and hyphens in braces.
                        string strGuid = productCode.ToString("B");

                        string systemFolder = Environment.GetFolderPath(Environment.SpecialFolder.System);
                        ProcessStartInfo info = new ProcessStartInfo(systemFolder + @"\msiexec.exe", "/x " + strGuid);
                        Process.Start(info);
                    }

                    Application.Exit();

                    // Clearing flag is what skips Application.Run below.
                    flag = false;
                }
            }

            if (flag)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new GameForm());
            }
        }
    }
}
