/*
 * Tests Installer1.Install the way a setup package's custom action runs it: custom action data
 * goes into an InstallContext, then Install runs with a state Hashtable. Each test reads back the
 * state and the JSON in RemotePCViewer.dat in the temp folder, a file every test overwrites.
 */
using System.Collections;
using System.Configuration.Install;
using System.IO;
using RPCViewerInstaller;
using Xunit;

public class InstallerTests
{
    static readonly string DatPath = Path.GetTempPath() + "RemotePCViewer.dat";

    // Does what the setup package's custom action does: custom action data in Context, then Install.
    static void Install(InstallContext context, Hashtable state)
    {
        new Installer1 { Context = context }.Install(state);
    }

    static InstallContext Context(params string[] keyValues)
    {
        var context = new InstallContext();
        // Takes arguments as key, value pairs, so the count must be even: Context("A", "x", "B",
        // "y") sets A=x and B=y.
        for (int i = 0; i < keyValues.Length; i += 2)
            context.Parameters[keyValues[i]] = keyValues[i + 1];
        return context;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Install_SavesBothValuesAndWritesThemAsJson(bool stateHoldsKeys)
    {
        var state = new Hashtable();
        // The true case shows that Install replaces values already in the state rather than
        // keeping them.
        if (stateHoldsKeys)
        {
            state["PRODUCTNAME"] = "Old";
            state["UNINSTALL"] = "No";
        }

        Install(Context("PRODUCTNAME", "Acme", "UNINSTALL", "Yes"), state);

        Assert.Equal("Acme", state["PRODUCTNAME"]);
        Assert.Equal("Yes", state["UNINSTALL"]);
        Assert.Equal("{\"Productname\":\"Acme\",\"Uninstall\":\"Yes\"}", File.ReadAllText(DatPath));
    }

    [Fact]
    public void Install_WithoutUninstall_WritesNull()
    {
        Install(Context("PRODUCTNAME", "Beta"), new Hashtable());

        Assert.Equal("{\"Productname\":\"Beta\",\"Uninstall\":null}", File.ReadAllText(DatPath));
    }

    [Fact]
    public void Install_WithoutContext_LogsTheErrorAndWritesNulls()
    {
        string logPath = Path.GetTempPath() + "RPCViewerInstaller.log";
        // The log is appended to, so deleting it first lets Contains see only this run's entry.
        File.Delete(logPath);

        // A null Context makes reading the parameters throw, and the expected result is a logged
        // error and a file with both values null, not an exception out of Install.
        Install(null, new Hashtable());

        Assert.Contains("E @ CustomParameters [System.NullReferenceException", File.ReadAllText(logPath));
        Assert.Equal("{\"Productname\":null,\"Uninstall\":null}", File.ReadAllText(DatPath));
    }
}
