using System;
using System.Diagnostics;
using System.IO;

namespace Galtarix.VRS.UI.Common.Utilities
{
    public enum LogLevel
    {
        Debug,
        Info,
        Normal,
        Error,
        Fatal
    }

    /// <summary>
    /// Writes the program's log: one file per program under the user's local application data
    /// (Galtarix/VRS/Logs/&lt;program&gt;.log), a line per entry with time, level and sender.
    /// </summary>
    public class LogManager
    {
        private static LogManager _instance;
        private readonly object _lock = new object();

        public static LogManager GetInstance()
        {
            return _instance ?? (_instance = new LogManager());
        }

        private LogManager()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Galtarix", "VRS", "Logs");
            Directory.CreateDirectory(folder);
            LogFullFileName = Path.Combine(folder, Process.GetCurrentProcess().ProcessName + ".log");
        }

        public string LogFullFileName { get; private set; }

        public void Log(object sender, string message, LogLevel level)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}{4}", DateTime.Now, level,
                                        sender == null ? "" : sender.GetType().FullName, message, Environment.NewLine);
            lock (_lock)
            {
                try
                {
                    File.AppendAllText(LogFullFileName, line);
                }
                catch (IOException)
                {
                    // A log that cannot be written must not stop the program.
                }
            }
        }

        public void Log(object sender, Exception exception, LogLevel level)
        {
            Log(sender, exception.ToString(), level);
        }
    }
}
