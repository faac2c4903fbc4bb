using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.FSC.Shared;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.DocumentManagerFS;
using Galtarix.VRS.UI.ScanManagerFS;
using Galtarix.VRS.UI.ScanManagerFS.EventArguments;
using GaltarixVRS.Common;
using GaltarixVRS.Common.UI;

namespace Galtarix.VRS.UI.CommandsManagerFS
{
    /// <summary>A change of the console's state.</summary>
    public class ApplicationStateChangedEventArgs : EventArgs
    {
        public ApplicationStateChangedEventArgs(ApplicationState oldState, ApplicationState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public ApplicationState OldState { get; private set; }

        public ApplicationState NewState { get; private set; }
    }

    /// <summary>
    /// The console's commands and its state machine.
    /// <para>
    /// States: NoApplicationState (before InitializeUIsState) → NoScanner. Reserving the scanner the
    /// admin services name at start: ScanPending → (ScanAll) Scanning. A scan: Scanning →
    /// ScannerSelected when the scanner ends it (all sheets fed, one sheet for Scan One, Stop, the
    /// demo limit or an error). Select Scanner: SelectScanner → ScannerSelected (a scanner is
    /// reserved) or NoScanner. Import: ImportPending while the files are read → back to
    /// ScannerSelected or NoScanner. Save: Saving → (SaveCompletedOrCancelled) the state before
    /// it. AppDesignMode: the window closes (no scanner at start).
    /// </para>
    /// <para>
    /// Threading: Commands is made and its commands are called on the UI thread, and
    /// ApplicationStateChanged is raised on it: at once for a change made there; the end of a
    /// scan (the scan manager raises ScanCompleted on the UI thread) and of an import (reported by
    /// the import's task) are posted to the UI thread through its synchronization context, so the
    /// state changes after the command that started them has returned.
    /// </para>
    /// </summary>
    public class Commands
    {
        public const string ScannerNameItemName = "barStaticItem_Statusbar_ScannerName";
        public const string LearnMoreAddress = "https://www.galtarix.com";
        public const string AdminConsoleProgram = "GaltarixVRSAdministrationConsole.exe";

        private readonly VscScanManager m_scanManager;
        private readonly DocumentManager m_documentManager;
        private readonly GaltarixRibbonStatusBar m_statusBar;
        private readonly object m_imageManager;
        private readonly Form m_owner;
        private readonly PrintManager m_printManager;
        private ApplicationState m_state = ApplicationState.NoApplicationState;
        private CancellationTokenSource m_importCancellation;
        private bool m_exited;
        private readonly UiThreadDispatcher m_ui = new UiThreadDispatcher();

        public event EventHandler<ApplicationStateChangedEventArgs> ApplicationStateChanged;

        public Commands(VscScanManager scanManager, DocumentManager documentManager, GaltarixRibbonStatusBar statusBar,
                        object imageManager, Form owner, PrintManager printManager)
        {
            m_scanManager = scanManager;
            m_documentManager = documentManager;
            m_statusBar = statusBar;
            m_imageManager = imageManager;
            m_owner = owner;
            m_printManager = printManager;
            if (m_scanManager != null)
                m_scanManager.ScanCompleted += ScanManager_ScanCompleted;
            if (m_statusBar != null)
                m_statusBar.ViewModeChanged += StatusBar_ViewModeChanged;
            CurrentTheme = string.Empty;
        }

        // ------------------------------------------------------------------ state

        public ApplicationState GetCurrentApplicationState()
        {
            return m_state;
        }

        /// <summary>Changes the state and raises ApplicationStateChanged (nothing for the same state).</summary>
        public void SetCurrentApplicationState(ApplicationState newState)
        {
            if (!m_ui.IsUiThread)
            {
                Post(() => SetCurrentApplicationState(newState));
                return;
            }
            ApplicationState oldState = m_state;
            if (oldState == newState)
                return;
            m_state = newState;
            LogManager.GetInstance().Log(this, "State " + oldState + " -> " + newState, LogLevel.Info);
            UpdateScannerName();
            EventHandler<ApplicationStateChangedEventArgs> handler = ApplicationStateChanged;
            if (handler != null)
                handler(this, new ApplicationStateChangedEventArgs(oldState, newState));
        }

