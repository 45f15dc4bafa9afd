// Does the part of Windows Installer that this machine lacks: it hosts Installer1 as the setup
// package's custom action would, with each /KEY=value argument as custom action data.
using System;
using System.Collections;
using System.Configuration.Install;
using RPCViewerInstaller;

namespace InstallHost
{
    class Program
    {
        static void Main(string[] args)
        {
            var context = new InstallContext();
            foreach (string arg in args)
            {
                int equals = arg.IndexOf('=');
                if (arg.StartsWith("/") && equals > 1)
                {
                    context.Parameters[arg.Substring(1, equals - 1)] = arg.Substring(equals + 1);
                }
            }

            var installer = new Installer1 { Context = context };
            var state = new Hashtable();
            installer.Install(state);
            foreach (DictionaryEntry entry in state)
            {
                Console.WriteLine(entry.Key + " = " + entry.Value);
            }
            installer.Uninstall(state);
        }
    }
}
