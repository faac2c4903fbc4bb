using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using Galtarix.GaltarixLicensing.KLC;
using Galtarix.VRS.Administration.Console.Properties;
using Galtarix.VRS.UI.Common.Utilities;
using GaltarixVRS.Common;
using System.Threading;
using Galtarix.VRS.Administration.Console.Tools;
using System.Windows.Forms;

namespace Galtarix.VRS.Administration.Console
{
    /// <summary>
    /// Starts the administration console, allows one running copy per mutex namespace, and maps
    /// each outcome to a process exit code.
    /// </summary>
    public class VACInvoker
    {
        // Error code of the application
        public static readonly int SUCCESS = 0;
        /// <summary>
        /// Returned when this copy could not take the named mutex.
        /// </summary>
        public static readonly int ERROR_ALREADYRUNNING = 99;
        public static readonly int ERROR_UNKNOWN = 2;
        private static bool m_DevXInitialized = false;

        private VacApplicationSettings m_oApplicationSettings;
        private static VACInvoker _instance;

        private AppStartupOptions _appStartupOptions;
        private VACResourceManager _oemResources;

        /// <summary>
        /// Lazily creates the single instance. The constructor is protected, so this is the
        /// intended way to get one.
        /// </summary>
        public static VACInvoker GetInstance()
        {
            if (_instance == null)
            {
                _instance = new VACInvoker();
            }
            return _instance;
        }

        /// <summary>
        /// Named Mutex to ensure that no other instances of the application exists. Used to resolve the Citrix crash issue.
        /// </summary>
        private Mutex _singleAdminConsoleInstanceMutex = null;

        // Implements the singleton pattern
        protected VACInvoker()
        {
            //Start up and initialize the VRS Admin Console
            OEMResources = VACResourceManager.GetInstance();
            m_oApplicationSettings = VacApplicationSettings.GetInstance();            
        }

        public AppStartupOptions AppStartupOptions
        {
            get
            {
                return _appStartupOptions;
            }
            internal set
            {
                _appStartupOptions = value;
            }
        }

        public VACResourceManager OEMResources
        {
            get
            {
                return _oemResources;
            }
            internal set
            {
                _oemResources = value;
            }
        }

        private void CheckLicense()
        {
            try
            {
            }
            catch (Exception e)
            {
                string szMsgBoxMessage = string.Format(Properties.Resources.Error_UnhandledException, UI.Common.Utilities.LogManager.GetInstance().LogFullFileName, e.Message);
                MsgBox.ShowError(szMsgBoxMessage, Properties.Resources.ApplicationName);
                Commons.WriteToEventLog("Galtarix VRS Licensing", szMsgBoxMessage, EventLogEntryType.Error);
                UI.Common.Utilities.LogManager.GetInstance().Log(this, e, LogLevel.Error);
            }
        }

        private bool Init()
        {
            LogManager.GetInstance().Log(this, "Init()", LogLevel.Debug);
            return true;
        }

        /// <summary>
        /// Runs the Galtarix Document Control Console according to specified parameters.
        /// </summary>
        public int Run(IWin32Window ParentWindow, string CallerParam)
        {
            // Index 1 carries the section to open. Both entries stay empty unless the caller is
            // "kc10".
            string[] arrArguments = { string.Empty , string.Empty };
            // CallerParam must not be null, since Equals is called on it. Comparison ignores case,
            // so "KC10" matches too.
            if (CallerParam.Equals("kc10", StringComparison.InvariantCultureIgnoreCase))
            {
                // showing the scanner configuration as default when called from Galtarix Capture
                arrArguments[1] = "addscanner";
            }

            AppStartupOptions aso = new AppStartupOptions(arrArguments);
            aso.ParentWindow = ParentWindow;

            return Run(aso);
        }