        /// <summary>The first state: NoScanner (the window then reserves the scanner).</summary>
        public void InitializeUIsState()
        {
            SetCurrentApplicationState(m_scanManager != null && m_scanManager.ScannerName != null
                ? ApplicationState.ScannerSelected : ApplicationState.NoScanner);
        }

        /// <summary>The state to go back to when a scanner is (ScannerSelected) or is not (NoScanner) reserved.</summary>
        private ApplicationState IdleState
        {
            get { return m_scanManager != null && m_scanManager.ScannerName != null ? ApplicationState.ScannerSelected : ApplicationState.NoScanner; }
        }

        private bool IsIdle
        {
            get
            {
                return m_state == ApplicationState.NoScanner || m_state == ApplicationState.ScannerSelected ||
                       m_state == ApplicationState.ImageViewer || m_state == ApplicationState.NoApplicationState;
            }
        }

        // ------------------------------------------------------------------ scanning

        public bool CanScan()
        {
            return m_scanManager != null && m_scanManager.ScannerName != null && !m_scanManager.IsScanning &&
                   (m_state == ApplicationState.ScannerSelected || m_state == ApplicationState.ScanPending ||
                    m_state == ApplicationState.ImageViewer);
        }

        public void ScanOne()
        {
            StartScan(true);
        }

        public void ScanAll()
        {
            StartScan(false);
        }

        private void StartScan(bool scanOne)
        {
            if (!CanScan())
            {
                LogManager.GetInstance().Log(this, "No scan in state " + m_state, LogLevel.Info);
                return;
            }
            if (m_documentManager != null)
                m_documentManager.BeginBatch();
            SetCurrentApplicationState(ApplicationState.Scanning);
            // A scan that cannot start reports its error and its end like any other scan.
            m_scanManager.StartScan(scanOne);
        }

        public void StopScan()
        {
            if (m_scanManager != null && m_state == ApplicationState.Scanning)
                m_scanManager.StopScan();
        }

        /// <summary>Scanner's thread: the scan ended; the state goes back to ScannerSelected on the UI thread.</summary>
        private void ScanManager_ScanCompleted(object sender, Galtarix.VRS.UI.ScanManagerFS.EventArguments.ScanCompletedEventArgs e)
        {
            Post(() =>
            {
                if (m_state == ApplicationState.Scanning || m_state == ApplicationState.ScanPending)
                    SetCurrentApplicationState(IdleState);
            });
        }

        /// <summary>Stops the scan or the import before the window closes (it closes on the state change that follows).</summary>
        public void StopActionBeforeExit()
        {
            if (m_state == ApplicationState.Scanning)
                StopScan();
            else if ((m_state == ApplicationState.ImportPending || m_state == ApplicationState.Importing) && m_importCancellation != null)
                m_importCancellation.Cancel();
        }

        // ------------------------------------------------------------------ scanner

