/*
 * Custom install step. Install reads the command-line parameters into CustomParameters and copies
 * them into the stateSaver dictionary, which the installer framework keeps for later phases. It
 * then writes the same two values as JSON to RemotePCViewer.dat in the temp folder, and only then
 * runs the base install. Each helper logs its own errors instead of throwing, so a failed save or
 * write does not stop installation. Uninstall only delegates to the base class.
 */
using Newtonsoft.Json;
using RPCViewerInstaller;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Security.Principal;

namespace RPCViewerInstaller
{
    [RunInstaller(true)]
    public partial class Installer1 : Installer
    {
        public Installer1()
        {
            InitializeComponent();
        }

        public override void Install(IDictionary stateSaver)
        {
            CustomParameters customParameters = new CustomParameters(Context);
            SaveCustomParametersInStateSaverDictionary(stateSaver, customParameters);
            PrintMessage("The application is being installed.", customParameters);
            base.Install(stateSaver);
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
        }

        /// <summary>
        /// Keys that already exist are overwritten instead of added again, because Add on an
        /// existing key throws. A null value is stored as it is.
        /// </summary>
        private void SaveCustomParametersInStateSaverDictionary(IDictionary stateSaver, CustomParameters customParameters)
        {
            try
            {
                if (stateSaver.Contains(CustomParameters.Keys.Productname))
                {
                    stateSaver[CustomParameters.Keys.Productname] = customParameters.Productname;
                }
                else
                {
                    stateSaver.Add(CustomParameters.Keys.Productname, customParameters.Productname);
                }

                if (stateSaver.Contains(CustomParameters.Keys.Uninstall))
                {
                    stateSaver[CustomParameters.Keys.Uninstall] = customParameters.Uninstall;
                }
                else
                {
                    stateSaver.Add(CustomParameters.Keys.Uninstall, customParameters.Uninstall);
                }
            }
            catch (Exception ex)
            {
                MSIInstallerLog.WriteLogFile("E @ SaveCustomParametersInStateSaverDictionary [" + ex.ToString() + "]");
            }            
        }

        private void PrintMessage(string message, CustomParameters customParameters)
        {
            try
            {
                // GetTempPath returns a path ending in a separator, so plain concatenation puts
                // the file directly in the temp folder.
                string targetPath = Path.GetTempPath() + "RemotePCViewer.dat";

                // Its own try block means a failed delete is logged and the write below is still
                // attempted.
                try
                {
                    if (File.Exists(targetPath))
                    {
                        File.Delete(targetPath);
                    }
                }
                catch (Exception ex)
                {
                    MSIInstallerLog.WriteLogFile("E @ While deleting RemotePCViewer.dat [" + ex.ToString() + "]");
                }

                HostSetupDetails details = new HostSetupDetails
                {
                    Productname = customParameters.Productname,
                    Uninstall = customParameters.Uninstall
                };

                // With both values set to "X" and null, this gives
                // {"Productname":"X","Uninstall":null}, since Json.NET writes null properties by
                // default.
                string JsonString = JsonConvert.SerializeObject(details);
                File.WriteAllText(targetPath, JsonString);
            }
            catch (Exception ex)
            {
                MSIInstallerLog.WriteLogFile("E @ PrintMessage [" + ex.ToString() + "]");
            }
        }
    }

    /// <summary>
    /// Gives the JSON file's shape: one property for each CustomParameters value, with the same
    /// names.
    /// </summary>
    public class HostSetupDetails
    {
        public string Productname { get; set; }
        public string Uninstall { get; set; }
    }
}
