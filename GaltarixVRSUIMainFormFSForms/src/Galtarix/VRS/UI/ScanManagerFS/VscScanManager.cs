using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Scanning;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.ScanManagerFS.Enumeration;
using Galtarix.VRS.UI.ScanManagerFS.EventArguments;

namespace Galtarix.VRS.UI.ScanManagerFS
{
    /// <summary>
    /// The console's scanner: it reserves one scanner of the device list (the toolkit's simulated
    /// scanner, which feeds the hopper folder's images), gives its capabilities to the scan
    /// settings, and scans with the settings' values.
    /// <para>
    /// Threading: the manager is made and called on the UI thread. The scanner works on its own
    /// thread: each sheet is first given to SheetScanned there (the document manager writes the
    /// page files without holding up the UI), then NewSheetAvailable, ScanError and ScanCompleted
    /// are posted to the UI thread and raised there, in the scanner's order (ScanCompleted last,
    /// once per scan).
    /// </para>
    /// </summary>
    public class VscScanManager
    {
        private readonly object m_sync = new object();
        private SimulatedScanner m_scanner;
        private ScanSettings m_scanSettings;
        private Control m_owner;
        private volatile ScanStatusEnum m_status = ScanStatusEnum.NoConnect;
        private int m_sheetNumber;

        private readonly UiThreadDispatcher m_ui = new UiThreadDispatcher();

        /// <summary>Raised on the UI thread for each sheet, after SheetScanned.</summary>
        public event EventHandler<NewSheetAvailableEventArgs> NewSheetAvailable;

        /// <summary>Raised on the scanner's thread for each sheet, before NewSheetAvailable; the receiver owns the sheet's images.</summary>
        public event EventHandler<NewSheetAvailableEventArgs> SheetScanned;
        public event EventHandler<ScanErrorArgs> ScanError;
        public event EventHandler<Galtarix.VRS.UI.ScanManagerFS.EventArguments.ScanCompletedEventArgs> ScanCompleted;

        /// <summary>The calling application's name, as the toolkit logs it.</summary>
        public string ApplicationId { get; private set; }

        public string ApplicationName { get; private set; }

        public string LogFolder { get; private set; }

        public string ImageFolder { get; private set; }

        /// <summary>
        /// Prepares the manager: the toolkit's log and image folders are made (a name written with
        /// backslashes is taken as a relative path of folders).
        /// </summary>
        public void Initialize(string applicationId, Control owner, string logFolder, string applicationName, string imageFolder)
        {
            ApplicationId = applicationId;
            m_owner = owner;
            ApplicationName = applicationName;
            LogFolder = NormalizeFolder(logFolder);
            ImageFolder = NormalizeFolder(imageFolder);
            foreach (string folder in new[] { LogFolder, ImageFolder })
            {
                try
                {
                    if (!string.IsNullOrEmpty(folder))
                        Directory.CreateDirectory(folder);
                }
                catch (Exception ex)
                {
                    Log("Cannot make " + folder + ": " + ex.Message, LogLevel.Error);
                }
            }
            Log("Scan manager initialized for " + applicationId, LogLevel.Info);
        }

        /// <summary>The settings scans use; the reserved scanner's capabilities are given to them.</summary>
        public ScanSettings ScanSettings
        {
            get { return m_scanSettings; }
            set
            {
                m_scanSettings = value;
                if (m_scanSettings != null && m_scanner != null)
                    m_scanSettings.ApplyCapabilities(m_scanner.Capabilities);
            }
        }

        public ScanStatusEnum Status
        {
            get { return m_status; }
        }

        /// <summary>The reserved scanner's name; null when none is reserved.</summary>
        public string ScannerName
        {
            get { lock (m_sync) return m_scanner == null ? null : m_scanner.Name; }
        }

        /// <summary>The reserved scanner's hopper folder; null when none is reserved.</summary>
        public string HopperFolder
        {
            get { lock (m_sync) return m_scanner == null ? null : m_scanner.HopperFolder; }
        }

        public bool IsScanning
        {
            get { return m_status == ScanStatusEnum.Scanning || m_status == ScanStatusEnum.Stopping; }
        }

