using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using System.Resources;
using ScannerConfigUI.Properties;

namespace ScannerConfigUI
{
    /// <summary>
    /// Utility class of ScannerConfigUI
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Buffer size for window text and module name. Longer text comes back cut to 259
        /// characters plus the terminator.
        /// </summary>
        public const int MAX_PATH = 260;

        private static ProcessMutex m_appMutex;                             //! Application process mutex
        private static ProcessMutex m_groupMutex;                           //! Application group process mutex

        /// <summary>
        /// Bring the specified window into the foreground and activates the window. 
        /// </summary>
        [DllImport("USER32.DLL", EntryPoint = "SetForegroundWindow")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern IntPtr SetForegroundWindow(IntPtr WndHandle);

        /// <summary>
        /// Brings the specified window to the top of the Z order.
        /// </summary>
        [DllImport("user32", EntryPoint = "BringWindowToTop")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern int BringWindowToTop(IntPtr WndHandle);

        /// <summary>
        /// Return the handle of the foreground window 
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Retrieves a handle to a window that has the specified relationship 
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindow")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern IntPtr GetWindow(IntPtr WndHandle, uint cmd);

        /// <summary>
        /// Copies the text of the specified window's title bar into a buffer 
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowText")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern IntPtr WinGetWindowText(IntPtr WndHandle, StringBuilder sbText, int nMaxCount);

        /// <summary>
        /// Retrieves the identifier of the process that created the window 
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern IntPtr GetWindowThreadProcessId(IntPtr hWnd, ref int process_id);

        /// <summary>
        /// Retrieve the name of the module associated with the specified window handle 
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowModuleFileName")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern void WinGetWindowModuleFileName(IntPtr hWnd, StringBuilder sbFileName, int max);

        /// <summary>
        /// Get the text of the specified window's title bar 
        /// </summary>
        public static string GetWindowText(IntPtr hWnd)
        {
            StringBuilder sbText = new StringBuilder(MAX_PATH);
            WinGetWindowText(hWnd, sbText, MAX_PATH);
            return sbText.ToString();
        }

        /// <summary>
        ///  Get the name of the module associated with the specified window handle 
        /// </summary>
        private static string GetWindowModuleFileName(IntPtr hWnd)
        {
            StringBuilder sbFileName = new StringBuilder(MAX_PATH);
            WinGetWindowModuleFileName(hWnd, sbFileName, MAX_PATH);
            return sbFileName.ToString();
        }

        /// <summary>
        /// Check if application already running by checking the mutex associated with specific application.
        /// </summary>
        public static bool ApplicationRunning()
        {
            return (ApplicationRunning(null));
        }

        /// <summary>
        /// True when FindApplicationRunning finds a holder. That call also raises the window or
        /// shows a message, so this is not a silent check.
        /// </summary>
        public static bool ApplicationRunning(string appGroupName)
        {
            return (FindApplicationRunning(appGroupName) != null);
        }

        /// <summary>
        /// Check if application(s) currently running by checking the mutex associated with specific application and its group
        /// </summary>
        public static Process FindApplicationRunning()
        {
            return (FindApplicationRunning(null));
        }

        /// <summary>
        /// Returns the process holding this program's mutex. If there is none and appGroupName is
        /// given, it returns the process holding the group mutex instead. Returns null when neither
        /// is held. A found process is always shown to the user, either by raising its window or
        /// with a message box.
        /// </summary>
        public static Process FindApplicationRunning(string appGroupName)
        {
            // The mutex name uses only the executable's file name. The same file run from another
            // folder therefore counts as running, but a renamed copy does not.
            string appFile = Path.GetFileName(Application.ExecutablePath);
            string appName = "";
            IntPtr hWnd = IntPtr.Zero;

            // Check for same process
            if (m_appMutex == null)
            {
                // Created on the first call and kept until Dispose, so later calls reuse it.
                m_appMutex = new ProcessMutex("GaltarixVRS" + appFile);
            }

            Process process = m_appMutex.GetHoldingProcess();

            if (process != null)
            {
                hWnd = FindWindow(process);
                // Uses the window title when a window was found, else the process name.
                appName = GetAppName(hWnd, process);
                if (hWnd != IntPtr.Zero)
                {
                    // This program is already running with a window, so raise it without a
                    // message.
                    SetForegroundWindow(hWnd);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(null,
                       string.Format(Resources.Info_Admin_AppRunning, appName),
                       Resources.Info_Admin_AppRunningCaption,
                       System.Windows.Forms.MessageBoxButtons.OK);
                }
            }
            else if (appGroupName != null)  // Check for application group mutex
            {
                // Checked only when this program itself was not found. The first call that gets
                // here fixes the group name, and later group names are ignored until Dispose.
                if (m_groupMutex == null)
                {
                    m_groupMutex = new ProcessMutex("GaltarixVRSGroup" + appGroupName);
                }

                process = m_groupMutex.GetHoldingProcess();
                if (process != null)
                {
                    hWnd = FindWindow(process);
                    appName = GetAppName(hWnd, process);
                    if (hWnd != IntPtr.Zero)
                    {
                        // The other program's window owns the box, so the box appears over that
                        // program.
                        System.Windows.Forms.MessageBox.Show(new Win32Window(hWnd),
                            string.Format(Resources.Info_Admin_AppRunningWindow, appName),
                            Resources.Info_Admin_AppRunningCaption,
                            System.Windows.Forms.MessageBoxButtons.OK);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(null,
                           string.Format(Resources.Info_Admin_AppRunning, appName),
                           Resources.Info_Admin_AppRunningCaption,
                           System.Windows.Forms.MessageBoxButtons.OK);
                    }

                    // Release mutex even though it still owns by application(s) running
                    m_appMutex.Release();
                }
            }
            return process;
        }

        /// <summary>
        /// Close application mutex.
        /// </summary>
        public static void Dispose()
        {
            // Both fields are cleared, so Dispose may be called twice and a later check creates
            // fresh mutexes.
            if (m_groupMutex != null)
            {
                m_groupMutex.Dispose();
                m_groupMutex = null;
            }
            if (m_appMutex != null)
            {
                m_appMutex.Dispose();
                m_appMutex = null;
            }
        }

        /// <summary>
        /// Return valid window handle if found
        /// </summary>
        public static IntPtr FindWindow(Process process)
        {
            // Walks top-level windows from the foreground window down the Z order. Returns the
            // first window whose process id matches, or zero when none does.
            IntPtr retHandle = GetForegroundWindow();
            int procId = 0;

            while (retHandle != IntPtr.Zero)
            {
                // GetWindowThreadProcessId returns zero for an invalid handle, and procId is then
                // not compared.
                if ((GetWindowThreadProcessId(retHandle, ref procId) != IntPtr.Zero) &&
                    (procId == process.Id))
                {
                    return retHandle;
                }

                retHandle = GetWindow(retHandle, 2);  // Get window that has Relation Code = Next
            }
            return IntPtr.Zero;
        }

        private static string GetAppName(IntPtr hWnd, Process process)
        {
            string appName = "";

            if (hWnd != IntPtr.Zero)
            {
                appName = Utility.GetWindowText(hWnd);
            }
            else
            {
                // ProcessName throws once the process has exited, and the message then shows an
                // empty name.
                try
                {
                    appName = process.ProcessName;
                }
                catch
                {
                    appName = "";
                }
            }
            return appName;
        }

        /// <summary>
        /// A dummy class that simply wraps an HWND
        /// </summary>
        public class Win32Window : IWin32Window
        {
            /// <summary>
            /// Lets a raw window handle, here one from another process, act as the owner for
            /// MessageBox.Show.
            /// </summary>
            private IntPtr m_hWnd;
            public Win32Window(IntPtr hWnd)
            {
                m_hWnd = hWnd;
            }

            public IntPtr Handle
            {
                get { return m_hWnd; }
            }
        }
    }
}
