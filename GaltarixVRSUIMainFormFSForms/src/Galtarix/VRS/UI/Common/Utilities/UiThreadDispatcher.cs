using System;
using System.Threading;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.Utilities
{
    /// <summary>
    /// Runs code on the UI thread of the console: made on that thread, it posts what other threads
    /// give it through the thread's WinForms synchronization context, and runs at once what the UI
    /// thread itself gives it. It does not depend on any window's handle (on Mono the main window's
    /// handle is re-created when its taskbar button changes, and a window without a handle cannot
    /// BeginInvoke).
    /// </summary>
    internal sealed class UiThreadDispatcher
    {
        private readonly SynchronizationContext m_context;
        private readonly Thread m_thread;

        /// <summary>Call on the UI thread.</summary>
        public UiThreadDispatcher()
        {
            m_thread = Thread.CurrentThread;
            m_context = SynchronizationContext.Current as WindowsFormsSynchronizationContext;
            if (m_context == null)
            {
                m_context = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(m_context);
            }
        }

        public bool IsUiThread
        {
            get { return Thread.CurrentThread == m_thread; }
        }

        /// <summary>Runs the action on the UI thread: at once there, else posted (in order).</summary>
        public void Run(Action action)
        {
            if (IsUiThread)
                action();
            else
                Post(action);
        }

        /// <summary>Posts the action to the UI thread, also from the UI thread itself (it runs later).</summary>
        public void Post(Action action)
        {
            m_context.Post(state => Guard(action), null);
        }

        private void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().Log(this, ex, LogLevel.Error);
                throw;
            }
        }
    }
}
