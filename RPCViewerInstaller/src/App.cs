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
                using (ManagementObjectSearcher searcher = new
                ManagementObjectSearcher("select CommandLine from Win32_Process where ProcessId='" + p.Id + "'"))
                using (ManagementObjectCollection results = searcher.Get())
                foreach (ManagementObject item in results)
                {
                    // A CommandLine that reads as null counts as empty, and the scan goes on.
                    string cmdline = item["CommandLine"]?.ToString() ?? string.Empty;
                    var lines = cmdline.Split(' ');
                    MSIInstallerLog.WriteLogFile($"Cmd info [{item["CommandLine"]}]");
                    // A switch counts only when it stands alone as a space-separated token, in any
                    // case; a reinstall property counts when it is assigned. Because of the else, a
                    // silent command line never sets bOverride.
                    if (lines.Contains("/qn", StringComparer.OrdinalIgnoreCase) || lines.Contains("/quiet", StringComparer.OrdinalIgnoreCase))
                    {
                        bSilent = true;
                    }
                    else if (lines.Any(l => l.StartsWith("REINSTALLMODE=") || l.StartsWith("REINSTALL=")))
                    {
                        bOverride = true;
                    }

                }
            }

        }

                    
    }
}
