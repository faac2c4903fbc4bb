/*
 * Runs an external program with a given working directory, arguments and window style, and waits a
 * bounded time for it to exit. The constructors only store settings. LaunchCommand starts the
 * process and keeps its Process object in a field, which Dispose later closes. The short
 * constructor uses a normal window and a 30000 ms timeout.
 */
using System;
using System.Diagnostics;

namespace VRSInstallUtil
{
    internal class CommandLauncher: IDisposable
    {
        private Process m_oProcess;
        private ProcessStartInfo m_oStartInfo;

        private string m_strExecutable;
        private string m_strWorkingDir;
        private string m_strArguments;
        private ProcessWindowStyle m_eWindowStyle;
        /// <summary>
        /// Timeout in milliseconds passed to WaitForExit.
        /// </summary>
        private int m_nTimeout;
        private bool m_bDisposed;

        public CommandLauncher(string strExecutable, string strWorkingDir, string strArguments): this(
            strExecutable,
            strWorkingDir,
            strArguments,
            ProcessWindowStyle.Normal,
            30000)
        {
            
        }

        public CommandLauncher(string strExecutable, string strWorkingDir, string strArguments, ProcessWindowStyle eWindowStyle, int nTimeout)
        {
            m_strExecutable = strExecutable;
            m_strWorkingDir = strWorkingDir;
            m_strArguments = strArguments;
            m_eWindowStyle = eWindowStyle;
            m_nTimeout = nTimeout;
        }

        /// <summary>
        /// Returns the exit code when the process ends within the timeout, and -1 otherwise,
        /// whether it timed out or failed to start. -1 can also be a real exit code, so
        /// bProcessExited and strError tell the cases apart. strError is set only when an exception
        /// occurs.
        /// </summary>
        public int LaunchCommand(ref string strError, ref bool bProcessExited)
        {
            int nRet = -1;

            m_oStartInfo = new ProcessStartInfo(m_strExecutable);

            m_oStartInfo.WindowStyle = m_eWindowStyle;
            m_oStartInfo.WorkingDirectory = m_strWorkingDir;
            m_oStartInfo.Arguments = m_strArguments;
            try
            {
                m_oProcess = Process.Start(m_oStartInfo);

                m_oProcess.Refresh();

                // WaitForExit returns false on timeout. The process is not killed here and keeps
                // running.
                bProcessExited = m_oProcess.WaitForExit(m_nTimeout);

                if(bProcessExited)
                {
                    nRet = m_oProcess.ExitCode;
                }
            }
            catch(Exception ex)
            {
                // Error text is the exception message followed by its stack trace on a new line.
                strError = String.Format("{0}\r\n{1}",ex.Message, ex.StackTrace);
            }

            return nRet;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes the Process handle at most once. Close frees the handle but does not end a
        /// still-running process.
        /// </summary>
        protected void Dispose(bool bDisposing)
        {
            if(!m_bDisposed)
            {
                if(m_oProcess != null)
                {
                    m_oProcess.Close();
                }
                m_oProcess = null;
                m_bDisposed = true;
            }
        }

        #endregion
    }
}
