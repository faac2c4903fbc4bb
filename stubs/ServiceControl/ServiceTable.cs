// Stand-in for the Windows service manager's database: the services of this machine, kept in a
// plain text file (VRS_SERVICE_TABLE, default ~/.galtarix/services.txt), one service a line:
//   Name|DisplayName|PathName|StartMode|State|ProcessID
// State is Running, Stopped or Paused; a Running service whose process has ended counts as
// Stopped. Services (such as the repository server stand-in) add or update their own line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ServiceControl
{
    public class ServiceEntry
    {
        public string Name;
        public string DisplayName;
        public string PathName;
        public string StartMode;
        public string State;
        public int ProcessID;

        /// <summary>The state, checked against the service's process.</summary>
        public string CurrentState
        {
            get { return State != "Stopped" && !ProcessAlive(ProcessID) ? "Stopped" : State; }
        }

        private static bool ProcessAlive(int id)
        {
            return id > 0 && Directory.Exists("/proc/" + id);
        }
    }

    public static class ServiceTable
    {
        public static string FileName
        {
            get
            {
                return Environment.GetEnvironmentVariable("VRS_SERVICE_TABLE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".galtarix", "services.txt");
            }
        }

        public static List<ServiceEntry> Read()
        {
            List<ServiceEntry> services = new List<ServiceEntry>();
            if (!File.Exists(FileName))
                return services;
            foreach (string line in File.ReadAllLines(FileName))
            {
                string[] f = line.Split('|');
                if (f.Length < 6 || line.StartsWith("#"))
                    continue;
                int id;
                int.TryParse(f[5], out id);
                services.Add(new ServiceEntry { Name = f[0], DisplayName = f[1], PathName = f[2], StartMode = f[3], State = f[4], ProcessID = id });
            }
            return services;
        }

        public static ServiceEntry Find(string name)
        {
            return Read().FirstOrDefault(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Adds the service, or replaces its line.</summary>
        public static void Write(ServiceEntry service)
        {
            List<string> lines = File.Exists(FileName) ? File.ReadAllLines(FileName).ToList() : new List<string>();
            string line = string.Join("|", service.Name, service.DisplayName, service.PathName, service.StartMode, service.State, service.ProcessID.ToString());
            int index = lines.FindIndex(l => l.Split('|')[0].Equals(service.Name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                lines.Add(line);
            else
                lines[index] = line;
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            File.WriteAllLines(FileName, lines);
        }
    }
}
