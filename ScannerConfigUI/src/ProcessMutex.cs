using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;

namespace ScannerConfigUI
{
	/// <summary>
	/// Cross-process lock on a named system mutex; the holder's process id is stored under HKCU so
	/// others can report who holds it.
	/// </summary>
	public class ProcessMutex : IDisposable
	{
		// Registry path where the id of the process holding each mutex is written
		const string m_cRegPath = "SOFTWARE\\Galtarix\\Condor\\ProcessMutexs";

		Mutex m_mutex;
		bool m_bHaveMutex;
		string m_name;

		/// <summary>
		/// Creates a new instance of the ProcessMutex class.
		/// </summary>
		/// <param name="name">The name of mutex to create, need not be unique.</param>
		public ProcessMutex(string name)
		{
			m_mutex = new Mutex(false, name); ;
			m_name = name;
		}

		/// <summary>
		/// Tries to acquire the mutex. If another process holds it, that process is returned; otherwise this process takes the mutex, waiting up to a second for it.
		/// </summary>
		/// <returns>The process holding the mutex, or null if this process holds it.</returns>
		public Process GetHoldingProcess()
		{
			if (m_bHaveMutex)
				return null;
			RegistryKey mutexKey = Registry.CurrentUser.CreateSubKey(m_cRegPath);
			Process thisProcess = Process.GetCurrentProcess();
			// Non-blocking test first. If it fails, a recorded id names the holder; without one,
			// the holder may not have written it yet, hence the one-second wait.
			if (!m_mutex.WaitOne(0, false))
			{
				Process holding = GetHoldingProcess(mutexKey); // Get the process that is currently holding the mutex
				if (holding != null)
					return holding; // The mutex is being held
				if (!m_mutex.WaitOne(1000, false)) // No process id is written yet; wait a second for the mutex
				{
					holding = GetHoldingProcess(mutexKey);
					// The mutex was not acquired: the holder whose id is now written is returned,
					// or this process when none is.
					if (holding == null) // The other process did not write an id
						return thisProcess;
					return holding;
				}
			}
			// Stored as an int, which GetHoldingProcess(key) casts back.
			mutexKey.SetValue(m_name, thisProcess.Id);
			m_bHaveMutex = true;

			return null; // This process should hold mutex
		}

		/// <summary>
		/// Releases the mutex. A use case could be a thin client that does not copy the files unless another has, that client can release the mutex while the files are copied and then reacquire it to keep the settings file from being written out.
		/// </summary>
		public void Release()
		{
			if (m_bHaveMutex)
			{
				RegistryKey mutexKey = Registry.CurrentUser.CreateSubKey(m_cRegPath);
				// The value is removed before the mutex is released, so a process acquiring next
				// cannot have its freshly written id deleted.
				mutexKey.DeleteValue(m_name);
				m_mutex.ReleaseMutex();
				m_bHaveMutex = false;
			}
		}

		Process GetHoldingProcess(RegistryKey mutexKey)
		{
			Object id = mutexKey.GetValue(m_name);
			if (id != null)
				return Process.GetProcessById((int)id);
			return null;
		}

		#region IDisposable Members

		public void Dispose()
		{
			if (m_mutex != null)
			{
				if (m_bHaveMutex)
				{
					RegistryKey mutexKey = Registry.CurrentUser.CreateSubKey(m_cRegPath);
					mutexKey.DeleteValue(m_name);
					m_mutex.ReleaseMutex();
				}
				m_mutex.Close();
				m_mutex = null;
			}
		}

		#endregion

		~ProcessMutex()
		{
			Dispose();
		}

	}
}
