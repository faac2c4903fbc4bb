/*
 * Creates one temporary folder per test process and points the console at files inside it through
 * environment variables. Those variables are set by the static constructor before any field of
 * this class is read from another class. Between tests only the store is rewritten; the device
 * list, the variables and the paths stay the same for the whole run.
 */
using System;
using System.IO;

namespace AdminConsole.Tests
{
    /// <summary>
    /// The files the console and its stand-ins use in these tests: a configuration store, a device
    /// list, the device health agent's data, the console's settings and log, all in a temp folder.
    /// </summary>
    static class ConsoleEnvironment
    {
        /// <summary>
        /// This is the store text AdminConsoleTests and SharedProfilesTests start from; it sets
        /// NODEVICEHEALTH=1 under a single registry-style section.
        /// </summary>
        public const string NoDeviceHealth = "[KFXREGISTRY\\Registry\\HKEY_CURRENT_USER\\Software\\Galtarix\\Condor\\V1.0\\Settings]\nNODEVICEHEALTH=1\n";
        public static readonly string Bin = Path.GetDirectoryName(typeof(ConsoleEnvironment).Assembly.Location);
        /// <summary>
        /// A new GUID for each test process keeps separate runs from sharing files.
        /// </summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "adminconsole-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string Store = Path.Combine(Folder, "VRSConfig.ini");
        public static readonly string ServiceTable = Path.Combine(Folder, "services.txt");
        public static readonly string DeviceHealthData = Path.Combine(Folder, "devhealth.txt");
        public static readonly string Settings = Path.Combine(Folder, "config", "Galtarix", "VRS", "AdministrationConsole.xml");
        public static readonly string Log = Path.Combine(Folder, "data", "Galtarix", "VRS", "Logs", "GaltarixVRSAdministrationConsole.log");

        static ConsoleEnvironment()
        {
            Directory.CreateDirectory(Folder);
            // The list has one device line with '|'-separated fields. Its second field is the
            // scanner name the tests expect as DefaultScanner.
            File.WriteAllText(Path.Combine(Folder, "devicelist.txt"), "Acme|Acme FS-200|acme.pxl|1|1|1\n");
            Environment.SetEnvironmentVariable("VRS_DEVICE_LIST", Path.Combine(Folder, "devicelist.txt"));
            Environment.SetEnvironmentVariable("VRS_CONFIG_STORE", Store);
            Environment.SetEnvironmentVariable("DEVHEALTH_DATA", DeviceHealthData);
            Environment.SetEnvironmentVariable("VRS_SERVICE_TABLE", ServiceTable);
            // The XDG variables move the console's settings and log below this folder, matching
            // the Settings and Log paths above.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Folder, "data"));
        }

        public static void Reset(string store)
        {
            // This replaces the whole store, while the other files keep whatever earlier tests
            // wrote to them.
            File.WriteAllText(Store, store);
        }
    }
}
