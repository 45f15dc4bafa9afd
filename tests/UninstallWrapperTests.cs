/*
 * Runs the built UninstallMSIWrapper.exe, and its Program.UninstallRPCMSI directly, against a stub
 * msiexec placed first on PATH. The stub's output is captured through redirected standard output
 * and shows the arguments msiexec received. The tests then check which folder under
 * CommonApplicationData the wrapper emptied or left alone.
 */
using System;
using System.Diagnostics;
using System.IO;
using UninstallMSIWrapper;
using Xunit;

public class UninstallWrapperTests
{
    /// <summary>
    /// Four levels up from the test output folder is where the stubs folder with the msiexec stub
    /// sits.
    /// </summary>
    static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
    static readonly string CommonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

    // Starts the built wrapper as a user would, with stubs/msiexec.exe on its PATH; returns its output.
    static string RunWrapper(string productname)
    {
        var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UninstallMSIWrapper.exe"), "\"" + productname + "\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        };
        // Putting Stubs first makes the stub win over any other msiexec on PATH, and it changes
        // only the child's environment.
        start.EnvironmentVariables["PATH"] = Stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (var process = Process.Start(start))
        {
            // Reading all output before WaitForExit stops a full output pipe from blocking the
            // child while the test waits on it.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void Wrapper_RemovesTheProductAndEmptiesItsFolder()
    {
        string folder = Path.Combine(CommonData, "UninstallMSIWrapperTest");
        Directory.CreateDirectory(Path.Combine(folder, "sub"));
        File.WriteAllText(Path.Combine(folder, "settings.dat"), "x");
        File.WriteAllText(Path.Combine(folder, "sub", "settings.dat"), "x");
        try
        {
            string output = RunWrapper("UninstallMSIWrapperTest");

            // For this product name, the wrapper is expected to run msiexec with /x, this product
            // code and /quiet.
            Assert.Contains("msiexec: /x {4D81B41D-33BA-4450-B698-11424AB69FCF} /quiet", output);
            // The folder itself must survive; only its files and subfolder go.
            Assert.True(Directory.Exists(folder));
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }
        finally
        {
            // A recursive delete cleans up whether or not the wrapper emptied the folder.
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Wrapper_WithBlankProductname_DeletesNothing()
    {
        // A blank name must not reach the path: " " would name the folder "<CommonApplicationData>/ /".
        string folder = Path.Combine(CommonData, " ");
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, "settings.dat");
        File.WriteAllText(file, "x");
        try
        {
            RunWrapper(" ");

            Assert.True(File.Exists(file));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void UninstallRPCMSI_StripsQuotesAndFailsWithoutMsiexec()
    {
        string path = Environment.GetEnvironmentVariable("PATH");
        try
        {
            // A quote left in the ID would leave an unfinished quote in msiexec's arguments.
            Environment.SetEnvironmentVariable("PATH", Stubs + Path.PathSeparator + path);
            Assert.True(Program.UninstallRPCMSI("{4D81B41D-33BA-4450-B698-11424AB69FCF\"}"));

            // With PATH holding only the temp folder, the call must return false instead of
            // throwing.
            Environment.SetEnvironmentVariable("PATH", Path.GetTempPath());
            Assert.False(Program.UninstallRPCMSI("{4D81B41D-33BA-4450-B698-11424AB69FCF}"));
        }
        finally
        {
            // PATH was changed for the whole test process, so it is restored even when an
            // assertion fails.
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }
}