        /// <summary>Lets the user choose the scanner among the device list's installed scanners.</summary>
        public void ShowScannerSelection()
        {
            if (m_scanManager == null || !(IsIdle || m_state == ApplicationState.ScanPending))
                return;
            SetCurrentApplicationState(ApplicationState.SelectScanner);
            try
            {
                using (ScannerSelectionDialog dialog = new ScannerSelectionDialog(m_scanManager.GetAvailableScanners(), m_scanManager.ScannerName))
                {
                    if (dialog.ShowDialog(m_owner) == DialogResult.OK && !string.IsNullOrEmpty(dialog.SelectedScanner) &&
                        !string.Equals(dialog.SelectedScanner, m_scanManager.ScannerName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (!m_scanManager.SelectScannerSilent(dialog.SelectedScanner))
                            MsgBox.ShowError(m_owner, string.Format("The scanner {0} cannot be reserved.", dialog.SelectedScanner));
                    }
                }
            }
            finally
            {
                SetCurrentApplicationState(IdleState);
            }
        }

        // ------------------------------------------------------------------ import

        public bool CanOpen()
        {
            return IsIdle && (m_documentManager == null || m_documentManager.PageCount < DocumentManager.MaximumDemoPages);
        }

        /// <summary>Imports image files the user picks (ImportPending while they are read).</summary>
        public void Open()
        {
            if (!CanOpen() || m_documentManager == null)
                return;
            string[] files;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                dialog.Title = "Import";
                dialog.Filter = "Image files (*.tif;*.tiff;*.png;*.jpg;*.jpeg;*.bmp;*.gif)|*.tif;*.tiff;*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files (*.*)|*.*";
                if (dialog.ShowDialog(m_owner) != DialogResult.OK || dialog.FileNames.Length == 0)
                    return;
                files = dialog.FileNames;
            }
            Import(files);
        }

        /// <summary>Imports the files (ImportPending while they are read); the task ends with the pages added.</summary>
        public Task<int> Import(IList<string> files)
        {
            ApplicationState before = IdleState;
            m_importCancellation = new CancellationTokenSource();
            SetCurrentApplicationState(ApplicationState.ImportPending);
            Task<int> import = m_documentManager.Import(files, m_importCancellation.Token);
            import.ContinueWith(t => Post(() =>
            {
                if (m_state == ApplicationState.ImportPending || m_state == ApplicationState.Importing)
                    SetCurrentApplicationState(before);
            }), TaskScheduler.Default);
            return import;
        }

        // ------------------------------------------------------------------ pages

        public bool CanDelete()
        {
            return IsIdle && m_documentManager != null && m_documentManager.PagesToDelete(SingleImageShown).Count > 0;
        }

        public void Delete()
        {
            if (CanDelete())
                m_documentManager.Delete(SingleImageShown);
        }

        private bool CanNavigate
        {
            get { return (IsIdle || m_state == ApplicationState.AfterScan) && m_documentManager != null && m_documentManager.PageCount > 0; }
        }

        public bool CanFirstPage()
        {
            return CanNavigate && m_documentManager.CurrentPageNumber != 1;
        }

        public bool CanPreviousPage()
        {
            return CanNavigate && m_documentManager.CurrentPageNumber > 1;
        }

        public bool CanNextPage()
        {
            return CanNavigate && m_documentManager.CurrentPageNumber < m_documentManager.PageCount;
        }

        public bool CanLastPage()
        {
            return CanNavigate && m_documentManager.CurrentPageNumber != m_documentManager.PageCount;
        }

        public bool CanGotoPage()
        {
            return CanNavigate;
        }

        public void GotoFirstPage()
        {
            if (CanFirstPage())
                m_documentManager.GotoFirstPage();
        }

        public void GotoPreviousPage()
        {
            if (CanPreviousPage())
                m_documentManager.GotoPreviousPage();
        }

        public void GotoNextPage()
        {
            if (CanNextPage())
                m_documentManager.GotoNextPage();
        }

        public void GotoLastPage()
        {
            if (CanLastPage())
                m_documentManager.GotoLastPage();
        }

