/*
 * Handles the main ribbon form's own events and the events its managers raise. Handlers raised off
 * the UI thread re-post themselves with BeginInvoke before touching controls, then reflect print,
 * scan, import and thumbnail activity in the status bar. On load it restores the saved window,
 * ribbon and viewer settings and arms scanner reservation; on closing it holds the exit while
 * saving, importing, scanning or an unsaved-document prompt is pending. After the form closes it
 * deletes the images folder, saves scan and application settings, and then detaches from and shuts
 * down each manager in turn. Flags such as _isStoppingActionBeforeExit, m_bAskedSaveOnce and
 * _isReservingScannerScheduled carry state between these handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.FSC.Shared;
using Galtarix.VRS.UI.Common.JobBaseManager.Events;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.CommandsManagerFS;
using Galtarix.VRS.UI.DocumentManagerFS;
using Galtarix.VRS.UI.MainFormFS.Properties;
using Galtarix.VRS.UI.ScanManagerFS;
using Galtarix.VRS.UI.ThumbnailManagerFS;
using Galtarix.VRS.UI.SingleImageManagerFS;
using GaltarixVRS.Common;
using GaltarixVRS.Common.UI;
using LogManager = Galtarix.VRS.UI.Common.Utilities.LogManager;
using Message = System.Windows.Forms.Message;
using Galtarix.VRS.UI.ScanManagerFS.EventArguments;

namespace Galtarix.VRS.UI.MainFormFS.Forms
{
    public partial class MainForm : RibbonForm, IKeyboardActor
    {
        #region Form Events

        /// <summary>
        /// Start printing
        /// </summary>
        private void MainForm_StartPaging(object sender, PrintImageEventArgs e)
        {
            // When the print controller raises this on a non-UI thread, the same handler is posted
            // back asynchronously, so the status bar is only written on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<PrintImageEventArgs>(MainForm_StartPaging), new object[] { sender, e });
            }
            else
            {
                // Any page number above 1 uses the plural resource; for example page 3 formats
                // PrintingPluralPages with 3, while page 1 (or 0) uses the singular text.
                if (e.PageNumber > 1)
                {
                    barStaticItem_Statusbar_StatusMessage.Caption =
                        string.Format(Resources.PrintingPluralPages, e.PageNumber);
                }
                else
                {
                    barStaticItem_Statusbar_StatusMessage.Caption =
                        string.Format(Resources.PrintingSingularPage, e.PageNumber);
                }

                // Shows the print Cancel button once pages start; this handler only ever makes it
                // visible and never hides it.
                barButtonItem_Printing_Cancel.Visibility = BarItemVisibility.Always;
            }
        }

        /// <summary>
        /// Occours when the require to update zoom in Thumbnail viewer
        /// </summary>
        private void ThumbnailManager_RequestUpdateZoomScaleUI(object sender, EventArgs e)
        {
            // Copies the thumbnail manager's current size into the status bar zoom control, so the
            // control follows zoom changes made inside the thumbnail viewer.
            galtarixRibbonStatusBar1.ZoomScaleValue = _thumbnailManager.ThumbnailDisplaySize;
        }

        private void ScanMgr_ImportError(object sender, ImportErrorEventArgs e)
        {
            // Re-posts onto the UI thread before any logging or dialog, so the message box is
            // owned by the form on its own thread.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ImportErrorEventArgs>(ScanMgr_ImportError), new object[] { sender, e });
            }
            else
            {
                LogManager.GetInstance().Log(this, e.Exception, LogLevel.Error);
                // The full exception goes to the log at Error level, but the user only sees its
                // message after BuildMessageBasedOnRule has reworded it.
                MsgBox.ShowError(this, UtilityHelper.BuildMessageBasedOnRule(e.Exception.Message));
            }
        }

        /// <summary>
        /// Occours when scan error happens in scanner device
        /// </summary>
        private void ScanMgr_ScanError(object sender, Galtarix.Eclipse.Toolkit.ScanErrorArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<Galtarix.Eclipse.Toolkit.ScanErrorArgs>(ScanMgr_ScanError), new object[] { sender, e });
            }
            else
            {
                // Error code -37 is only shown as a non-modal balloon and is not logged; every
                // other code is logged and shown in a modal error as "code - message", for example
                // "-5 - text".
                if (e.KerrCode == -37)
                {
                    this.ShowBalloonEx(e.Message);
                }
                else
                {
                    LogManager.GetInstance().Log(this, e.Message, LogLevel.Error);
                    MsgBox.ShowError(this, string.Format("{0} - {1}", e.KerrCode, e.Message));
                }
            }
        }

        /// <summary>
        /// Occours when scanner device scan event completes
        /// </summary>
        void ScanMgr_NewSheetAvailable(object sender, NewSheetAvailableEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<NewSheetAvailableEventArgs>(ScanMgr_NewSheetAvailable), new object[] { sender, e });
                // The return stops the UI-thread work below from also running on the calling
                // thread; it runs once, in the re-posted call.
                return;
            }

            // Sheets that arrive when _newState is not Scanning are ignored completely: the count
            // is not changed and the status text is not refreshed.
            if (_newState == ApplicationState.Scanning)
            {
                // A null sheet leaves _lastPageCount unchanged but still refreshes the status text
                // below.
                if (e.Sheet != null)
                {
                    // A sheet with no back image counts as one page whether or not its front is
                    // blank.
                    if (e.Sheet.Back == null)
                    {
                        _lastPageCount++;
                    }
                    else
                    {
                        // MF Duplex scanners sometimes miss feed the whole pages and create empty images, 
                        // so increase the pagecout only if the image is not blank
                        if (e.Sheet.Front != null && !e.Sheet.Front.IsBlank)
                        {
                            _lastPageCount++;
                        }
                        // In duplex each side is counted only when present and not blank, so a
                        // sheet adds 0, 1 or 2 pages.
                        if (e.Sheet.Back != null && !e.Sheet.Back.IsBlank)
                        {
                            _lastPageCount++;
                        }
                    }
                }

                //Show only pages scanned during this scannig, being limited by the global page property, 
                // a page being a front or a back image
                int uPageCount = Math.Min(_lastPageCount, DocumentManager.MaximumDemoPages - _startedPageCount);
                // The count shown is capped by the pages still allowed: with _lastPageCount 12,
                // MaximumDemoPages 10 and _startedPageCount 4 the text shows min(12, 6) = 6.
                // Exactly 1 uses the singular resource; 0 and every other value use the plural.
                if (uPageCount == 1)
                {
                    barStaticItem_Statusbar_StatusMessage.Caption =
                        string.Format(Resources.StatusBar_Scanning_Singular, uPageCount);
                }
                else
                {
                    barStaticItem_Statusbar_StatusMessage.Caption =
                        string.Format(Resources.StatusBar_Scanning_Plural, uPageCount);
                }
            }
        }

        /// <summary>
        /// Occurs when application is closing
        /// </summary>
        private void Exit()
        {
            //Save settings
            SaveScanSettings();
            // Both saves run before UninitializeManagersAndEvents, because SaveApplicationSettings
            // reads _thumbnailManager, which is null once the managers have been shut down.
            SaveApplicationSettings();

            // The two Info log lines bracket the teardown, so a log that has the first line and
            // not the second shows that shutdown did not finish.
            LogManager.GetInstance().Log(this, "Exiting all managers", LogLevel.Info);
            //Uninitialize managers and events
            UninitializeManagersAndEvents();
            LogManager.GetInstance().Log(this, "All managers exited succssfully", LogLevel.Info);
        }

        /// <summary>
        /// Saves the currently selceted scan settings
        /// </summary>
        private void SaveScanSettings()
        {
            // The scan settings file always lives in the application data folder under
            // ScanSettings.DefaultFileName; MainForm writes it only here.
            string _activeScanSettingsFilePath = Path.Combine(_applicationSettings.ApplicationDataPath, ScanSettings.DefaultFileName);

            // Just delete the current settings file.
            if (File.Exists(_activeScanSettingsFilePath))
            {
                // Any file already at that path is deleted first, so Save always starts with no
                // file there.
                File.Delete(_activeScanSettingsFilePath);
            }

            _scanSettings.Save(_activeScanSettingsFilePath);


        }

        /// <summary>
        /// Takes a snapshot of the window, ribbon, Quick Access Toolbar, thumbnail size, viewer
        /// zoom and banding, and skin, then writes it out with SaveSettings; MainForm_Load reads
        /// the same fields back. It needs _thumbnailManager and ribbon.SelectedPage to be non-null.
        /// </summary>
        private void SaveApplicationSettings()
        {
            //Quick access toolbar
            _applicationSettings.QuickAccessToolbar = GetQATButtons();
            // The toolbar location is stored as the enum value's name text, not its number.
            _applicationSettings.QuickAccessToolbarLocation = Ribbon.ToolbarLocation.ToString();

            _applicationSettings.WindowState = WindowState;

            _applicationSettings.Location = Location;
            _applicationSettings.Size = Size;
            _applicationSettings.IsRibbonMinimized = ribbon.Minimized;
            // Only the page index is stored; MainForm_Load restores it only when it is still
            // within the current page count.
            _applicationSettings.SelectedTabIndex = ribbon.SelectedPage.PageIndex;
            _applicationSettings.ThumbnailSize = _thumbnailManager.ThumbnailDisplaySize;

            _applicationSettings.ZoomScale = viewer_singleImageViewer.SingleImageViewer.ZoomScale;
            _applicationSettings.ZoomMode = viewer_singleImageViewer.SingleImageViewer.ZoomMode;
            _applicationSettings.BandingMode = viewer_singleImageViewer.SingleImageViewer.BandingMode;

            // The theme is kept as the skin name string of the default look-and-feel component.
            _applicationSettings.Theme = defaultLookAndFeel.LookAndFeel.SkinName;

            // Until this call every change above exists only in memory.
            _applicationSettings.SaveSettings();
        }

        /// <summary>
        /// Changes output type display in UI
        /// </summary>
        /// <param name="outputType"></param>
        /// <param name="isMultiPage"></param>
        private void SetOutputFileType(OutputType outputType, bool isMultiPage)
        {
            // Works in two passes: first it unchecks every gallery item and removes those whose
            // Tag maps to an OutputType missing from _applicationSettings.FileTypes, then it
            // checks the item for the requested type. Removed items stay out of the gallery for
            // the rest of the session.
            List<FileTypeInformation> fileTypes = _applicationSettings.FileTypes;
            GalleryItemCollection fileTypeGalleryItems = galleryDropDown_Home_File_Type.Gallery.Groups[0].Items;
            List<GalleryItem> itemsToRemove = new List<GalleryItem>();
            foreach (GalleryItem item in fileTypeGalleryItems)
            {
                item.Checked = false;
                bool isItemFoundAppSettings = false;
                // Items with a null Tag never match and so are always removed, which also keeps
                // the second loop from calling ToString on a null Tag.
                if (item.Tag != null)
                {
                    OutputType currentOutputType = UtilityHelper.GetOutputType(item.Tag.ToString());
                    foreach (FileTypeInformation currentFileType in fileTypes)
                    {
                        if (currentFileType.FileType == currentOutputType)
                        {
                            isItemFoundAppSettings = true;
                            break;
                        }
                    }
                }
                if (!isItemFoundAppSettings)
                {
                    itemsToRemove.Add(item);
                }
            }
            // Removal is batched inside BeginUpdate/EndUpdate, and the finally block makes sure
            // EndUpdate runs even if a Remove throws, so the gallery is never left in update mode.
            if (itemsToRemove.Count > 0)
            {
                try
                {
                    galleryDropDown_Home_File_Type.Gallery.BeginUpdate();
                    foreach (GalleryItem item in itemsToRemove)
                    {
                        fileTypeGalleryItems.Remove(item);
                    }
                    // Once items have been trimmed, the layout is fixed at one column and two rows
                    // with the scroll bar hidden.
                    galleryDropDown_Home_File_Type.Gallery.ShowScrollBar = ShowScrollBar.Hide;
                    galleryDropDown_Home_File_Type.Gallery.ColumnCount = 1;
                    galleryDropDown_Home_File_Type.Gallery.RowCount = 2;
                }
                finally
                {
                    galleryDropDown_Home_File_Type.Gallery.EndUpdate();
                }
            }
            foreach (GalleryItem item in fileTypeGalleryItems)
            {
                // The first item whose type equals outputType is checked, its group state is
                // refreshed and the method returns, so at most one item ends up checked.
                if (UtilityHelper.GetOutputType(item.Tag.ToString()) == outputType)
                {
                    item.Checked = true;
                    UpdateFileTypeGroupItemsState(item);
                    return;
                }
                // Fallback for a multipage TIFFG3 request: a BMP item is checked instead. Because
                // the loop stops at the first hit, the BMP item wins only if it comes before the
                // TIFFG3 item; if nothing matches, every item stays unchecked.
                if (UtilityHelper.GetOutputType(item.Tag.ToString()) == OutputType.BMP && isMultiPage && outputType == OutputType.TIFFG3)
                {
                    item.Checked = true;
                    UpdateFileTypeGroupItemsState(item);
                    return;
                }
            }
        }

        /// <summary>
        /// Gets the FileTypeInformation instancebased on the output type passed
        /// </summary>
        /// <param name="outputType"></param>
        /// <returns></returns>
        private FileTypeInformation GetFileTypeInformation(OutputType outputType)
        {

            // Linear search through the configured file types; the first entry with the same type
            // is returned.
            foreach (FileTypeInformation fileType in _applicationSettings.FileTypes)
            {
                if (fileType.FileType == outputType)
                {
                    return fileType;
                }
            }

            // With no match a new default-constructed instance is returned, never null, so callers
            // cannot detect a miss with a null check.
            return new FileTypeInformation();
        }

        /// <summary>
        /// For each manager that is non-null, detaches the form's handlers, shuts it down between
        /// two log lines and sets the field to null, so a second call skips managers already
        /// released. Handlers are removed before shutdown so that events raised during Exit no
        /// longer reach the form. The order is scan, document, commands, thumbnail, single image,
        /// then print.
        /// </summary>
        private void UninitializeManagersAndEvents()
        {
            #region ScanManager

            if (_scanMgr != null)
            {
                _scanMgr.ScanError -= ScanMgr_ScanError;
                _scanMgr.NewSheetAvailable -= ScanMgr_NewSheetAvailable;
                // Shutdown managers

                LogManager.GetInstance().Log(this, "_scanMgr.Exit() (pre)", LogLevel.Info);
                // Exit is called only after both handlers are detached, so scan errors or sheets
                // raised during shutdown are not shown.
                _scanMgr.Exit();
                LogManager.GetInstance().Log(this, "_scanMgr.Exit() (post)", LogLevel.Info);
                _scanMgr = null;
            }
            #endregion ScanManager

            #region IDocumentManager

            if (_documentManager != null)
            {
                // Sign off for events.
                _documentManager.DocumentError -= DocumentManager_DocumentError;
                _documentManager.PagesUnselected -= DocumentManager_PagesUnselected;
                _documentManager.PagesSelected -= DocumentManager_PagesSelected;
                _documentManager.CurrentPageChanged -= DocumentManager_CurrentPageChanged;
                _documentManager.PagesListChanged -= DocumentManager_PagesListChanged;
                _documentManager.ReportProgress -= DocumentManager_ReportProgress;
                _documentManager.DocumentSaved -= DocumentManager_DocumentSaved;

                LogManager.GetInstance().Log(this, "_documentManager.Exit() (pre)", LogLevel.Info);
                // All seven document handlers are removed before Exit, so progress, page and save
                // events raised while the document manager shuts down do not update the form.
                _documentManager.Exit();
                LogManager.GetInstance().Log(this, "_documentManager.Exit() (post)", LogLevel.Info);
                _documentManager = null;
            }

            #endregion  IDocumentManager

            #region CommandsManager

            if (_commandsManager != null)
            {
                //Unsign events.
                _commandsManager.ApplicationStateChanged -= CommandsManager_ApplicationStateChanged;
                // The viewer's ZoomChanged handler is detached inside the commands manager block,
                // so it is only removed when _commandsManager is non-null.
                viewer_singleImageViewer.ImageViewer.ZoomChanged -= ImageViewer_ZoomChanged;

                // Shutdown managers
                LogManager.GetInstance().Log(this, "_commandsManager.Exit() (pre)", LogLevel.Info);
                _commandsManager.Exit();
                LogManager.GetInstance().Log(this, "_commandsManager.Exit() (post)", LogLevel.Info);
                _commandsManager = null;

            }

            #endregion // CommandsManager

            #region ThumbnailViewerManager

            if (_thumbnailManager != null)
            {
                _thumbnailManager.RequestUpdateZoomScaleUI -= ThumbnailManager_RequestUpdateZoomScaleUI;
                // Shutdown managers
                LogManager.GetInstance().Log(this, "_thumbnailManager.Exit() (pre)", LogLevel.Info);
                // Only RequestUpdateZoomScaleUI is detached before this Exit.
                _thumbnailManager.Exit();
                LogManager.GetInstance().Log(this, "_thumbnailManager.Exit() (post)", LogLevel.Info);
                _thumbnailManager = null;
            }

            #endregion ThumbnailViewerManager

            #region SingleImageManager

            if (_singleImageManager != null)
            {
                // Shutdown managers
                LogManager.GetInstance().Log(this, "_singleImageManager.Exit() (pre)", LogLevel.Info);
                // No handlers are detached here; the single image manager is only shut down and
                // released.
                _singleImageManager.Exit();
                LogManager.GetInstance().Log(this, "_singleImageManager.Exit() (post)", LogLevel.Info);
                _singleImageManager = null;
            }

            #endregion SingleImageManager

            #region PrintManager

            if (_printManager != null)
            {
                // The print handlers are attached to the PrintController of the manager's
                // PrintDocument, so they are detached from that object before the manager is
                // disposed.
                _printManager.PrintDocument.PrintController.EndPrinting -= MainForm_EndPrinting;
                _printManager.PrintDocument.PrintController.StartPaging -= MainForm_StartPaging;

                // Shutdown managers
                LogManager.GetInstance().Log(this, "_printManager.Exit() (pre)", LogLevel.Info);
                // The print manager is released with Dispose rather than Exit.
                _printManager.Dispose();
                LogManager.GetInstance().Log(this, "_printManager.Exit() (post)", LogLevel.Info);
                _printManager = null;
            }
            #endregion PrintManager

            // _scanSettings is not set to null; only its change event is detached, and
            // SaveScanSettings has already written it to disk by this point.
            if (_scanSettings != null)
            {
                _scanSettings.ScanSettingsChanged -= ScanSettingsChanged;
            }


        }

        private void repoItem_ScanSettings_ImprintingAnnotation_FontSize_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so only a bare Up or Down opens the font size list;
            // Shift+Up and similar keys do not match.
            if (e.KeyData == Keys.Up || e.KeyData == Keys.Down)
            {
                ImageComboBoxEdit comboBox = (ImageComboBoxEdit)sender;
                // The popup is opened only if it is closed, so repeated arrow presses move within
                // the open list instead of reopening it.
                if (!comboBox.IsPopupOpen)
                    comboBox.ShowPopup();
            }
        }

        private void repoItem_ScanSettings_ImprintingAnnotation_TextOrientation_KeyUp(object sender, KeyEventArgs e)
        {

        }

        private void ribbon_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            try
            {
                // The first two customization menu entries are enabled only when the click hits an
                // item that is not a BarStaticItem and either lands outside the item itself or the
                // item is allowed on the toolbar; for example, right-clicking a status text item
                // or empty space (Item null) disables them both.
                bool isValid = e.HitInfo != null && e.HitInfo.Item != null && !(e.HitInfo.Item.Item is BarStaticItem) && (!e.HitInfo.InItem || IsAllowedToAddorRemoveRibbonItemFromQAT(e.HitInfo.Item.Item));

                // ItemLinks[0] and [1] are expected to exist; if they do not, the exception is
                // logged at Debug and shown to the user.
                e.CustomizationMenu.ItemLinks[0].Item.Enabled = isValid;
                e.CustomizationMenu.ItemLinks[1].Item.Enabled = isValid;
            }

            catch (Exception ex)
            {
                LogManager.GetInstance().Log(this, ex, LogLevel.Debug);
                MsgBox.ShowError(this, UtilityHelper.BuildMessageBasedOnRule(ex.Message));
            }
        }

        /// <summary>
        /// Occours when the form is loaded; restores the saved window and viewer settings
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Location and Size are applied only when they differ from the defaults, so on a first
            // run the window keeps its designer placement.
            WindowState = _applicationSettings.WindowState;
            if (BaseApplicationSettings.DefaultLocation != _applicationSettings.Location)
            {
                Location = _applicationSettings.Location;
            }

            if (BaseApplicationSettings.DefaultSize != _applicationSettings.Size)
            {
                Size = _applicationSettings.Size;
            }

            // The skin gallery is customized before UpdateQuickAccessToolbar and before the rest
            // of the restore steps run.
            DevExExtensions.GaltarixCustomizeSkinRibbonGallery(barSkinGallery_Resources_Theme);

            UpdateQuickAccessToolbar();

            ribbon.Minimized = _applicationSettings.IsRibbonMinimized;

            // The multipage toggle and the checked file type item are restored from the same
            // IsMultiPage value, so they agree.
            barButtonItem_Home_File_Multipage.Down = _applicationSettings.IsMultiPage;
            SetOutputFileType(_applicationSettings.OutputFileType, _applicationSettings.IsMultiPage);

            // The thumbnail size is restored first and then passed to UpdateZoomTrack, so the zoom
            // track starts at the saved size.
            _thumbnailManager.ThumbnailDisplaySize = _applicationSettings.ThumbnailSize;
            _commandsManager.UpdateZoomTrack(_thumbnailManager.ThumbnailDisplaySize);

            // Setting selectedtab index

            if (ribbon.SelectedPage != null)
            {
                // The saved index is used only if it is in range and the ribbon has a selected
                // page; for example, a saved index of 5 with 4 pages is ignored.
                if (ribbon.Pages.Count > _applicationSettings.SelectedTabIndex &&
                    _applicationSettings.SelectedTabIndex >= 0)
                {
                    if (ribbon.SelectedPage.PageIndex != _applicationSettings.SelectedTabIndex)
                    {
                        ribbon.SelectedPage = ribbon.Pages[_applicationSettings.SelectedTabIndex];
                    }
                }
            }

            //Bug 106982Fix This is to handle the zoom mode problem, singleImageViewer.SingleImageViewer.ZoomMode 
            //does not set to the Viewer settings, because viewer checks the page count first and do 
            //not allow the zoommode to change, but in this case, the TIFF file not loaded
            //to the viewer so the page count is alway 0. need to use this method to fix this problem.
            bool isRestrictUpdateZoomModeOldValue = viewer_singleImageViewer.SingleImageViewer.RestrictUpdateZoomMode;
            // The saved restriction value is put back at the end of this block once ZoomMode and
            // ZoomScale have been applied.
            viewer_singleImageViewer.SingleImageViewer.RestrictUpdateZoomMode = false;

            viewer_singleImageViewer.SingleImageViewer.ZoomMode = _applicationSettings.ZoomMode;

            // A saved ZoomScale is applied only in PercentOfSize mode; any exception from the
            // setter is swallowed, so a rejected saved scale does not stop the form from loading.
            if (_applicationSettings.ZoomMode == ZoomMode.PercentOfSize)
            {
                try
                {
                    viewer_singleImageViewer.SingleImageViewer.ZoomScale = _applicationSettings.ZoomScale;
                }
                catch (Exception)
                { }
            }
            viewer_singleImageViewer.SingleImageViewer.RestrictUpdateZoomMode = isRestrictUpdateZoomModeOldValue;

            viewer_singleImageViewer.SingleImageViewer.OptionsBehavior.AllowPan = true;
            viewer_singleImageViewer.SingleImageViewer.BandingMode = _applicationSettings.BandingMode;
            // Arms the one-shot reserve-and-scan step in ReserveAndScanningTimer_Elapsed.
            _isReservingScannerScheduled = true;

            // Save and Delete start enabled or disabled according to the commands manager's
            // current answer.
            barButtonItem_Home_File_SaveAll.Enabled = this._commandsManager.CanSave();
            barButtonItem_Home_File_Delete.Enabled = this._commandsManager.CanDelete();

            this.ShowInTaskbar = true;

            // m_bMainformLoaded is set before the fade-in loop, whose DoEvents calls can run other
            // handlers.
            this.m_bMainformLoaded = true;
            // Fades the form in from fully transparent, adding 0.10 every 100 ms while DoEvents
            // keeps painting and input going, which takes about ten steps or roughly one second.
            Opacity = 0.00;
            while (Opacity < 1)
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Opacity += .10;
            }

        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Waits two seconds on the UI thread before reading the scanner ID, so the form does
            // not respond during that time.
            Thread.Sleep(2000);
            // The scanner ID is written into a StringBuilder with capacity 128 by
            // KAdminServics_GetScannerID.
            StringBuilder strScannerID = new StringBuilder(128);
            KAdminServics_GetScannerID(strScannerID);
            string strID = strScannerID.ToString();
            barStaticItem_Statusbar_StatusMessage.Caption = string.Format(Resources.StatusBar_ReservingScanner, strID);
            // The checks short-circuit: an empty ID or a null _scanMgr skips selection and goes to
            // the else branch. Selecting successfully moves the state to ScanPending and starts
            // ScanAll; otherwise the state becomes AppDesignMode and the form closes.
            if (!string.IsNullOrEmpty(strID) && _scanMgr != null && _scanMgr.SelectScannerSilent(strID))
            {
                if (_commandsManager != null)
                {
                    _commandsManager.SetCurrentApplicationState(ApplicationState.ScanPending);
                    _commandsManager.ScanAll();
                }
            }
            else
            {
                if (_commandsManager != null)
                {
                    _commandsManager.SetCurrentApplicationState(ApplicationState.AppDesignMode);
                }
                this.Close();
            }
        }

        /// <summary>
        /// Handles the timer's Elapsed event; the one-shot flag armed in MainForm_Load makes the
        /// work run once.
        /// </summary>
        private void ReserveAndScanningTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this._isReservingScannerScheduled)
            {
                // The flag is cleared first, so later ticks of the timer do nothing.
                this._isReservingScannerScheduled = false;
                // Unlike MainForm_Shown, this path first sets ScannerSelectionPending, and it does
                // not null-check _scanMgr or _commandsManager before calling them.
                _commandsManager.SetCurrentApplicationState(ApplicationState.ScannerSelectionPending);

                StringBuilder strScannerID = new StringBuilder(128);
                KAdminServics_GetScannerID(strScannerID);
                string strID = strScannerID.ToString();
                barStaticItem_Statusbar_StatusMessage.Caption = string.Format(Resources.StatusBar_ReservingScanner, strID);
                if (!string.IsNullOrEmpty(strID) && this._scanMgr.SelectScannerSilent(strID))
                {
                    _commandsManager.SetCurrentApplicationState(ApplicationState.ScanPending);
                    _commandsManager.ScanAll();
                }
                else
                {
                    _commandsManager.SetCurrentApplicationState(ApplicationState.AppDesignMode);
                    this.Close();
                }
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Any close attempt is cancelled while a save is still in progress.
                if (this.m_bSavingInProgress)
                {
                    e.Cancel = true;
                    return;
                }

                // Once a stop-before-exit has been requested, further close attempts are
                // cancelled; nothing in this method clears the flag.
                if (_isStoppingActionBeforeExit)
                {
                    e.Cancel = true;
                    return;
                }
                // The commands manager can veto the exit; a false result cancels the close with no
                // message.
                if (!_commandsManager.CanExitApplication())
                {
                    e.Cancel = true;
                    return;
                }
                // Only the ImportPending and Scanning states start a stop-before-exit: a status
                // message is shown and the flag is set.
                if (_commandsManager.GetCurrentApplicationState() == ApplicationState.ImportPending)
                {
                    barStaticItem_Statusbar_StatusMessage.Caption = Resources.StatusBar_Wait_Stop_Importing;
                    _isStoppingActionBeforeExit = true;
                }
                else if (_commandsManager.GetCurrentApplicationState() == ApplicationState.Scanning)
                {
                    barStaticItem_Statusbar_StatusMessage.Caption = Resources.StatusBar_Wait_Stop_Scanning;
                    _isStoppingActionBeforeExit = true;
                }

                if (_isStoppingActionBeforeExit)
                {
                    // Stop is disabled and the stop is requested, then this close is cancelled, so
                    // the form stays open while the import or scan winds down.
                    barButtonItem_Home_Scan_Stop.Enabled = false;
                    _commandsManager.StopActionBeforeExit();
                    e.Cancel = true;
                    return;
                }

                #region Save documents not saved yet

                // The user is asked only once, and only if the document has not been saved;
                // AskForSaveAll fills shouldSave by reference, and Yes is replaced by
                // MainForm_SaveDocument's result.
                if (m_bAskedSaveOnce == false && m_bDocumentSaved == false)
                {
                    DialogResult shouldSave = DialogResult.None;
                    _commandsManager.AskForSaveAll(ref shouldSave);

                    if (shouldSave == DialogResult.Yes)
                        shouldSave = MainForm_SaveDocument();

                    // We only need to cancel the application exit if the user says so
                    if (shouldSave == DialogResult.Cancel)
                        e.Cancel = true;
                    else
                        // Any other user input will be default operation - exit application
                        m_bAskedSaveOnce = true;

                    // When the exit is cancelled, update the ribbon - to avoid wrong statusbar buttons and menus
                    if (shouldSave == DialogResult.Cancel)
                    {
                        // After Cancel, the ribbon, toolbar, menu and status bar are refreshed so
                        // their states match the form that is staying open.
                        UpdateFileGroupItemsState();
                        UpdateQATItemsState();
                        UpdateApplicationMenuItemsState();
                        UpdateStatusBarControls();
                        UpdateStatusForPageNavigation();
                    }
                    else if (shouldSave == DialogResult.OK)
                    {
                        // OK also cancels this close, but m_bAskedSaveOnce was already set above,
                        // so the next close attempt skips the prompt and exits.
                        e.Cancel = true;
                    }
                }
                #endregion Save documents not saved yet
            }
            catch (Exception ex)
            {
                // Errors are logged as Fatal and shown; e.Cancel keeps whatever value it had, so
                // the close goes ahead unless it was already cancelled.
                LogManager.GetInstance().Log(this, ex, LogLevel.Fatal);
                MsgBox.ShowError(this, UtilityHelper.BuildMessageBasedOnRule(ex.Message));
            }

        }

        #endregion Form Events

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The images folder is deleted recursively after the form has closed; any failure
                // is ignored, so Exit still runs.
                if (Directory.Exists(_applicationSettings.ApplicationImagesPath))
                {
                    Directory.Delete(_applicationSettings.ApplicationImagesPath, true);
                }
            }
            catch (Exception) { }

            // Exit saves settings and shuts the managers down only after the form has closed, so
            // nothing that cancels a close reaches this point.
            Exit();

        }

        private void galleryDropDown_Resources_Themes_GalleryItemClick(object sender, GalleryItemClickEventArgs e)
        {

        }
    }
}