        /// <summary>
        /// Runs the Galtarix Document Control Console according to specified parameters.
        /// </summary>
        /// <param name="aso"></param>
        /// <returns></returns>
        public int Run(AppStartupOptions aso)
        {
            // Every copy must use this exact name, since it is both opened and created under it to
            // detect other instances.
            const string uniqueName = "GaltarixVRSAdministrationConsole";

            AppStartupOptions = aso;

            #region Citrix issue

            // Evidently, processes within a Microsoft Terminal Server/CITRIX can share the same (unnamed/local) mutex instance.
            // Using name mutex resolves that issue and successfully allow multiple instances of the Admin Console to be run within a single Terminal Server

            // Enable DevExpress Skins
            SkinManager.EnableFormSkins();

            // Apply Skin Settings
            if (!string.IsNullOrEmpty(aso.CurrentTheme))
            {
                string sTheme = SkinNameTranslator.ToDevXThemeName(aso.CurrentTheme);
                // An untranslatable theme name leaves the current default skin in place.
                if (!string.IsNullOrEmpty(sTheme))
                    UserLookAndFeel.Default.SetSkinStyle(sTheme);
            }

            // begin Single Instance Enforcement using Named Mutex
            bool bNewlyCreated = false;
            Mutex preexisting = null;

            try
            {
                // If a mutex already exists, this will open it, and we can just abort
                preexisting = Mutex.OpenExisting(uniqueName);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                bNewlyCreated = true;   // If a mutex doesn't exist, this exception will be thrown, but otherwise the framework code is fine with this
            }
            catch (UnauthorizedAccessException)
            {
                // Access denied on an existing mutex is treated like "already running": the flag
                // stays false and the error path follows.
                bNewlyCreated = false; // Something made the named mutex unrealizable -- really improbable in our situation, but we should account for it anyway
            }

            // Only the mutex's existence matters here. The opened handle is disposed at once and
            // the flag forced false, so this copy refuses to start.
            if (preexisting != null)
            {
                using (preexisting) // Need to clean this mutex up
                {
                }
                bNewlyCreated = false;
                preexisting = null;
            }

            // unique mutex name for current application instance
            try {   // OpenExisting / Constructor possibility of System.Threading.AbandonedMutexException when prior crash / improper mutex cleanup
                if (bNewlyCreated) {  // Protect against prior abandoned mutex
                    // Created unowned (false), then taken by WaitOne below. Exit sets the field to
                    // null, so a later Run creates a fresh mutex.
                    if (_singleAdminConsoleInstanceMutex == null) { _singleAdminConsoleInstanceMutex = new Mutex(false, uniqueName); }
                    // Waits up to 4 seconds for ownership, so a copy that is just exiting can
                    // release it in time. A timeout leaves the flag false and is reported as
                    // another instance running.
                    bNewlyCreated = _singleAdminConsoleInstanceMutex.WaitOne(TimeSpan.FromSeconds(4), false);
                }   
            }
            catch (AbandonedMutexException) {  // Windows can abandon an app / thread internal mutex. This is unlikely to happen but would crash the application as this exception would propagate up the stack, so catch it.
                bNewlyCreated = true;   // The wait still gave this thread ownership of the mutex
            }
            catch { }
            // end Single Instance Enforcement using Named Mutex
            #endregion Citrix issue
            
            if (bNewlyCreated) {
                // Show profile manager if only profile manager is chosen
                if (aso.ProfileManager || aso.VRSExceptions)
                {
                    //If the settings forcing the Admin Console in simple UI mode have been defined, the Admin Console will be launch accordingly
                    try
                    {
                        if (this.Init())
                        {
                            m_oApplicationSettings.Theme = aso.CurrentTheme;
                            AdminDialog frmProfileManager = new AdminDialog();
                            frmProfileManager.OEMResourceManager = OEMResources;
                            frmProfileManager.StartupOptions = aso;
                            frmProfileManager.ShowDialog(aso.ParentWindow);                            
                        }
                    } catch (Exception ex)
                    {
                        // A failure in the profile manager path records CrashedAppExit and
                        // returns ERROR_UNKNOWN (2), as in the main console path.
                        LogManager.GetInstance().Log(this, ex, LogLevel.Error);
                        return Exit(ex);
                    }
                    return Exit(null);
                }
                else
                {
                    // Set application state
                    m_oApplicationSettings.AppState = VacApplicationState.Running;
                    // Running is saved before any UI opens. Exit overwrites it with Normal or
                    // CrashedAppExit, so a stored Running means the last run never reached Exit.
                    m_oApplicationSettings.SaveSettings();

                    // Init VAC / Show AdminDialog
                    try
                    {
                        if (this.Init())
                        {
                            AdminDialog frmAdminDialog = new AdminDialog();
                            frmAdminDialog.OEMResourceManager = OEMResources;
                            frmAdminDialog.StartupOptions = aso;

                            // && binds tighter than ||, so Scanner only counts with a non-empty
                            // DefaultScanner, and Register only with a RegCode or RegName. Scanner
                            // set with an empty DefaultScanner falls through to the full console.
                            if (aso.Deactivate || aso.Scanner && !string.IsNullOrEmpty(aso.DefaultScanner) || aso.ToggleDemoMode || aso.Register && (!string.IsNullOrEmpty(aso.RegCode) || !string.IsNullOrEmpty(aso.RegName)))
                            {
                                int nRetCode = SUCCESS;
                                string sErrMsg = string.Empty;

                                // Only one silent task runs per call, in the order Deactivate,
                                // Scanner, ToggleDemoMode, Register.
                                if (frmAdminDialog.StartupOptions.Deactivate)
                                {
                                    //Call the silent function. In this case, not to show the license report. Since the installer immediately shown the report
                                    nRetCode = frmAdminDialog.SilentDeactivate();

                                    if (nRetCode != SUCCESS)
                                    {
                                        sErrMsg = string.Format(Resources.Error_InstallerCallDeactivate, nRetCode);
                                    }
                                }
                                else if (frmAdminDialog.StartupOptions.Scanner && !string.IsNullOrEmpty(aso.DefaultScanner))
                                {
                                    //Call the silent function
                                    nRetCode = frmAdminDialog.SilentScannerConfigure(aso.DefaultScanner);

                                    if (nRetCode != SUCCESS)
                                    {
                                        sErrMsg = string.Format(Resources.Error_InstallerCallScannerConfig, aso.DefaultScanner, nRetCode);
                                    }
                                }
                                else if (frmAdminDialog.StartupOptions.ToggleDemoMode)
                                {
                                    //Call the silent function. In this case, not to show the license report. Since the installer immediately shown the report
                                    nRetCode = frmAdminDialog.SilentToggleDemoMode();

                                    if (nRetCode != SUCCESS)
                                    {
                                        sErrMsg = string.Format(Resources.Error_StartMenuCallToggle, nRetCode);
                                    }
                                }
                                else if (frmAdminDialog.StartupOptions.Register)
                                {
                                    //Call OEM silent register
                                    nRetCode = frmAdminDialog.SilentRegisterOEM(frmAdminDialog.StartupOptions.RegName, frmAdminDialog.StartupOptions.RegCode);

                                    if (nRetCode != SUCCESS)
                                    {
                                        sErrMsg = string.Format(Resources.Error_InstallerCallCorporateRegister, nRetCode, frmAdminDialog.StartupOptions.RegName, frmAdminDialog.StartupOptions.RegCode);
                                    }
                                }

                                if (nRetCode != SUCCESS)
                                {
                                    LogManager.GetInstance().Log(this, new ApplicationException(sErrMsg), LogLevel.Error);
                                    Commons.WriteToEventLog("Galtarix VRS Licensing", sErrMsg, EventLogEntryType.Error);
                                }

                                // The silent task's own code becomes the return value, with
                                // SUCCESS (0) when it succeeded; Exit releases the mutex and
                                // records Normal.
                                Exit(null);
                                return nRetCode;
                            }
                            else
                            {
                                // Run the AdminDialog form; over the caller's window (the tray's), whose loop already runs
                                if (aso.ParentWindow != null)
                                    frmAdminDialog.ShowDialog(aso.ParentWindow);
                                else
                                    Application.Run(frmAdminDialog);
                                // For a registration launch, the caller gets the OEM state as the
                                // exit code instead of Exit's result.
                                if (aso.Register)
                                {
                                    Exit(null);
                                    return (int)KAdminServices.GetOEMState();
                                }
                            }                                
                        }
                        else
                        {
                            return Exit(null);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception from the main console path records CrashedAppExit and
                        // returns ERROR_UNKNOWN (2).
                        LogManager.GetInstance().Log(this, e, LogLevel.Error);
                        return Exit(e);
                    }
                    return Exit(null);
                }
            }
            else
            {
                // Reached whenever ownership was not obtained: mutex open in another process,
                // access denied or wait timeout.
                MsgBox.ShowError(Properties.Resources.Startup_AnotherInstanceRunning, Properties.Resources.ApplicationName);
                Commons.WriteToEventLog("Galtarix VRS Administration Console", Properties.Resources.Startup_AnotherInstanceRunning, EventLogEntryType.Error);
                return ERROR_ALREADYRUNNING;
            }
        }

        /// <summary>
        /// Releases and disposes the instance mutex, then stores the run outcome: CrashedAppExit
        /// and ERROR_UNKNOWN with an exception, Normal and SUCCESS without.
        /// </summary>
        private int Exit(Exception ex)
        {
            if (_singleAdminConsoleInstanceMutex != null)
            {
                using (_singleAdminConsoleInstanceMutex)
                {
                    _singleAdminConsoleInstanceMutex.ReleaseMutex();
                }
            }
            _singleAdminConsoleInstanceMutex = null;

            if (ex != null)
            {
                m_oApplicationSettings.AppState = VacApplicationState.CrashedAppExit; 
                m_oApplicationSettings.SaveSettings();
                return ERROR_UNKNOWN;
            }
            else
            {
                m_oApplicationSettings.AppState = VacApplicationState.Normal; 
                m_oApplicationSettings.SaveSettings();
                return SUCCESS;    
            }
        }
    }
}
