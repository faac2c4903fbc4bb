/*
 * Finds the Windows service whose executable matches a given path and stops it, and starts or
 * stops services by name. FindAndStopServiceByExecutable walks the installed services, reads each
 * image path through WMI in GetServiceInfo, and cuts out the executable part. It compares that
 * part with the target, both as given and in 8.3 short form, and stops the first match through
 * StopService. The public Start/Stop overloads wrap a ServiceController in a using block and
 * delegate to private overloads. Those refresh the status and wait up to two minutes for the
 * target state. No state is kept between calls.
 */
using System;
using System.Text;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Management;

namespace Galtarix.ServiceUtil
{
    class ServiceUtil
    {
        /// <summary>
        /// Win32 call that writes the 8.3 short form of longPath into strShortPath and returns its
        /// length, or 0 on failure. Callers here pass a 256-character buffer.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern int GetShortPathName(
            [MarshalAs(UnmanagedType.LPTStr)]
               string longPath,
            [MarshalAs(UnmanagedType.LPTStr)]
               StringBuilder strShortPath,
            [MarshalAs(UnmanagedType.U4)]
               int bufferSize);

        /// <summary>
        /// Returns true as soon as one service's executable matches, after setting strServiceName
        /// and attempting the stop. Returns false if nothing matches. bTryShortPath also converts
        /// each service's own path to short form, which costs one Win32 call per candidate service.
        /// </summary>
        public Boolean FindAndStopServiceByExecutable(
            String strExecutable,
            ref String strServiceName,
            ref Boolean bAlreadyStopped,
            Boolean bTryShortPath
        )
        {
            String strPath = null;
            String strShortExecutable;
            // One buffer is reused: first for the target's short form, then overwritten for each
            // service path when bTryShortPath is set.
            StringBuilder strShortPath = new StringBuilder(256);

            // strShortExecutable holds the 8.3 short form of the executable; if the call fails it
            // stays empty and only the direct comparison can match.
            GetShortPathName(strExecutable, strShortPath, 256);
            strShortExecutable = strShortPath.ToString();

            foreach(ServiceController oSvc in ServiceController.GetServices())
            {
                using(oSvc)
                {
                    // Only these five states are examined, so services in StartPending or
                    // ContinuePending are skipped.
                    if(
                        (oSvc.Status == ServiceControllerStatus.Stopped) ||
                        (oSvc.Status == ServiceControllerStatus.StopPending) ||
                        (oSvc.Status == ServiceControllerStatus.Paused) ||
                        (oSvc.Status == ServiceControllerStatus.PausePending) ||
                        (oSvc.Status == ServiceControllerStatus.Running)
                    )
                    {
                        String strSvcPath = String.Empty;
                        // The WMI lookup has no try here, so any exception it throws leaves this
                        // method and ends the search.
                        DorvolinWin32Service oInfo = GetServiceInfo(oSvc);
                        if(oInfo != null)
                        {
                            strSvcPath = oInfo.PathName;
                        }
                        if(String.IsNullOrEmpty(strSvcPath))
                        {
                            continue;
                        }
                        strSvcPath = strSvcPath.Trim();
                        String[] strParts = null;
                        // A path that begins with a quote is split on quotes with empty pieces
                        // dropped, so the first piece is the text inside the first pair of quotes.
                        if(strSvcPath.StartsWith("\""))
                        {
                            strParts = strSvcPath.Split("\"".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        }
                        else
                        {
                            // The executable is cut at the first ".exe", matched
                            // case-insensitively. PathName has already had its leading quotes
                            // trimmed by ToStringOrDefault, so "\"C:\Program Files\svc.exe\" -k"
                            // arrives as C:\Program Files\svc.exe" -k and yields C:\Program
                            // Files\svc.exe. A path with no ".exe" leaves strParts null, and the
                            // service is skipped.
                            Int32 nExe = strSvcPath.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
                            if((nExe >= 0) && (nExe + 4 == strSvcPath.Length))
                            {
                                strParts = new String[]{strSvcPath};
                            }
                            else if((nExe >= 0) && (nExe + 4 < strSvcPath.Length))
                            {
                                strParts = new String[]{strSvcPath.Substring(0,nExe + 4)};
                            }
                        }
                        if((strParts != null) && (strParts.Length > 0))
                        {
                            strPath = strParts[0];
                            Boolean bFound = false;
                            if(
                                strExecutable.Equals(strPath, StringComparison.OrdinalIgnoreCase) ||
                                strShortExecutable.Equals(strPath, StringComparison.OrdinalIgnoreCase)
                            )
                            {
                                strServiceName = oInfo.Name;
                                bFound = true;
                            }
                            else if(bTryShortPath)
                            {
                                // A return of 0 means the service path could not be converted, for
                                // example because the file is missing, so no match is made.
                                if((GetShortPathName(strPath, strShortPath, 256) > 0) &&
                                    strShortExecutable.Equals(strShortPath.ToString(), StringComparison.OrdinalIgnoreCase))
                                {
                                    strServiceName = oInfo.Name;
                                    bFound = true;
                                }
                            }
                            if(bFound)
                            {
                                // Returns true on the first match whatever StopService reports.
                                // The caller learns about the stop only through bAlreadyStopped.
                                StopService(oInfo.Name, ref bAlreadyStopped);
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public Boolean StartService(String strServiceName, ref Boolean bAlreadyStarted)
        {
            using(ServiceController oService = new ServiceController(strServiceName))
            {
                return(StartService(oService, ref bAlreadyStarted));
            }
        }

        /// <summary>
        /// Running, StartPending, ContinuePending and PausePending count as already started and
        /// return true without acting. From Stopped it starts the service and waits up to two
        /// minutes for Running. Paused or StopPending return false and leave bAlreadyStarted
        /// unchanged.
        /// </summary>
        private Boolean StartService(ServiceController oService, ref Boolean bAlreadyStarted)
        {
            Boolean bRtn = false;
            if(oService != null)
            {
                // Refresh so Status is read from the service now rather than from a cached value.
                oService.Refresh();
                if(
                    (oService.Status == ServiceControllerStatus.Running) ||
                    (oService.Status == ServiceControllerStatus.StartPending) ||
                    (oService.Status == ServiceControllerStatus.ContinuePending) ||
                    (oService.Status == ServiceControllerStatus.PausePending)
                )
                {
                    bAlreadyStarted = true;
                    bRtn = true;
                }
                else if(oService.Status == ServiceControllerStatus.Stopped)
                {
                    bAlreadyStarted = false;
                    // Start is outside the try, so its exceptions reach the caller. Only a timeout
                    // in the wait is absorbed, leaving the result false.
                    oService.Start();

                    try
                    {
                        oService.WaitForStatus(ServiceControllerStatus.Running,
                            new TimeSpan(0, 2, 0));
                        bRtn = true;
                    }
                    catch (System.ServiceProcess.TimeoutException)
                    {
                    }
                }
            }
            return bRtn;
        }

        public Boolean StopService(String strServiceName, ref Boolean bAlreadyStopped)
        {
            using(ServiceController oService = new ServiceController(strServiceName))
            {
                return StopService(oService, ref bAlreadyStopped);
            }
        }

        /// <summary>
        /// Returns true if the service is already Stopped, or if it stops within two minutes. If
        /// the service does not accept a stop, it returns false and bAlreadyStopped stays as the
        /// caller set it.
        /// </summary>
        private Boolean StopService(ServiceController oService, ref Boolean bAlreadyStopped)
        {
            Boolean bRtn = false;
            if(oService != null)
            {
                oService.Refresh();
                if(oService.Status == ServiceControllerStatus.Stopped)
                {
                    bAlreadyStopped = true;
                    bRtn = true;
                }
                else if(oService.CanStop)
                {
                    bAlreadyStopped = false;
                    oService.Stop();

                    try
                    {
                        oService.WaitForStatus(ServiceControllerStatus.Stopped,
                            new TimeSpan(0, 2, 0));
                        // Refreshes again after the wait and confirms Stopped before reporting
                        // success.
                        oService.Refresh();
                        if(oService.Status == ServiceControllerStatus.Stopped)
                        {
                            bRtn = true;
                        }
                    }
                    catch (System.ServiceProcess.TimeoutException)
                    {

                    }
                }
            }
            return bRtn;
        }

        /// <summary>
        /// Loads the Win32_Service object for the controller's service name and copies its
        /// properties. String and Boolean values pass through ToStringOrDefault; Booleans then go
        /// through Convert.ToBoolean, which accepts "True"/"False".
        /// </summary>
        public DorvolinWin32Service GetServiceInfo(ServiceController oSvc)
        {
            DorvolinWin32Service oRtn = null;
            using(
                ManagementObject oSvcMgr = new ManagementObject("Win32_Service.Name='" + oSvc.ServiceName.Replace("\\", "\\\\").Replace("'", "\\'") + "'")
            )
            {
                oSvcMgr.Get();
                oRtn = new DorvolinWin32Service(oSvc.ServiceName);
                oRtn.PathName = ToStringOrDefault(oSvcMgr.GetPropertyValue("PathName"), "");
                oRtn.StartMode = ToStringOrDefault(oSvcMgr.GetPropertyValue("StartMode"), "");
                oRtn.AcceptPause = Convert.ToBoolean(ToStringOrDefault(oSvcMgr.GetPropertyValue("AcceptPause"), "false"));
                oRtn.AcceptStop = Convert.ToBoolean(ToStringOrDefault(oSvcMgr.GetPropertyValue("AcceptStop"), "false"));
                oRtn.DisplayName = ToStringOrDefault(oSvcMgr.GetPropertyValue("DisplayName"), "");
                oRtn.Description = ToStringOrDefault(oSvcMgr.GetPropertyValue("Description"), "");
                oRtn.DesktopInteract = Convert.ToBoolean(ToStringOrDefault(oSvcMgr.GetPropertyValue("DesktopInteract"), "false"));
                // These direct unboxing casts need the property to hold a boxed UInt32. Unlike the
                // string fields, they have no default.
                oRtn.ExitCode = (UInt32)oSvcMgr.GetPropertyValue("ExitCode");
                oRtn.ProcessID = (UInt32)oSvcMgr.GetPropertyValue("ProcessID");
                oRtn.ServiceType = ToStringOrDefault(oSvcMgr.GetPropertyValue("ServiceType"), "");
                oRtn.Started = Convert.ToBoolean(ToStringOrDefault(oSvcMgr.GetPropertyValue("Started"), "false"));
                oRtn.StartMode = ToStringOrDefault(oSvcMgr.GetPropertyValue("StartMode"), "");
                oRtn.StartName = ToStringOrDefault(oSvcMgr.GetPropertyValue("StartName"), "");
                oRtn.State = ToStringOrDefault(oSvcMgr.GetPropertyValue("State"), "");
                oRtn.Status = ToStringOrDefault(oSvcMgr.GetPropertyValue("Status"), "");
                // SystemName falls back to the local machine name when WMI returns null.
                oRtn.SystemName = ToStringOrDefault(oSvcMgr.GetPropertyValue("SystemName"), Environment.MachineName);
                oRtn.WaitHint = (UInt32)oSvcMgr.GetPropertyValue("WaitHint");
            }
            return oRtn;
        }

        /// <summary>
        /// A null input returns strDefault as given. Otherwise the value's text loses all leading
        /// and trailing double quotes and spaces, so "\"C:\x.exe\"" becomes C:\x.exe.
        /// </summary>
        private String ToStringOrDefault(Object obj, String strDefault)
        {
            String strRtn = strDefault;
            if(obj != null)
            {
                strRtn = obj.ToString();
                strRtn = strRtn.Trim("\" ".ToCharArray());
            }
            return strRtn;
        }

        private const Int32 cm_AUTOMATIC_START = 2;
        private const Int32 cm_MANUAL_START = 3;
        private const Int32 cm_DISABLED_START = 4;
    }
}