        /// <summary>The installed scanners of the device list, by name.</summary>
        public IList<string> GetAvailableScanners()
        {
            List<string> names = new List<string>();
            foreach (ScannerInfo info in DeviceList.Read())
                if (info.Installed)
                    names.Add(info.Name);
            return names;
        }

        /// <summary>
        /// Reserves the scanner of that name without asking the user (releasing the one reserved
        /// before); true when it is reserved. On failure the scanner reserved before stays.
        /// </summary>
        public bool SelectScannerSilent(string scannerId)
        {
            if (string.IsNullOrWhiteSpace(scannerId) || IsScanning)
                return false;
            SimulatedScanner scanner;
            try
            {
                scanner = SimulatedScanner.Open(scannerId.Trim());
            }
            catch (ScannerException ex)
            {
                Log("Cannot reserve the scanner " + scannerId + ": " + ex.KerrCode + " - " + ex.Message, LogLevel.Error);
                return false;
            }
            catch (Exception ex)
            {
                Log("Cannot reserve the scanner " + scannerId + ": " + ex.Message, LogLevel.Error);
                return false;
            }
            SimulatedScanner old;
            lock (m_sync)
            {
                old = m_scanner;
                m_scanner = scanner;
                m_scanner.SheetScanned += Scanner_SheetScanned;
                m_scanner.ScanError += Scanner_ScanError;
                m_scanner.ScanCompleted += Scanner_ScanCompleted;
                m_status = ScanStatusEnum.Ready;
            }
            if (old != null)
                Release(old);
            if (m_scanSettings != null)
                m_scanSettings.ApplyCapabilities(scanner.Capabilities);
            Log("Scanner reserved: " + scanner.Name + " (hopper " + scanner.HopperFolder + ")", LogLevel.Info);
            return true;
        }

        /// <summary>
        /// Starts a scan of one sheet or of every sheet in the feeder with the scan settings; it
        /// runs on the scanner's thread and this returns at once. False when no scanner is
        /// reserved, one is scanning, or the scanner refuses the settings (then ScanError and
        /// ScanCompleted are raised, as for a scan that failed at once).
        /// </summary>
        public bool StartScan(bool scanOne)
        {
            SimulatedScanner scanner;
            lock (m_sync)
            {
                scanner = m_scanner;
                if (scanner == null || IsScanning)
                    return false;
                m_status = ScanStatusEnum.Scanning;
                m_sheetNumber = 0;
            }
            ScanSettings settings = m_scanSettings ?? new ScanSettings();
            try
            {
                scanner.StartScan(settings.ToScanParameters(scanOne));
                Log("Scan started: " + (scanOne ? "one sheet" : "all sheets"), LogLevel.Info);
                return true;
            }
            catch (Exception ex)
            {
                m_status = ScanStatusEnum.Ready;
                Log("The scan cannot start: " + ex.Message, LogLevel.Error);
                RaiseScanError(new ScanErrorArgs(KerrCodes.DeviceError, ex.Message));
                RaiseScanCompleted(new Galtarix.VRS.UI.ScanManagerFS.EventArguments.ScanCompletedEventArgs(0, false, KerrCodes.DeviceError));
                return false;
            }
        }

        /// <summary>Asks the running scan to stop after the current sheet.</summary>
        public void StopScan()
        {
            SimulatedScanner scanner;
            lock (m_sync)
            {
                scanner = m_scanner;
                if (scanner == null || m_status != ScanStatusEnum.Scanning)
                    return;
                m_status = ScanStatusEnum.Stopping;
            }
            scanner.Stop();
            Log("Scan stop asked for", LogLevel.Info);
        }

        /// <summary>The reserved scanner's own settings dialog (nothing without a scanner or while it scans).</summary>
        public DialogResult ShowAdvancedScannerDialog()
        {
            SimulatedScanner scanner;
            lock (m_sync)
                scanner = m_scanner;
            if (scanner == null || IsScanning)
                return DialogResult.None;
            return scanner.ShowAdvancedDialog(m_owner == null ? null : m_owner.FindForm());
        }

        /// <summary>Releases the scanner (stopping a scan and waiting for it).</summary>
        public void Exit()
        {
            SimulatedScanner scanner;
            lock (m_sync)
            {
                scanner = m_scanner;
                m_scanner = null;
                m_status = ScanStatusEnum.NoConnect;
            }
            if (scanner != null)
                Release(scanner);
        }

