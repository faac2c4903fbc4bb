// Stand-in for the device health agent (dorvolinDevHealth.exe), the device-side program that the
// Administration Console's Device Health page talks to over the named pipe dorvolinDevHealthUI.
// It keeps the scanner's health in a plain data file that a user can edit (DEVHEALTH_DATA,
// default ~/.galtarix/devhealth.txt), reads it for every command and writes back what the page
// changes. Each reply is ASCII and ends with a NUL byte.
//
// The data file:
//   Vendor=Acme                      scanner source, firmware and total sheets (the R reply)
//   Model=FS-200
//   Firmware=1.0
//   TotalSheets=1200
//   Analysis=0                       target sheet analysis, 1 = on (S,E / S,D)
//   TargetCount=0                    target sheets scanned
//   E|0|F|95|40|20                   a component: E exception or I image record, index, code
//   ...                              (F feeder, M multifeed, P paper jam, R roller, U uniformity,
//                                    C clarity), score 0-100, warning and critical thresholds
// A component's state follows from its score: at or below critical 2 (red), at or below warning
// 1 (yellow), else 0 (green). Clearing the history forgets the recorded events: every score
// returns to 100 and the target count to 0.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;

namespace DevHealthAgent
{
    static class Program
    {
        const string PipeName = "dorvolinDevHealthUI";

        static string DataFile
        {
            get
            {
                return Environment.GetEnvironmentVariable("DEVHEALTH_DATA")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".galtarix", "devhealth.txt");
            }
        }

        static int Main(string[] args)
        {
            if (!File.Exists(DataFile))
            {
                Console.Error.WriteLine("No device health data: " + DataFile);
                return 1;
            }
            while (true)
            {
                using (NamedPipeServerStream pipe = new NamedPipeServerStream(PipeName, PipeDirection.InOut, 1))
                {
                    pipe.WaitForConnection();
                    byte[] buffer = new byte[500];
                    int count;
                    while (pipe.IsConnected && (count = pipe.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        byte[] reply = Encoding.ASCII.GetBytes(Answer(Encoding.ASCII.GetString(buffer, 0, count)) + "\0");
                        pipe.Write(reply, 0, reply.Length);
                        pipe.Flush();
                    }
                }
            }
        }

        /// <summary>The reply to one command of the page.</summary>
        static string Answer(string command)
        {
            List<string> lines = File.ReadAllLines(DataFile).ToList();
            string[] args = command.TrimEnd('~', ',').Split(',');
            switch (args[0])
            {
                case "`R":
                    return string.Format("`R,0,0,{0},{1},{2},{3}", Value(lines, "Vendor"), Value(lines, "Model"),
                                         Value(lines, "Firmware"), Value(lines, "TotalSheets"));
                case "`G":
                    return Records(lines, "`G", "E");
                case "`H":
                    return Records(lines, string.Format("`H,0,{0},{1}", Value(lines, "Analysis"), Value(lines, "TargetCount")), "I");
                case "`S":
                    if (args.Length < 2)
                        return "`U";
                    if (args[1] == "E" || args[1] == "D")
                        SetValue(lines, "Analysis", args[1] == "E" ? "1" : "0");
                    else if (args[1] == "C")
                        ClearHistory(lines);
                    else
                        return "`U";
                    break;
                case "`X":
                    if (args.Length < 4 || !SetThresholds(lines, "E", null, args[1], args[2], args[3]))
                        return "`U";
                    break;
                case "`I":
                    if (args.Length < 5 || !SetThresholds(lines, "I", args[1], args[2], args[3], args[4]))
                        return "`U";
                    break;
                default:
                    return "`U";
            }
            File.WriteAllLines(DataFile, lines);
            return "`Y";
        }

        static string Value(List<string> lines, string name)
        {
            string line = lines.FirstOrDefault(l => l.StartsWith(name + "="));
            return line == null ? "" : line.Substring(name.Length + 1).Trim();
        }

        static void SetValue(List<string> lines, string name, string value)
        {
            int index = lines.FindIndex(l => l.StartsWith(name + "="));
            if (index < 0)
                lines.Add(name + "=" + value);
            else
                lines[index] = name + "=" + value;
        }

        static IEnumerable<int> Components(List<string> lines, string kind)
        {
            for (int i = 0; i < lines.Count; i++)
                if (lines[i].StartsWith(kind + "|"))
                    yield return i;
        }

        /// <summary>
        /// The header, then one record a component of this kind, in the page's 16-field layout:
        /// 0 kind, 1 index, 2 code, 3 name, 6 state, 12 warning, 13 critical, 15 score.
        /// </summary>
        static string Records(List<string> lines, string header, string kind)
        {
            StringBuilder reply = new StringBuilder(header);
            foreach (int i in Components(lines, kind))
            {
                string[] f = lines[i].Split('|');
                int score = int.Parse(f[3]), warning = int.Parse(f[4]), critical = int.Parse(f[5]);
                int state = score <= critical ? 2 : score <= warning ? 1 : 0;
                reply.AppendFormat(" {0},{1},{2},{2},0,0,{3},0,0,0,0,0,{4},{5},0,{6}", f[0], f[1], f[2], state, warning, critical, score);
            }
            return reply.ToString();
        }

        static void ClearHistory(List<string> lines)
        {
            foreach (int i in Components(lines, "E").Concat(Components(lines, "I")).ToList())
            {
                string[] f = lines[i].Split('|');
                f[3] = "100";
                lines[i] = string.Join("|", f);
            }
            SetValue(lines, "TargetCount", "0");
        }

        static bool SetThresholds(List<string> lines, string kind, string index, string code, string warning, string critical)
        {
            int w, c;
            if (!int.TryParse(warning, out w) || !int.TryParse(critical, out c))
                return false;
            foreach (int i in Components(lines, kind))
            {
                string[] f = lines[i].Split('|');
                if (f[2] == code && (index == null || f[1] == index))
                {
                    f[4] = w.ToString();
                    f[5] = c.ToString();
                    lines[i] = string.Join("|", f);
                    return true;
                }
            }
            return false;
        }
    }
}
