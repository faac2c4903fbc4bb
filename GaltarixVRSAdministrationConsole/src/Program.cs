using System;

namespace Galtarix.VRS.Administration.Console
{
    static class Program
    {
        /// <summary>
        /// Starts the console with the command line: the section to open, then the switches
        /// AppStartupOptions reads. The result is the process exit code.
        /// </summary>
        [STAThread]
        static int Main()
        {
            return VACInvoker.GetInstance().Run(new AppStartupOptions(Environment.GetCommandLineArgs()));
        }
    }
}
