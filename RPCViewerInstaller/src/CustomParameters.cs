/*
 * Reads the product name and uninstall values from the installer context's parameters when
 * constructed and exposes them as read-only properties. The Keys constants hold the same parameter
 * names, so other code can look the values up elsewhere by them.
 */
using System;
using System.Configuration.Install;

namespace RPCViewerInstaller
{
    public class CustomParameters
    {
        public class Keys
        {
            public const string Productname = "PRODUCTNAME";
            public const string Uninstall = "UNINSTALL";
        }

        #region properties
        private string _productname;

        public string Productname
        {  get
            {
                return _productname;
            }
        }

        private string _uninstall;

        public string Uninstall
        {
            get
            {
                return _uninstall;
            }
        }

        public static string CmdParam = string.Empty;

        #endregion

        /// <summary>
        /// A failure while reading is logged rather than thrown, which leaves both fields unset and
        /// lets installation continue.
        /// </summary>
        public CustomParameters(InstallContext installContext)
        {
            try
            {
                _productname = installContext.Parameters["PRODUCTNAME"];
                _uninstall = installContext.Parameters["UNINSTALL"];
            }
            catch (Exception ex)
            {
                MSIInstallerLog.WriteLogFile(" E @ CustomParameters [" + ex.ToString() + "]");
            }
        }

    }
}
