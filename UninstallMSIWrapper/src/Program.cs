/*
 * Waits ten seconds and silently uninstalls one fixed MSI product through msiexec. Then, if a
 * first argument is given, it empties the folder of that name under the common application data
 * directory. The name reaches the cleanup only through a static field.
 */
using System;
using System.Linq;
using System.IO;

namespace UninstallMSIWrapper
{
    class Program
    {
        static string strProductname = string.Empty;
        static void Main(string[] args)
        {
            System.Threading.Thread.Sleep(10000);
            UninstallRPCMSI("{4D81B41D-33BA-4450-B698-11424AB69FCF}"); 
            if (args.Count() > 0)
            {
                strProductname = args[0];                
                DeleteConfigurationFolder();
            }
        }
        static void DeleteConfigurationFolder()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(strProductname))
                    return;

                var dir = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\" + strProductname+ "\\");
                // Files go first, then each subdirectory recursively. The folder itself stays. A
                // missing folder throws here and is absorbed below.
                dir.EnumerateFiles().ToList().ForEach(f => f.Delete());
                dir.EnumerateDirectories().ToList().ForEach(d => d.Delete(true));
            }catch(Exception) { }
        }
        public static bool UninstallRPCMSI(string ProductID)
        {                          
           
            try
            {                                                       
                var process = new System.Diagnostics.Process()
                {
                    StartInfo = { FileName = "msiexec.exe" }
                };
                // Quotes are stripped so the ID stays inside one quoted argument, and null becomes
                // empty. For example, {A} yields /x "{A}" /quiet.
                string arguments = (ProductID ?? string.Empty).Replace("\"", string.Empty);
                process.StartInfo.Arguments = "/x \"" + arguments + "\" /quiet";
                process.Start();
                process.WaitForInputIdle();
                process.WaitForExit();
                process.Close();
                
                // This is true whenever msiexec ran to exit, whatever its exit code. Main ignores
                // it.
                return true;
            }
            catch(Exception)
            {
                return false;
            }
           
        }
    }
}
