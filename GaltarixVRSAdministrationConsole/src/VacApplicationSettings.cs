/*
 * Loads the per-user settings once from an XML file into a shared instance, falls back to defaults
 * when the file is missing or unreadable, and writes them back on SaveSettings. AppState stores
 * one of three run states.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Galtarix.VRS.Administration.Console
{
    public enum VacApplicationState
    {
        Normal,
        Running,
        CrashedAppExit
    }

    /// <summary>
    /// The console's per-user settings, kept as XML in the user's application data
    /// (Galtarix/VRS/AdministrationConsole.xml).
    /// </summary>
    public class VacApplicationSettings
    {
        private static VacApplicationSettings _instance;

        private static string FileName
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                    "Galtarix", "VRS", "AdministrationConsole.xml");
            }
        }

        public static VacApplicationSettings GetInstance()
        {
            if (_instance == null)
            {
                // The defaults are set first, so a missing or unreadable file still yields an
                // instance with Theme null, AppState Normal and DevHealthAnalysisEnabled false.
                _instance = new VacApplicationSettings();
                if (File.Exists(FileName))
                {
                    try
                    {
                        // XmlSerializer reports malformed XML as InvalidOperationException, which
                        // is caught; file access errors are not caught and reach the caller.
                        using (FileStream stream = File.OpenRead(FileName))
                            _instance = (VacApplicationSettings)new XmlSerializer(typeof(VacApplicationSettings)).Deserialize(stream);
                    }
                    catch (InvalidOperationException)
                    {
                        // An unreadable file gives the defaults; the next save replaces it.
                    }
                }
            }
            return _instance;
        }

        public string Theme { get; set; }

        public VacApplicationState AppState { get; set; }

        public bool DevHealthAnalysisEnabled { get; set; }

        public void SaveSettings()
        {
            // Creates the Galtarix/VRS folders on the first save; File.Create then overwrites any
            // earlier file.
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            using (FileStream stream = File.Create(FileName))
                new XmlSerializer(typeof(VacApplicationSettings)).Serialize(stream, this);
        }
    }
}
