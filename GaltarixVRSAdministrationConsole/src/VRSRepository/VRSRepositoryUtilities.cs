using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Galtarix.VRS.Administration.Console.VRSRepository
{
    /// <summary>
    /// This class provides utility functionality to the VRS Repository Service
    /// </summary>
    public static class VRSRepositoryUtilities
    {
        #region Constants

        /// <summary>
        /// VRS Repository service endpoint name
        /// </summary>
        public const string c_epName = "VRSRepositoryService";

        /// <summary>
        /// The endpoint address format
        /// </summary>
        public const string c_epAddress = "http://{0}:3581";

        /// <summary>
        /// The Repository Service name
        /// </summary>
        public const string c_ServiceName = "Galtarix VRS Repository Service";

        /// <summary>
        /// Galtarix Registry values:
        /// c_VirtualRescanCategory Galtarix VRS category path
        /// c_SharedServer          Registry name to get the shared element server
        /// c_InstallDir            Registry name to get the installation directory
        /// c_InstallType           Registry name to get the installation type
        /// c_ProfileSyncTime       Registry name to get profile syn time
        /// c_SyncTimeTicks         Registry name to get last sync time in ticks
        /// </summary>
        public const string c_VirtualRescanCategory = "KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\VirtualRescan";
        /// <summary>
        /// These are value names read under c_VirtualRescanCategory.
        /// </summary>
        public const string c_SharedServer = "SharedElementServer";
        public const string c_InstallDir = "InstallDirectory";
        public const string c_InstallType = "InstallType";
        public const string c_ProfileSyncTime = "ProfileSyncTime";
        public const string c_SyncTimeTicks = "SyncTimeTicks";

        /// <summary>
        /// VRS Repository Service public folder on server
        /// </summary>
        public const string c_ServerProfileFolder = "SERVERPROFILEFOLDER";
        /// <summary>
        /// Used both as the default server folder name and as the local "bin\Profiles" folder name.
        /// </summary>
        public const string c_Profiles = "Profiles";
        public const string c_localhost = "localhost";
        public const string c_ProfileExt = ".cps";
        public const string c_DeletedProfileExt = ".deleted";
        public const string c_bin = "bin";
        public const string c_APC = "APC";

        /// <summary>
        /// File extensions
        /// </summary>
        public const string c_DownloadExt = ".download";
        public const string c_SharedExt = ".shared";
        public const string c_LocalExt = ".local";

        /// <summary>
        /// Event log source
        /// </summary>
        public const string c_VRS_REP = "Galtarix VRS Repository";

        /// <summary>
        /// Default profile sync time
        /// </summary>
        public const int c_DefaultSyncTime = 3;

        #endregion // End of Public Constants

        #region Galtarix Config Entrypoints

        /// <summary>
        /// Get a config parameter from the config file
        /// </summary>
        /// <param name="pszCategoryPath">A category path for the parameter</param>
        /// <param name="pszParamName">The parameter item</param>
        /// <param name="pszParamValue">A string builder to recieve the parameter value</param>
        /// <param name="pnParamSize">The length of the value returned</param>
        /// <param name="pszParamDfltValue">The default value</param>
        [DllImport("DorvolinConfigIO.dll")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        static extern int KCIO_GetConfigParamStr(
                                string pszCategoryPath,
                                string pszParamName,
                                StringBuilder pszParamValue,
                                ref int pnParamSize,
                                string pszParamDfltValue);

        /// <summary>
        /// Set a config parameter in the config file
        /// </summary>
        /// <param name="pszCategoryPath">A category path for the parameter</param>
        /// <param name="pszParamName">The parameter item</param>
        /// <param name="pszParamValue">The parameter value</param>
        [DllImport("DorvolinConfigIO.dll")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        static extern int KCIO_SetConfigParamStr(
                                string pszCategoryPath,
                                string pszParamName,
                                string pszParamValue);

        /// <summary>
        /// Get a config parameter from the config file
        /// </summary>
        /// <param name="pszCategoryPath">A category path for the parameter</param>
        /// <param name="pszParamName">The parameter item</param>
        /// <param name="pnParamValue">The value returned</param>
        /// <param name="pnParamDfltValue">Pointer to zero, we don't use a default value</param>
        [DllImport("DorvolinConfigIO.dll")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        static extern int KCIO_GetConfigParamInt(
                                string pszCategoryPath,
                                string pszParamName,
                                out int pnParamValue,
                                IntPtr pnParamDfltValue);

        /// <summary>
        /// Set a config parameter in the config file
        /// </summary>
        /// <param name="pszCategoryPath">A category path for the parameter</param>
        /// <param name="pszParamName">The parameter item</param>
        /// <param name="nParamValue">The parameter value</param>
        [DllImport("DorvolinConfigIO.dll")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        static extern int KCIO_SetConfigParamInt(
                            string pszCategoryPath,
                            string pszParamName,
                            int nParamValue);

        #endregion // End of Galtarix Config Entrypoints

        #region Public Methods

        /// <summary>
        /// Return the customized server profile folder from the registry
        /// </summary>
        public static string CustomizedServerProfileFolder
        {
            get
            {
                string folder = string.Empty;
                folder = GetConfigParamString(c_VirtualRescanCategory, c_ServerProfileFolder);
                // A missing or blank setting falls back to "Profiles".
                if (string.IsNullOrEmpty(folder) || folder.Trim().Length == 0)
                {
                    folder = c_Profiles;
                }
                return folder;
            }
        }

        /// <summary>
        /// Return the shared element server from the registry
        /// </summary>
        public static string SharedElementServer
        {
            get { return GetConfigParamString(c_VirtualRescanCategory, c_SharedServer); }
        }

        /// <summary>
        /// Return the VRS installation directory from the registry
        /// </summary>
        public static string InstallationDirectory
        {
            get { return GetConfigParamString(c_VirtualRescanCategory, c_InstallDir); }
        }

        /// <summary>
        /// Return the VRS installation profiles folder
        /// </summary>
        public static string ProfilesFolder
        {
            // Gives "<install dir>\bin\Profiles". If the install directory is empty, this becomes
            // a relative path.
            get { return Path.Combine(InstallationDirectory, Path.Combine(c_bin, c_Profiles)); }
        }

        /// <summary>
        /// Return the VRS installation training data folder
        /// </summary>
        public static string TrainingDataFolder
        {
            get { return Path.Combine(ProfilesFolder, c_APC); }
        }

        /// <summary>
        /// Get the current installation type.
        /// Any unrecognized value is treated as Standalone.
        /// </summary>
        public static InstallationType GetInstallationType()
        {
            string installType = GetConfigParamString(c_VirtualRescanCategory, c_InstallType);
            // The match is exact and case-sensitive, for example "Server". An empty value gives
            // Standalone.
            if (installType.Equals(InstallationType.Server.ToString()))
            {
                return InstallationType.Server;
            }
            else if (installType.Equals(InstallationType.Workstation.ToString()))
            {
                return InstallationType.Workstation;
            }
            else
            {
                return InstallationType.Standalone;
            }
        }

        /// <summary>
        /// Get the time to synchronize the local cache with the server
        /// </summary>
        public static DateTime GetProfileSyncTime()
        {
            int profileSyncTime = GetConfigParamInt(c_VirtualRescanCategory, c_ProfileSyncTime);
            // A read failure is returned as -1 and so falls here; MinValue tells the caller there
            // is no valid sync hour.
            if ((profileSyncTime < 0) || (profileSyncTime > 23))
            {
                return DateTime.MinValue;
            }
            else
            {
                // For example, 3 gives today at 03:00 local time.
                return (DateTime.Today + new TimeSpan(profileSyncTime, 0, 0));
            }
        }

        /// <summary>
        /// Set the default time to synchronize the local cache with the server
        /// </summary>
        /// <returns>True on success</returns>
        public static bool SetDefaultProfileSyncTime()
        {
            bool result = SetConfigParamInt(c_VirtualRescanCategory, c_ProfileSyncTime, c_DefaultSyncTime);
            if (!result)
            {
                VRSRepositoryUtilities.WriteToEventLog(
                                            c_VRS_REP,
                                            string.Format("SetProfileSyncTime(): Write to GaltarixReg.xml failed"),
                                            EventLogEntryType.Warning);
            }
            return result;
        }

        /// <summary>
        /// Get the last time we syncronized the local cache with the server
        /// </summary>
        /// <returns>The last sync time</returns>
        public static DateTime GetLastSyncTime()
        {
            long lastSyncTime;
            string strLastSyncTime = GetConfigParamString(c_VirtualRescanCategory, c_SyncTimeTicks);
            // A missing or unparsable value is treated as never synchronised.
            if (string.IsNullOrEmpty(strLastSyncTime) || !long.TryParse(strLastSyncTime, out lastSyncTime))
                return DateTime.MinValue;
            else
                return new DateTime(lastSyncTime);
        }

        /// <summary>
        /// Set the last time we syncronized the local cache with the server
        /// </summary>
        /// <returns>True on success</returns>
        public static bool SetLastSyncTime()
        {
            // The local clock ticks are stored as a string, not as an int, because ticks do not
            // fit in 32 bits.
            bool result = SetConfigParamString(c_VirtualRescanCategory, c_SyncTimeTicks, DateTime.Now.Ticks.ToString());
            if (!result)
            {
                VRSRepositoryUtilities.WriteToEventLog(
                                            c_VRS_REP,
                                            string.Format("SetLastSyncTime(): Write to GaltarixReg.xml failed"),
                                            EventLogEntryType.Warning);
            }
            return result;
        }

        /// <summary>
        /// Get a config string parameter 
        /// </summary>
        /// <param name="strCategoryPath">The registry path</param>
        /// <param name="strParamName">The parameter name to return</param>
        static public string GetConfigParamString(string strCategoryPath, string strParamName)
        {
            string result = string.Empty;
            try
            {
                int paramSize = 0;

                // The first call passes a null buffer to learn the required size in paramSize. The
                // second call fills a buffer of that size.
                if (KCIO_GetConfigParamStr(strCategoryPath, strParamName, null, ref paramSize, null) == 0)
                {
                    StringBuilder sb = new StringBuilder(paramSize);
                    // If the value grows between the two calls, the second call fails and an empty
                    // string is returned.
                    if (KCIO_GetConfigParamStr(strCategoryPath, strParamName, sb, ref paramSize, null) == 0)
                    {
                        result = sb.ToString();
                    }
                }
            }
            catch (Exception exc)
            {
                VRSRepositoryUtilities.WriteToEventLog(
                                            c_VRS_REP,
                                            string.Format("GetConfigParamString(): {0}", exc.Message),
                                            EventLogEntryType.Error);
                return string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Set a config string parameter
        /// </summary>
        /// <param name="strCategoryPath">The registry path</param>
        /// <param name="strParamName">The parameter name</param>
        /// <param name="strParamValue">The param value</param>
        static private bool SetConfigParamString(string strCategoryPath, string strParamName, string strParamValue)
        {
            int result = -1;
            try
            {
                result = KCIO_SetConfigParamStr(strCategoryPath, strParamName, strParamValue);
            }
            catch (Exception exc)
            {
                VRSRepositoryUtilities.WriteToEventLog(
                                            c_VRS_REP,
                                            string.Format("SetConfigParamStr(): {0}", exc.Message),
                                            EventLogEntryType.Error);
            }

            return (result == 0) ? true : false;
        }

        /// <summary>
        /// Get a config integer parameter
        /// </summary>
        /// <param name="strCategoryPath">The registry path</param>
        /// <param name="strParamName">The parameter name to return</param>
        static private int GetConfigParamInt(string strCategoryPath, string strParamName)
        {
            int result = 0;
            try
            {
                // Any non-zero status becomes -1, so a stored value of -1 cannot be told apart
                // from a failure.
                if (KCIO_GetConfigParamInt(strCategoryPath, strParamName, out result, IntPtr.Zero) != 0)
                {
                    result = -1;
                }
            }
            catch (Exception exc)
            {
                VRSRepositoryUtilities.WriteToEventLog(
                                            c_VRS_REP,
                                            string.Format("GetConfigParamInt(): {0}", exc.Message),
                                            EventLogEntryType.Error);
                result = -1;
            }
            return result;
        }
        
        /// <summary>
        /// Set a config integer parameter
        /// </summary>
        /// <param name="strCategoryPath">The registry path</param>
        /// <param name="strParamName">The parameter name</param>
        /// <param name="nParamValue">The param value</param>
        static private bool SetConfigParamInt(string strCategoryPath, string strParamName, int nParamValue)
        {
            int result = -1;
            try
            {
                result = KCIO_SetConfigParamInt(strCategoryPath, strParamName, nParamValue);
            }
            catch (Exception exc)
            {
                VRSRepositoryUtilities.WriteToEventLog(
                                            c_VRS_REP,
                                            string.Format("SetConfigParamInt(): {0}", exc.Message),
                                            EventLogEntryType.Error);
            }

            return (result == 0) ? true : false;
        }

        /// <summary>
        /// Write an event to the event log specifying the event type
        /// </summary>
        /// <param name="eventSource">The event source</param>
        /// <param name="eventMsg">An event message</param>
        /// <param name="eventType">The event type</param>
        public static void WriteToEventLog(string eventSource, string eventMsg, System.Diagnostics.EventLogEntryType eventType)
        {
            try
            {
                using (EventLog eventLog = new EventLog())
                {
                    // Writing fails if the source is not registered. That is swallowed below,
                    // because logging must never break the caller.
                    eventLog.Source = eventSource;
                    eventLog.WriteEntry(eventMsg, eventType);
                }
            }
            catch (Exception)
            {
                /// <summary>
                /// Can't do anything but ignore if event source is not registered
                /// </summary>
            }
        }
        #endregion // End of Public Methods
    }
}
