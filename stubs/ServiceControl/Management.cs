// Stand-in for System.Management (WMI): the Win32_Service objects of the service table.
using System;
using ServiceControl;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementObject : IDisposable
    {
        private readonly string m_name;
        private ServiceEntry m_service;

        /// <summary>path: Win32_Service.Name='service name' (quotes and backslashes escaped).</summary>
        public ManagementObject(string path)
        {
            string prefix = "Win32_Service.Name='";
            if (!path.StartsWith(prefix) || !path.EndsWith("'"))
                throw new ManagementException("Invalid object path");
            m_name = path.Substring(prefix.Length, path.Length - prefix.Length - 1).Replace("\\'", "'").Replace("\\\\", "\\");
        }

        public void Get()
        {
            m_service = ServiceTable.Find(m_name);
            if (m_service == null)
                throw new ManagementException("Not found");
        }

        public object GetPropertyValue(string propertyName)
        {
            if (m_service == null)
                Get();
            string state = m_service.CurrentState;
            switch (propertyName)
            {
                case "Name": return m_service.Name;
                case "DisplayName": return m_service.DisplayName;
                // Gives the display name, unlike WMI, where Description is the service's own
                // description text.
                case "Description": return m_service.DisplayName;
                case "PathName": return m_service.PathName;
                case "StartMode": return m_service.StartMode;
                case "State": return state;
                case "Started": return state == "Running";
                case "AcceptStop": return state == "Running";
                case "AcceptPause": return false;
                case "DesktopInteract": return false;
                case "ProcessID": return state == "Stopped" ? 0u : (uint)m_service.ProcessID;
                // Always 0 here, whereas WMI reports the service's last exit code.
                case "ExitCode": return 0u;
                case "WaitHint": return 0u;
                case "ServiceType": return "Own Process";
                // The current user here; WMI gives the account the service runs as.
                case "StartName": return Environment.UserName;
                case "Status": return "OK";
                case "SystemName": return Environment.MachineName;
                default: throw new ManagementException("Not found");
            }
        }

        public void Dispose()
        {
        }
    }
}
