using System;
using System.IO;

namespace RPCViewerInstaller
{
    /// <summary>
    /// Appends each message as one dated line to RPCViewerInstaller.log in the temp folder. A failed write
    /// is swallowed, as its callers log from catch blocks and must never stop the install.
    /// </summary>
    public static class MSIInstallerLog
    {
        public static void WriteLogFile(string message)
        {
            try
            {
                File.AppendAllText(Path.GetTempPath() + "RPCViewerInstaller.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }
}
