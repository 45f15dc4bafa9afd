using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Windows;

namespace RPCViewerInstaller
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static string ProductID = string.Empty;
        public static bool bSilent = false;
        public static bool bUninstall = false;
        public static bool bOverride = false;

        public static String Productname = string.Empty;
        public static string Uninstall = string.Empty;

        void Application_Startup(object sender, StartupEventArgs e)
        {
            // Errors are swallowed; the main window still opens through StartupUri.
            try
            {
                GetRunningProcess();
            }
            catch (Exception)
            {
            }
            
        }

        public void GetRunningProcess()
        {
            Process[] runningMsiExecProcesses = Process.GetProcessesByName("msiexec");
            // Flags are only ever set to true, so any one matching msiexec process decides them.
            foreach (Process p in runningMsiExecProcesses)
            {
                ManagementObjectSearcher searcher = new
                ManagementObjectSearcher("select CommandLine from Win32_Process where ProcessId='" + p.Id + "'");
                foreach (ManagementObject item in searcher.Get())
                {
                    // A null CommandLine throws here and ends the whole scan.
                    string cmdline = item["CommandLine"].ToString();
                    var lines = cmdline.Split(' ');
                    MSIInstallerLog.WriteLogFile($"Cmd info [{item["CommandLine"]}]");
                    // Contains compares whole space-separated tokens exactly and case-sensitively,
                    // so a switch counts only when it stands alone. Because of the else, a silent
                    // command line never sets bOverride.
                    if (lines.Contains("/qn") || lines.Contains("/quiet"))
                    {
                        bSilent = true;
                    }
                    else if (lines.Contains("REINSTALMODE") || lines.Contains("REINSTALL"))
                    {
                        bOverride = true;
                    }

                }
            }

        }

                    
    }
}
