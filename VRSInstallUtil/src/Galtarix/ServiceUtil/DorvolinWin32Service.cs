/*
 * Holds a snapshot of one Windows service's WMI Win32_Service properties. The constructor sets
 * only Name, and ServiceUtil.GetServiceInfo fills most of the other fields from the live service.
 */
using System;

namespace Galtarix.ServiceUtil
{
    class DorvolinWin32Service
    {
        public Boolean AcceptPause;
        public Boolean AcceptStop;
        public String Description;
        public Boolean DesktopInteract;
        public String DisplayName;
        public UInt32 ExitCode;
        public String Name;
        public String PathName;
        public UInt32 ProcessID;
        public UInt32 ServiceSpecificExitCode;
        public String State;
        public String Status;
        public String StartName;
        public String StartMode;
        public Boolean Started;
        public String ServiceType;
        public String SystemName;
        public UInt32 WaitHint;

        /// <summary>
        /// The name given here is the service's key name. GetServiceInfo passes
        /// ServiceController.ServiceName, not the display name.
        /// </summary>
        public DorvolinWin32Service(String strServiceName)
        {
            Name = strServiceName;
        }
    }
}