        // ------------------------------------------------------------------ the scanner's events (worker thread)

        private void Scanner_SheetScanned(object sender, SheetEventArgs e)
        {
            int number;
            lock (m_sync)
                number = ++m_sheetNumber;
            NewSheetAvailableEventArgs args = new NewSheetAvailableEventArgs(e.Sheet, number);
            EventHandler<NewSheetAvailableEventArgs> worker = SheetScanned;
            if (worker == null)
                e.Sheet.Dispose();
            else
                Deliver(worker, args, "A sheet receiver");
            if (args.Rejected)
            {
                Log("Sheet " + number + " was not kept", LogLevel.Info);
                return;
            }
            m_ui.Post(() =>
            {
                EventHandler<NewSheetAvailableEventArgs> handler = NewSheetAvailable;
                if (handler != null)
                    Deliver(handler, args, "A sheet receiver");
            });
        }

        private void Deliver(EventHandler<NewSheetAvailableEventArgs> handlers, NewSheetAvailableEventArgs args, string what)
        {
            foreach (EventHandler<NewSheetAvailableEventArgs> receiver in handlers.GetInvocationList())
            {
                try
                {
                    receiver(this, args);
                }
                catch (Exception ex)
                {
                    Log(what + " failed: " + ex, LogLevel.Error);
                }
            }
        }

        private void Scanner_ScanError(object sender, ScanErrorArgs e)
        {
            Log("Scanner error " + e.KerrCode + ": " + e.Message, LogLevel.Error);
            RaiseScanError(e);
        }

        private void Scanner_ScanCompleted(object sender, Galtarix.Eclipse.Toolkit.Scanning.ScanCompletedEventArgs e)
        {
            lock (m_sync)
                if (m_scanner == sender)
                    m_status = ScanStatusEnum.Ready;
            Log(string.Format("Scan ended: {0} sheet(s){1}{2}", e.Sheets, e.Stopped ? ", stopped" : string.Empty,
                              e.KerrCode != 0 ? ", error " + e.KerrCode : string.Empty), LogLevel.Info);
            RaiseScanCompleted(new Galtarix.VRS.UI.ScanManagerFS.EventArguments.ScanCompletedEventArgs(e.Sheets, e.Stopped, e.KerrCode));
        }

        private void RaiseScanError(ScanErrorArgs e)
        {
            m_ui.Run(() =>
            {
                EventHandler<ScanErrorArgs> handler = ScanError;
                if (handler == null)
                    return;
                try
                {
                    handler(this, e);
                }
                catch (Exception ex)
                {
                    Log("A scan error receiver failed: " + ex, LogLevel.Error);
                }
            });
        }

        private void RaiseScanCompleted(Galtarix.VRS.UI.ScanManagerFS.EventArguments.ScanCompletedEventArgs e)
        {
            // Posted also from the UI thread (a scan that could not start), so that the scan's
            // state change comes after the command that started it.
            m_ui.Post(() =>
            {
                EventHandler<Galtarix.VRS.UI.ScanManagerFS.EventArguments.ScanCompletedEventArgs> handler = ScanCompleted;
                if (handler == null)
                    return;
                try
                {
                    handler(this, e);
                }
                catch (Exception ex)
                {
                    Log("A scan end receiver failed: " + ex, LogLevel.Error);
                }
            });
        }

        private void Release(SimulatedScanner scanner)
        {
            scanner.SheetScanned -= Scanner_SheetScanned;
            scanner.ScanError -= Scanner_ScanError;
            scanner.ScanCompleted -= Scanner_ScanCompleted;
            try
            {
                scanner.Close();
            }
            catch (Exception ex)
            {
                Log("Closing the scanner failed: " + ex.Message, LogLevel.Error);
            }
        }

        private static string NormalizeFolder(string folder)
        {
            if (string.IsNullOrEmpty(folder))
                return folder;
            return folder.Replace('\\', Path.DirectorySeparatorChar);
        }

        private void Log(string message, LogLevel level)
        {
            LogManager.GetInstance().Log(this, message, level);
        }
    }
}
