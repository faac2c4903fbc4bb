/*
 * Loads the VRS engine settings from the configuration store into the tray's setting controllers,
 * and writes a controller's value back to the store when its registered handler runs. Both
 * directions go through the two KCIO_ functions of DorvolinConfigIO.dll under one category, and
 * Read falls back to a default whenever a call fails. The flag m_loading is shared by
 * LoadSettings, Initialize and Store: while it is set, Store writes nothing, so values that are
 * only being read in are not written out again. Initialize loads the settings and then refreshes
 * every controller; LoadSettings alone just reloads the values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.VRS.Administration.Console.VRSRepository;

namespace Galtarix.VRS.UI.Tray
{
    /// <summary>
    /// The VRS engine's settings behind the tray menu. They are kept in the VRS configuration
    /// store, category Condor\V1.0\Settings: ActiveProfile (a profile name), AutoProfiling,
    /// QCStopMode, QCStopModes (the modes the engine offers, comma-separated; all by default),
    /// AutoResolve and TrayEnabled. The profiles are the *.cps files of the VRS profiles folder.
    /// A change made from the menu is written to the store; LoadSettings reads back the changes
    /// made elsewhere.
    /// </summary>
    public class VrsTraySettingsManager : Controller
    {
        public enum QCStopsMode
        {
            AlwaysOn,
            DependentOnBlankAndNoisePageThresholds,
            JustOnFirstPage,
            QCLater,
            AlwaysOff
        }

        private const string Category = @"KFXREGISTRY\Registry\HKEY_CURRENT_USER\Software\Galtarix\Condor\V1.0\Settings";

        [DllImport("DorvolinConfigIO.dll")]
        private static extern int KCIO_GetConfigParamStr(string category, string name, StringBuilder value, ref int size, string defaultValue);

        [DllImport("DorvolinConfigIO.dll")]
        private static extern int KCIO_SetConfigParamStr(string category, string name, string value);

        /// <summary>
        /// Set while values are read in or controls are refreshed; Store skips writing while it is
        /// true.
        /// </summary>
        private bool m_loading;

        public VrsTraySettingsManager()
        {
            // -1 means that no profile is selected. It is also what IndexOf gives in LoadSettings
            // when the stored name is not among the profiles.
            ActiveProfile = new Setting<int> { Value = -1 };
            AutoProfiling = new ToggleSetting();
            DisplayPreview = new ButtonController(ToolkitManager.ShowPreview);
            QCStopMode = new DiscreteSetting<QCStopsMode>();
            VrsAutoResolve = new ToggleSetting();
            VrsProfiles = new Setting<List<string>> { Value = new List<string>() };

            // The store keeps the profile's name, not its index. An index outside the list, such
            // as -1, stores an empty string; with profiles [A, B] and index 1, "B" is written.
            ActiveProfile.AddControl(this, (sender, e) =>
                Store("ActiveProfile", ActiveProfile.Value >= 0 && ActiveProfile.Value < VrsProfiles.Value.Count ? VrsProfiles.Value[ActiveProfile.Value] : ""));
            AutoProfiling.AddControl(this, (sender, e) => Store("AutoProfiling", AutoProfiling.Value ? "1" : "0"));
            QCStopMode.AddControl(this, (sender, e) => Store("QCStopMode", QCStopMode.Value.ToString()));
            VrsAutoResolve.AddControl(this, (sender, e) => Store("AutoResolve", VrsAutoResolve.Value ? "1" : "0"));
        }

        public Setting<int> ActiveProfile { get; private set; }

        public ToggleSetting AutoProfiling { get; private set; }

        public ButtonController DisplayPreview { get; private set; }

        public DiscreteSetting<QCStopsMode> QCStopMode { get; private set; }

        public ToggleSetting VrsAutoResolve { get; private set; }

        public Setting<List<string>> VrsProfiles { get; private set; }

        /// <summary>Reads the settings and gives every control its first values.</summary>
        public void Initialize()
        {
            LoadSettings();
            // Set only after LoadSettings returns, because LoadSettings clears the flag in its
            // finally block. Setting it earlier would leave the refresh unguarded, so anything the
            // refresh sets off could write the values just read back to the store.
            m_loading = true;
            foreach (Controller controller in new Controller[] { this, ActiveProfile, AutoProfiling, DisplayPreview, QCStopMode, VrsAutoResolve, VrsProfiles })
                controller.Refresh();
            m_loading = false;
        }

        /// <summary>Reads the settings again; the controls hear of what changed.</summary>
        public void LoadSettings()
        {
            m_loading = true;
            try
            {
                string folder = VRSRepositoryUtilities.ProfilesFolder;
                // Profile names are the *.cps file names without their extension, sorted. A
                // missing folder gives an empty list, and then every stored profile maps to -1.
                VrsProfiles.Value = Directory.Exists(folder)
                    ? Directory.GetFiles(folder, "*.cps").Select(Path.GetFileNameWithoutExtension).OrderBy(p => p).ToList()
                    : new List<string>();
                ActiveProfile.Value = VrsProfiles.Value.IndexOf(Read("ActiveProfile", ""));
                // Only the exact string "1" turns a toggle on; anything else, including the
                // default "0" after a failed read, leaves it off.
                AutoProfiling.Value = Read("AutoProfiling", "0") == "1";
                // Mode names are trimmed and matched case-sensitively, and unknown names are
                // dropped: "AlwaysOn, QCLater,Foo" gives [AlwaysOn, QCLater]. With nothing stored,
                // the default lists all five modes.
                QCStopMode.CapableValues = Read("QCStopModes", string.Join(",", Enum.GetNames(typeof(QCStopsMode))))
                    .Split(',').Where(m => Enum.IsDefined(typeof(QCStopsMode), m.Trim()))
                    .Select(m => (QCStopsMode)Enum.Parse(typeof(QCStopsMode), m.Trim())).ToList();
                string mode = Read("QCStopMode", QCStopsMode.JustOnFirstPage.ToString());
                // The stored mode is not trimmed, so " QCLater" with a leading space is not a
                // defined name and falls back to JustOnFirstPage.
                QCStopMode.Value = Enum.IsDefined(typeof(QCStopsMode), mode) ? (QCStopsMode)Enum.Parse(typeof(QCStopsMode), mode) : QCStopsMode.JustOnFirstPage;
                VrsAutoResolve.Value = Read("AutoResolve", "0") == "1";
                // The tray is enabled unless TrayEnabled holds something other than "1".
                Enabled = Read("TrayEnabled", "1") == "1";
            }
            finally
            {
                m_loading = false;
            }
        }

        private static string Read(string name, string defaultValue)
        {
            int size = 0;
            // The first call passes no buffer and takes size from the function as the needed
            // length. A nonzero result from either call returns the default value.
            if (KCIO_GetConfigParamStr(Category, name, null, ref size, defaultValue) != 0)
                return defaultValue;
            StringBuilder value = new StringBuilder(size);
            return KCIO_GetConfigParamStr(Category, name, value, ref size, defaultValue) == 0 ? value.ToString() : defaultValue;
        }

        private void Store(string name, string value)
        {
            // Writes are skipped while m_loading is set, and the result of the write is ignored.
            if (!m_loading)
                KCIO_SetConfigParamStr(Category, name, value);
        }
    }
}
