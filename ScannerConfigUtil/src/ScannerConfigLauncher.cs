using ScannerConfigUI;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ScannerConfigUtil
{
    class ScannerConfigLauncher
    {
        /// <summary>
        /// Win32 API function that brings a window with a specified handle to the front.
        /// </summary>
        /// <param name="WndHandle">Handle of window to bring forward</param>
        /// <returns>0 if function fails, non-zero otherwise</returns>
        [DllImport("user32.dll")]
        public static extern IntPtr SetForegroundWindow(IntPtr WndHandle);
        /// <summary>
        /// Runs the Scanner Configuration utility without any GUI with the options 
        /// specified in the command line.
        /// </summary>
        /// <param name="scannerName">
        /// Twain Activity Info names of all the scanners to be configured, separated 
        /// by vertical bars ('|'). If the AccuraX and QL config utilities don't recognize 
        /// the TAI name, the first available AccuraX or QL scanner config utility is 
        /// computed.
        /// </param>
        /// <param name="driverName">Max: 256 chars, driver name written to VRS config</param>
        /// <param name="icDefault">
        /// use INI config file (0), VRS Config Registry (1), or RSC Workflow file (2) (Default 1)
        /// </param>
        /// <param name="warnDriverNotInstalled">
        /// Display configuration error messages (0) or warn about driver not 
        /// installed (1). (Default 1)
        /// </param>
        /// <param name="bSilent">
        /// Display (0)/Do NOT Display (nonzero) all pop-up windows. The return
        /// value of this function will contain the error code as described below, 
        /// if nonzero will also be in VRS diagnostic file if DiagnosticLevel 
        /// is turned on in VRS.
        /// </param>
        /// <returns> 0 if success, nonzero if error. </returns>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_ConfigScanner(string scannerName,
                                       string driverName,
                                       int icDefault,
                                       int warnDriverNotInstalled,
                                       bool bSilent);


        /// <summary>
        /// Runs the Scanner Configuration utility without any GUI with the options 
        /// specified in the command line.
        /// </summary>
        /// <param name="scannerName">
        /// Twain Activity Info names of all the scanners to be configured, separated 
        /// by vertical bars ('|'). If the AccuraX and QL config utilities don't recognize 
        /// the TAI name, the first available AccuraX or QL scanner config utility is 
        /// computed.
        /// </param>
        /// <param name="driverName">Max: 256 chars, driver name written to VRS config</param>
        /// <param name="icDefault">
        /// use INI config file (0), VRS Config Registry (1), or RSC Workflow file (2) (Default 1)
        /// </param>
        /// <param name="warnDriverNotInstalled">
        /// Display configuration error messages (0) or warn about driver not 
        /// installed (1). (Default 1)
        /// </param>
        /// <param name="bSilent">
        /// Display (0)/Do NOT Display (nonzero) all pop-up windows. The return
        /// value of this function will contain the error code as described below, 
        /// if nonzero will also be in VRS diagnostic file if DiagnosticLevel 
        /// is turned on in VRS.
        /// </param>
        /// <returns> 0 if success, nonzero if error. </returns>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_ConfigScanner_ForAscent(string scannerName,
                                                                        string driverName,
                                                                        int icDefault,
                                                                        int warnDriverNotInstalled,
                                                                        bool bSilent);

        /// <summary>
        /// Endpoint for VRS and AA to see if scanner trigger is running
        /// </summary>
        /// <returns>
        /// 0 - scanner trigger is not running
        /// 1 - scanner trigger is running
        /// 2 - failed to determine if scanner trigger is running
        /// </returns>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_VRSRunning();

        /// <summary>
        /// Endpoint for VRS to enable/disable QC Later source
        /// </summary>
        /// <returns>0 - success, other - error</returns>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_CreateQCLaterSource();

        /// <summary>
        /// Starting point for Scanner Configuration utility. Runs a command
        /// line version if there are arguments supplied or the GUI version 
        /// if no arguments are provided.
        /// </summary>
        /// <param name="args">
        /// Arguments, usage:
        /// ScannerConfig [-i [-s sName DriverName]] [-?]
        /// No arguments: standalone GUI.
        /// "-i": same as above (included for compatability)
        /// "-s": run without GUI
        /// sName: Twain Activity Info name(s) of scanner(s) to configure without GUI.
        ///        If more than one TaI Name is desired, separate with a vertical bar ('|').
        ///        If the AccuraX and QL config utilities don't recognize the TAI name, 
        ///        the first available AccuraX or QL scanner config utility is computed.
        /// DriverName: max 256 chars, driver name written to VRS config
        /// -? for help
        /// </param>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // This runs first, so every string fetched through ScannerConfigUIStrings below is
                // in the configured language.
                SetVrsLanguage();
                
                string applicationName = System.IO.Path.GetFileName(Application.ExecutablePath);
                System.Diagnostics.Process process = ScannerConfigUI.Utility.FindApplicationRunning(applicationName);
                ScannerConfigUIStrings strings = ScannerConfigUIStrings.GetInstance();
                if (process != null)
                {
                    // A second launch with no arguments just leaves the running copy alone. With
                    // exactly one argument nothing is closed, and the launch carries on alongside
                    // the running copy. Only two or more arguments make the running copy close
                    // first.
                    if (args.Length == 0)
                    {
                        // No arguments - nothing to do
                        return;
                    }
                    else if (args.Length > 1)
                    {
                        string closeWarning = strings.Warning_SCU_Running;
                        string caption = strings.DialogTitle_VRS_Scanner_Configuration;
                        // The warning is owned by the running copy's main window, so it shows in
                        // front of that window, which is about to be closed.
                        MessageBox.Show(new ScannerConfigUI.Utility.Win32Window(process.MainWindowHandle),
                            closeWarning, caption,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    
                        // CloseMainWindow returns false when the main window cannot take the close
                        // message, as when a modal dialog is up; the user is then asked to close
                        // it by hand. Either way WaitForExit blocks with no timeout until that
                        // process exits.
                        if (!process.CloseMainWindow())
                        {
                            // SCU GUI has a modal dialog box
                            closeWarning = strings.Warning_Close_SCU_Manually;
                            MessageBox.Show(new ScannerConfigUI.Utility.Win32Window(process.MainWindowHandle),
                                closeWarning, caption,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        process.WaitForExit();
                    }
                }

                // Any nonzero result stops the launcher, including 2, which means the state could
                // not be determined. This check runs after an earlier instance has been closed, so
                // that instance is gone even when this one then refuses to run.
                int vrsRunning = ScannerConfig_VRSRunning();
                if (vrsRunning != 0)
                {
                    string vrsWarning = strings.Error_VRS_Running;
                    string caption = strings.DialogTitle_VRS_Running;
                    MessageBox.Show(vrsWarning, caption, 
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                if( args.Length == 0 )
                {
                    // run gui
	                ConfigureScanner cs = new ConfigureScanner() ;
                    // The form is kept hidden before ShowDialog; RunFromAscent is set before the
                    // modal loop starts so the form can read it while it loads.
                    cs.Visible = false;
                    cs.RunFromAscent = false;
	                cs.ShowDialog() ;
	            }
	            else if (args.Length == 1 && String.Compare(args[0], "-ac", true) == 0)
	            {
	                // Running from Ascent Capture
	                ConfigureScanner cs = new ConfigureScanner();
	                cs.Visible = false;
	                cs.RunFromAscent = true;
	                cs.ShowDialog();
                }
                else if (args.Length == 1 && args[0].Equals("-q"))
                {
                    // Setting up VRS and QC later source
                    ScannerConfig_CreateQCLaterSource();
                }
                else if ( args.Length == 1 && args[0].Equals("-?") ) 
                {
                    // print usage instructions
		            string s = strings.Info_Usage;
		            string caption = strings.DialogTitle_VRS_Scanner_Configuration;
	                MessageBox.Show(s, caption);
	            }
	            else if( args.Length > 1 && args[0].Equals("-s") ) 
	            {
                    // run not from gui
		            string s = args[1];
		            // Arguments after the first name are joined with single spaces, so a scanner
		            // name the shell split at its spaces is rebuilt. For example, "-s Fast
		            // Scan|Other" arrives as two arguments and becomes "Fast Scan|Other". Runs of
		            // spaces or tabs in the original collapse to one space.
		            for( int i = 2; i < args.Length; i++ )
		            {
			            s += " ";
			            s += args[i];
		            }
		            // The "-s" form selects the INI config file (0); the "-i -s" form below
		            // selects the VRS config registry (1). The driver name is always passed empty,
		            // and bSilent is always false, so pop-ups are allowed in both forms.
		            int IC_DEFAULT = 0;
		            int WARN_DRIVER_NOT_INSTALLED = 1;
		            // With "-s -ac <names>", args[1] is "-ac", so the Ascent variant is given s
		            // without that first word. The check needs at least three arguments, so "-s -ac"
		            // alone goes to the plain ScannerConfig_ConfigScanner with "-ac" as the
		            // scanner name.
		            if (args.Length > 2 && System.String.Compare(args[1], "-ac", true) == 0)
		            {
		                ScannerConfig_ConfigScanner_ForAscent(s.Substring(args[1].Length + 1), "", IC_DEFAULT, WARN_DRIVER_NOT_INSTALLED, false);
		            }
		            else
		            {
		                ScannerConfig_ConfigScanner(s, "", IC_DEFAULT, WARN_DRIVER_NOT_INSTALLED, false);
		            }
	            }
	            else if (args.Length > 2 && args[0].Equals("-i") && args[1].Equals("-s"))
	            {
	                // run not from gui
	                string s = args[2];
	                for (int i = 3; i < args.Length; i++)
	                {
	                    s += " ";
	                    s += args[i];
	                }
	                int IC_DEFAULT = 1;         // use VRS config Registry
	                int WARN_DRIVER_NOT_INSTALLED = 1;
	                // Same layout shifted by one: with "-i -s -ac <names>", the string passed on
	                // starts after "-ac", and "-i -s -ac" alone reaches the plain call with "-ac"
	                // as the name.
	                if (args.Length > 3 && System.String.Compare(args[2], "-ac", true) == 0)
	                {
	                    ScannerConfig_ConfigScanner_ForAscent(s.Substring(args[2].Length + 1), "", IC_DEFAULT, WARN_DRIVER_NOT_INSTALLED, false);
	                }
	                else
	                {
	                    ScannerConfig_ConfigScanner(s, "", IC_DEFAULT, WARN_DRIVER_NOT_INSTALLED, false);
	                }
	            }
	            else
	            {
	                // unknown argument
	                string argsString = args[0];
	                // Unmatched arguments are joined with single spaces and shown back to the
	                // user. This covers "-s" given alone and "-i" without "-s" and a name.
	                for (int i = 1; i < args.Length; i++)
	                {
	                    argsString += " ";
	                    argsString += args[i];
	                }
		            string s = String.Format(strings.Error_Invalid_Arguments, argsString);
		            string caption = strings.DialogTitle_VRS_Scanner_Configuration;
	                MessageBox.Show(s, caption);
	            }
            }
            finally
            {
                // This runs on every path, including the early returns when another copy has no
                // arguments to act on and when the rescan engine is running.
                ScannerConfigUI.Utility.Dispose();
            }
        }

        public static void SetVrsLanguage()
        {
            string category = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\VirtualRescan";
            try
            {
                // A missing value or 0 keeps the system culture. Any failure is swallowed, whether
                // in reading the setting or in GetCultureInfo for an ID it does not know, so a bad
                // setting never stops the launcher.
                int VRSLangId = GetConfigParamInt(category, "VRSLanguageID", 0);
                if (VRSLangId > 0)
                {
                    System.Globalization.CultureInfo vrsLang = System.Globalization.CultureInfo.GetCultureInfo(VRSLangId);
                    // ClearCachedData is called before each assignment so that culture data cached
                    // earlier is not reused under the new culture.
                    System.Globalization.CultureInfo.CurrentUICulture.ClearCachedData();
                    System.Threading.Thread.CurrentThread.CurrentUICulture = vrsLang;
                    System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
                    // Both CurrentUICulture (resource lookup) and CurrentCulture (number and date
                    // formatting) are set, so formatting such as String.Format of
                    // Error_Invalid_Arguments follows the same language.
                    System.Threading.Thread.CurrentThread.CurrentCulture = vrsLang;
                }
            }
            catch (Exception) { }
        }

        public static int GetConfigParamInt(string category, string name, int defaultValue)
        {
            Int32 Value = 0;
            // The result is whatever the out parameter receives; the default is passed through to
            // the call, and the status the call returns is not checked.
            DorvolinConfigIO.KCIOConfigParam.GetConfigParamInt(category, name, out Value, defaultValue);
            return Value;
        }
    }
}