        /// <summary>The viewers' page keys: first, last, next or previous page; false for any other action.</summary>
        public bool HandlePageKey(KeyboardAction action)
        {
            switch (action)
            {
                case KeyboardAction.GotoBeginOfDocument:
                    GotoFirstPage();
                    return true;
                case KeyboardAction.GotoEndOfDocument:
                    GotoLastPage();
                    return true;
                case KeyboardAction.GotoNextPage:
                    GotoNextPage();
                    return true;
                case KeyboardAction.GotoPreviousPage:
                    GotoPreviousPage();
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Makes the page of that number (1-based) current; a number out of range is ignored.</summary>
        public void GotoPage(int pageNumber)
        {
            if (CanGotoPage() && m_documentManager.CanGoto(pageNumber))
                m_documentManager.GotoPage(pageNumber);
        }

        // ------------------------------------------------------------------ views (status bar)

        private bool SingleImageShown
        {
            get { return m_statusBar == null || m_statusBar.ViewMode == ViewModeEnum.SingleImage; }
        }

        private bool CanZoom
        {
            get { return CanNavigate && SingleImageShown && m_documentManager.CurrentPage != null; }
        }

        public bool CanFitPage() { return CanZoom; }

        public bool CanVerticalFit() { return CanZoom; }

        public bool CanHorizontalFit() { return CanZoom; }

        public bool CanFullSize() { return CanZoom; }

        public bool CanZoomOnRectangle() { return CanZoom; }

        public bool CanPan() { return CanZoom; }

        /// <summary>Shows the single page view.</summary>
        public void SwitchToSIV()
        {
            if (m_statusBar != null)
                m_statusBar.ViewMode = ViewModeEnum.SingleImage;
        }

        /// <summary>Shows the thumbnails.</summary>
        public void SwitchToThumbnail()
        {
            if (m_statusBar != null)
                m_statusBar.ViewMode = ViewModeEnum.Thumbnail;
        }

        private void StatusBar_ViewModeChanged(object sender, ViewModeChangedEventArgs e)
        {
            LogManager.GetInstance().Log(this, "View " + e.ViewMode, LogLevel.Debug);
        }

        /// <summary>The status bar shows the viewer's zoom mode (the fit buttons).</summary>
        public void UpdateZoomMode(ZoomMode zoomMode)
        {
            if (m_statusBar != null)
                m_statusBar.ShowZoomMode(zoomMode);
        }

        public void UpdateBandingMode(eBandingMode bandingMode)
        {
            BandingMode = bandingMode;
        }

        public eBandingMode BandingMode { get; private set; }

        /// <summary>The status bar's zoom value (the viewer's percent, or the thumbnail size).</summary>
        public void UpdateZoomTrack(int value)
        {
            if (m_statusBar != null)
                m_statusBar.ZoomScaleValue = value;
        }

        /// <summary>The skin the window uses (the look and feel changes itself).</summary>
        public void SwitchTheme(string skinName)
        {
            CurrentTheme = skinName ?? string.Empty;
            LogManager.GetInstance().Log(this, "Theme " + CurrentTheme, LogLevel.Debug);
        }

        public string CurrentTheme { get; private set; }

        // ------------------------------------------------------------------ output

        public void SetOutFileType(OutputType outputType, CompressionFormat compressionFormat)
        {
            FscApplicationSettings settings = FscApplicationSettings.GetInstance();
            settings.OutputFileType = outputType;
            settings.OutputFileCompression = compressionFormat;
        }

        public void SetCompressionFormatType(CompressionFormat compressionFormat)
        {
            FscApplicationSettings.GetInstance().OutputFileCompression = compressionFormat;
        }

        public void SetMultiPageType(bool isMultiPage)
        {
            FscApplicationSettings.GetInstance().IsMultiPage = isMultiPage;
        }

        public bool CanSave()
        {
            return IsIdle && m_documentManager != null && m_documentManager.PageCount > 0;
        }

        /// <summary>Saves the document (Saving until the document manager tells of the end).</summary>
        public Task SaveAll(OutputType outputType, CompressionFormat compressionFormat, bool isMultiPage, object ocrEngine, CancellationToken token)
        {
            if (m_documentManager == null)
                return Task.FromResult(0);
            SetCurrentApplicationState(ApplicationState.Saving);
            return m_documentManager.SaveAll(outputType, compressionFormat, isMultiPage, ocrEngine, token);
        }

        /// <summary>The save ended without closing the window: back to the state before it.</summary>
        public void SaveCompletedOrCancelled()
        {
            if (m_state == ApplicationState.Saving)
                SetCurrentApplicationState(IdleState);
        }

        /// <summary>Asks whether to save pages that are not saved (Yes, No or Cancel); No when there are none.</summary>
        public void AskForSaveAll(ref DialogResult result)
        {
            if (m_documentManager == null || !m_documentManager.IsModified)
            {
                result = DialogResult.No;
                return;
            }
            string message = string.Format(m_documentManager.PageCount == 1
                ? "The document has {0} page that is not saved. Do you want to save it?"
                : "The document has {0} pages that are not saved. Do you want to save them?", m_documentManager.PageCount);
            result = MsgBox.ShowMessage(m_owner, message, MessageBoxIcon.Question, MessageBoxButtons.YesNoCancel, MessageBoxDefaultButton.Button1);
        }

        public bool CanExitApplication()
        {
            if (m_state == ApplicationState.SelectScanner || m_state == ApplicationState.ReservingScanner)
                return false;
            if (m_state == ApplicationState.Saving && m_documentManager != null && m_documentManager.IsSaving)
                return false;
            return true;
        }

        // ------------------------------------------------------------------ dialogs and other programs

        /// <summary>The VRS image settings of the scans (the current page's image, if any, is shown).</summary>
        public void ShowVIV()
        {
            if (m_scanManager == null || m_scanManager.ScanSettings == null)
                return;
            using (VrsImageSettingsDialog dialog = new VrsImageSettingsDialog(m_scanManager.ScanSettings))
                dialog.ShowDialog(m_owner);
        }

        public void ShowHelp()
        {
            try
            {
                FscHelpManager.GetInstance().ShowHelp(FscHelpTopic.None, m_owner);
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().Log(this, ex, LogLevel.Error);
                MsgBox.ShowError(m_owner, UtilityHelper.BuildMessageBasedOnRule(ex.Message));
            }
        }

        /// <summary>Opens the Galtarix web site in the browser.</summary>
        public void ShowLearnMore()
        {
            try
            {
                Process.Start(new ProcessStartInfo(LearnMoreAddress) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().Log(this, "No browser: " + ex.Message, LogLevel.Error);
                MsgBox.ShowInfo(m_owner, "Learn more about Galtarix products at " + LearnMoreAddress);
            }
        }

        /// <summary>Starts the Administration Console (beside this program).</summary>
        public void ShowAdminConsole()
        {
            string program = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), AdminConsoleProgram);
            try
            {
                if (!File.Exists(program))
                    throw new FileNotFoundException("The Administration Console is not installed.", program);
                Process.Start(new ProcessStartInfo(program) { UseShellExecute = false });
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().Log(this, ex, LogLevel.Error);
                MsgBox.ShowError(m_owner, "The Administration Console cannot be started: " + ex.Message);
            }
        }

        public void Exit()
        {
            if (m_exited)
                return;
            m_exited = true;
            if (m_scanManager != null)
                m_scanManager.ScanCompleted -= ScanManager_ScanCompleted;
            if (m_statusBar != null)
                m_statusBar.ViewModeChanged -= StatusBar_ViewModeChanged;
            if (m_importCancellation != null)
                m_importCancellation.Cancel();
        }

        // ------------------------------------------------------------------ helpers

        /// <summary>The status bar's scanner name item (found by its Name) shows the reserved scanner.</summary>
        private void UpdateScannerName()
        {
            if (m_statusBar == null || m_scanManager == null)
                return;
            foreach (BarItemLink link in m_statusBar.ItemLinks)
            {
                if (link.Item != null && link.Item.Name == ScannerNameItemName)
                {
                    string name = m_scanManager.ScannerName;
                    link.Item.Caption = name == null ? "No scanner"
                        : string.Format(Galtarix.VRS.UI.MainFormFS.Properties.Resources.SCANNER_NAME_FORMAT ?? "Scanner: {0}", name);
                    return;
                }
            }
        }

        /// <summary>Posts the action to the UI thread (it runs after the current command).</summary>
        private void Post(Action action)
        {
            m_ui.Post(() =>
            {
                if (!m_exited)
                    action();
            });
        }
    }
}
