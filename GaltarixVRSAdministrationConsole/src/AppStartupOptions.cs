using System;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.Administration.Console.Properties;
using Galtarix.VRS.UI.Common.Utilities;
using GaltarixVRS.Common;

namespace Galtarix.VRS.Administration.Console
{
    /// <summary>
    /// How the console was started. From a command line (index 0 is the program, as
    /// Environment.GetCommandLineArgs gives it): an optional section to open, then the switches
    ///   -profilemanager | -vrsexceptions        the simple Profile Manager / VRS Exceptions dialog
    ///   -deactivate                             silent licence deactivation
    ///   -scanner &lt;name&gt;                        silent scanner configuration
    ///   -toggledemomode                         silent demo mode switch
    ///   -register [&lt;name&gt; &lt;code&gt;]              silent corporate registration (console without them)
    /// Any other switch is reported and ends the program.
    /// </summary>
    public class AppStartupOptions
    {
        public AppStartupOptions(string[] args)
        {
            int i = 1;
            if (args.Length > 1 && !args[1].StartsWith("-"))
            {
                Section = args[1];
                i = 2;
            }
            for (; i < args.Length; i++)
            {
                switch (args[i].ToLowerInvariant())
                {
                    case "-profilemanager": ProfileManager = true; break;
                    case "-vrsexceptions": VRSExceptions = true; break;
                    case "-deactivate": Deactivate = true; break;
                    case "-toggledemomode": ToggleDemoMode = true; break;
                    case "-scanner":
                        Scanner = true;
                        if (i + 1 < args.Length)
                            DefaultScanner = args[++i];
                        break;
                    case "-register":
                        Register = true;
                        if (i + 2 < args.Length)
                        {
                            RegName = args[++i];
                            RegCode = args[++i];
                        }
                        break;
                    default:
                        LogManager.GetInstance().Log(this, Resources.Error_InvalidArguments + " " + string.Join(" ", args), LogLevel.Error);
                        MsgBox.ShowError(Resources.Error_InvalidArguments, Resources.ApplicationName);
                        Environment.Exit(VACInvoker.ERROR_UNKNOWN);
                        break;
                }
            }
        }

        /// <summary>
        /// Started by the VRS engine's tray: the console opens over its owner in the engine's skin.
        /// </summary>
        public AppStartupOptions(CondorSettings condorSettings, TrapSettings trapSettings, IWin32Window owner, string skinName)
        {
            ParentWindow = owner;
            CurrentTheme = skinName;
        }

        /// <summary>The section to open first, e.g. "addscanner"; empty for the first section.</summary>
        public string Section { get; set; } = string.Empty;

        public IWin32Window ParentWindow { get; set; }

        public string CurrentTheme { get; set; }

        public bool ProfileManager { get; set; }

        public bool VRSExceptions { get; set; }

        public bool Deactivate { get; set; }

        public bool Scanner { get; set; }

        public string DefaultScanner { get; set; } = string.Empty;

        public bool ToggleDemoMode { get; set; }

        public bool Register { get; set; }

        public string RegName { get; set; } = string.Empty;

        public string RegCode { get; set; } = string.Empty;
    }
}
