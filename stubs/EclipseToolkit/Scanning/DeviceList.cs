// Stand-in for the scanners installed on the machine, as the toolkit's device layer knows them:
// the VRS device list, a data file shared with the ScannerConfig stand-in (stubs/native,
// ScannerConfig.c), and the hopper folder the simulated scanner feeds its sheets from.
//
// Device list: env VRS_DEVICE_LIST, default ~/.galtarix/devicelist.txt; one scanner a line,
//     Manufacturer|Scanner name|Driver|Certified(0/1)|Installed(0/1)|VrsSupportType(1..7)
// '#' comments and blank lines ignored; lines without exactly these six fields, with an empty
// field or one of 100 characters or more, or a number out of range are skipped (as ScannerConfig
// does). Names match trimmed and case-insensitively. A missing file is an empty list. The file is
// read fresh on every call.
// Hopper: env VRS_HOPPER, default ~/.galtarix/hopper.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Galtarix.Eclipse.Toolkit.Scanning
{
    /// <summary>One scanner of the device list.</summary>
    public sealed class ScannerInfo
    {
        public string Manufacturer { get; internal set; }
        public string Name { get; internal set; }
        public string Driver { get; internal set; }
        public bool Certified { get; internal set; }
        public bool Installed { get; internal set; }
        public int VrsSupportType { get; internal set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public static class DeviceList
    {
        private const int FieldMax = 100;

        /// <summary>The device list file: env VRS_DEVICE_LIST, default ~/.galtarix/devicelist.txt.</summary>
        public static string FilePath
        {
            get { return FromEnvironment("VRS_DEVICE_LIST", "devicelist.txt"); }
        }

        /// <summary>The hopper folder: env VRS_HOPPER, default ~/.galtarix/hopper.</summary>
        public static string DefaultHopperFolder
        {
            get { return FromEnvironment("VRS_HOPPER", "hopper"); }
        }

        /// <summary>All scanners of the list, installed or not, in file order.</summary>
        public static IList<ScannerInfo> Read()
        {
            var scanners = new List<ScannerInfo>();
            string path = FilePath;
            if (!File.Exists(path))
                return scanners;
            foreach (string line in File.ReadAllLines(path))
            {
                ScannerInfo info = Parse(line);
                if (info != null)
                    scanners.Add(info);
            }
            return scanners;
        }

        /// <summary>The scanner of that name (trimmed, any case), or null when the list has none.</summary>
        public static ScannerInfo Find(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return null;
            name = name.Trim();
            return Read().FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private static ScannerInfo Parse(string line)
        {
            string text = line.Trim();
            if (text.Length == 0 || text[0] == '#')
                return null;
            string[] fields = text.Split('|').Select(f => f.Trim()).ToArray();
            if (fields.Length != 6 || fields.Any(f => f.Length == 0 || f.Length >= FieldMax))
                return null;
            int certified, installed, type;
            if (!Number(fields[3], 0, 1, out certified) || !Number(fields[4], 0, 1, out installed)
                || !Number(fields[5], 1, 7, out type))
                return null;
            return new ScannerInfo
            {
                Manufacturer = fields[0],
                Name = fields[1],
                Driver = fields[2],
                Certified = certified == 1,
                Installed = installed == 1,
                VrsSupportType = type,
            };
        }

        private static bool Number(string text, int min, int max, out int value)
        {
            return int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value)
                && value >= min && value <= max;
        }

        private static string FromEnvironment(string variable, string fileName)
        {
            string value = Environment.GetEnvironmentVariable(variable);
            if (!string.IsNullOrEmpty(value))
                return value;
            string home = Environment.GetEnvironmentVariable("HOME");
            if (string.IsNullOrEmpty(home))
                home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            return Path.Combine(Path.Combine(home, ".galtarix"), fileName);
        }
    }
}
