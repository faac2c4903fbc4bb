// Stand-in for System.ServiceProcess (the Windows service manager) over the service table: only
// the members the product calls. Start runs the service's program, Stop ends its process.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ServiceControl;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class TimeoutException : SystemException
    {
        public TimeoutException(string message) : base(message) { }
    }

    public class ServiceController : Component
    {
        private ServiceEntry m_entry;

        public ServiceController(string name)
        {
            ServiceName = name;
            Refresh();
        }

        public static ServiceController[] GetServices()
        {
            return ServiceTable.Read().Select(s => new ServiceController(s.Name)).ToArray();
        }

        public string ServiceName { get; private set; }

        public ServiceControllerStatus Status
        {
            // CurrentState rechecks the process on each read, so a dead process shows Stopped even
            // without Refresh, unlike the status Windows caches until Refresh.
            get { return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), Entry.CurrentState); }
        }

        public bool CanStop
        {
            get { return Status == ServiceControllerStatus.Running || Status == ServiceControllerStatus.Paused; }
        }

        private ServiceEntry Entry
        {
            get
            {
                if (m_entry == null)
                    throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
                return m_entry;
            }
        }

        public void Refresh()
        {
            m_entry = ServiceTable.Find(ServiceName);
        }

        /// <summary>
        /// Runs the service's program. Its PathName is the executable (quoted, or ending in ".exe",
        /// or up to the first space), then the arguments.
        /// </summary>
        public void Start()
        {
            string path = Entry.PathName.Trim(), arguments = "";
            int exe = path.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            int end = path.StartsWith("\"") ? path.IndexOf('"', 1) + 1 : exe >= 0 ? exe + 4 : path.IndexOf(' ');
            if (end > 0 && end < path.Length)
            {
                arguments = path.Substring(end).Trim();
                path = path.Substring(0, end);
            }
            Process process = Process.Start(new ProcessStartInfo(path.Trim('"'), arguments) { UseShellExecute = false });
            // Marked Running at launch; on Windows the status passes through StartPending until
            // the service reports running.
            Entry.State = "Running";
            Entry.ProcessID = process.Id;
            ServiceTable.Write(Entry);
        }

        public void Stop()
        {
            try
            {
                // Kills the process; Windows sends the service a stop request instead.
                Process.GetProcessById(Entry.ProcessID).Kill();
            }
            catch (ArgumentException)
            {
                // The process has ended already.
            }
            Entry.State = "Stopped";
            Entry.ProcessID = 0;
            ServiceTable.Write(Entry);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.Now + timeout;
            for (Refresh(); Status != desiredStatus; Refresh())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
            }
        }
    }
}
