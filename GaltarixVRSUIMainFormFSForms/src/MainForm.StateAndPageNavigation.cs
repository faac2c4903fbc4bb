/*
 * Keeps the main form's ribbon, status bar and viewers in step with the application state reported
 * by the commands manager, and runs the status-bar page navigation box. On each state change the
 * handler enables or disables groups of bar items for the new state. It stores the sets that
 * SetEnable returns in m_actualDisabledBarItems and m_actualEnabledBarItems so a later transition,
 * such as Scanning back to ScannerSelected, can reverse them. It then sets the status text and
 * supertips and refreshes the file, QAT, menu, status bar and navigation states. The page box is a
 * combo box that UpdatePageList fills with page numbers 1..n and SetCurrentPage writes to; its
 * KeyPress, EditValueChanging and Validating handlers keep input to digits within that range. The
 * remaining helpers map toolkit enums to localized text and limit the image info dock panel.
 */
using System;
using System.ComponentModel;
using System.Timers;
using System.Windows.Forms;

using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.LookAndFeel;

using Galtarix.VRS.FSC.Shared;

using GaltarixVRS.Common;
using GaltarixVRS;

using Galtarix.VRS.UI.MainFormFS.Properties;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.CommandsManagerFS;
using Galtarix.VRS.UI.ScanManagerFS;
using Galtarix.VRS.UI.DocumentManagerFS;
using Galtarix.VRS.UI.ThumbnailManagerFS;
using Galtarix.VRS.UI.SingleImageManagerFS;

namespace Galtarix.VRS.UI.MainFormFS.Forms
{
    public partial class MainForm : RibbonForm, IKeyboardActor
    {
        #region Utilities
        /// <summary>
        /// Enable/Disable the controls in status bar based on the functionality supported.
        /// </summary>
        void UpdateStatusBarControls() {
            // Each status-bar control is enabled only when the commands manager reports its
            // command as available; Pan also needs the single-image viewer to be pannable
            // horizontally or vertically.
            galtarixRibbonStatusBar1.EnableControl(DorvolinRibbonStatusBarControlEnum.FitToPage, this._commandsManager.CanFitPage());
            galtarixRibbonStatusBar1.EnableControl(DorvolinRibbonStatusBarControlEnum.FitToVertical, this._commandsManager.CanVerticalFit());
            galtarixRibbonStatusBar1.EnableControl(DorvolinRibbonStatusBarControlEnum.FitToHorizontal, this._commandsManager.CanHorizontalFit());
            galtarixRibbonStatusBar1.EnableControl(DorvolinRibbonStatusBarControlEnum.ActualSize, this._commandsManager.CanFullSize());
            galtarixRibbonStatusBar1.EnableControl(DorvolinRibbonStatusBarControlEnum.Save, this._commandsManager.CanSave());
            galtarixRibbonStatusBar1.EnableControl(DorvolinRibbonStatusBarControlEnum.ZoomRectangle, this._commandsManager.CanZoomOnRectangle());
            galtarixRibbonStatusBar1.EnableControl(DorvolinRibbonStatusBarControlEnum.Pan, this._commandsManager.CanPan() && (viewer_singleImageViewer.ImageViewer.IsHorizontalPanable() || viewer_singleImageViewer.ImageViewer.IsVerticalPanable()));

            // In single-image view the viewer's modes are coerced before being pushed to the
            // commands manager: FreeRatio becomes FitToPage and NoBanding becomes Banding, so the
            // manager never receives those two values from here.
            if (galtarixRibbonStatusBar1.ViewMode == ViewModeEnum.SingleImage)
            {
                if (viewer_singleImageViewer.ImageViewer.ZoomMode == ZoomMode.FreeRatio)
                {
                    viewer_singleImageViewer.ImageViewer.ZoomMode = ZoomMode.FitToPage;
                }
                if (viewer_singleImageViewer.ImageViewer.BandingMode == eBandingMode.NoBanding)
                {
                    viewer_singleImageViewer.ImageViewer.BandingMode = eBandingMode.Banding;
                }
                this._commandsManager.UpdateZoomMode(viewer_singleImageViewer.ImageViewer.ZoomMode);
                this._commandsManager.UpdateBandingMode(viewer_singleImageViewer.ImageViewer.BandingMode);
                this._commandsManager.UpdateZoomTrack(viewer_singleImageViewer.ImageViewer.ZoomScale);
                // Only the first key registered for each navigation action is shown in its
                // tooltip; keys are looked up on the single-image manager here and on the
                // thumbnail manager in the other branch, matching the active view.
                SetToolTip(barButtonItem_Statusbar_FirstPage, GetTooltipFromTooltipResources(barButtonItem_Statusbar_FirstPage), new Keys[] { SKManager.GetShortcutKeyOf(_singleImageManager, KeyboardAction.GotoBeginOfDocument)[0] });
                SetToolTip(barButtonItem_Statusbar_LastPage, GetTooltipFromTooltipResources(barButtonItem_Statusbar_LastPage), new Keys[] { SKManager.GetShortcutKeyOf(_singleImageManager, KeyboardAction.GotoEndOfDocument)[0] });
                SetToolTip(barButtonItem_Statusbar_NextPage, GetTooltipFromTooltipResources(barButtonItem_Statusbar_NextPage), new Keys[] { SKManager.GetShortcutKeyOf(_singleImageManager, KeyboardAction.GotoNextPage)[0] });
                SetToolTip(barButtonItem_Statusbar_PreviousPage, GetTooltipFromTooltipResources(barButtonItem_Statusbar_PreviousPage), new Keys[] { SKManager.GetShortcutKeyOf(_singleImageManager, KeyboardAction.GotoPreviousPage)[0] });
            }
            else
            {
                // In thumbnail view the zoom track follows the thumbnail display size instead of
                // an image zoom scale, and no zoom or banding mode is pushed.
                this._commandsManager.UpdateZoomTrack(_thumbnailManager.ThumbnailDisplaySize);
                SetToolTip(barButtonItem_Statusbar_FirstPage, GetTooltipFromTooltipResources(barButtonItem_Statusbar_FirstPage), new Keys[] { SKManager.GetShortcutKeyOf(_thumbnailManager, KeyboardAction.GotoBeginOfDocument)[0] });
                SetToolTip(barButtonItem_Statusbar_LastPage, GetTooltipFromTooltipResources(barButtonItem_Statusbar_LastPage), new Keys[] { SKManager.GetShortcutKeyOf(_thumbnailManager, KeyboardAction.GotoEndOfDocument)[0] });
                SetToolTip(barButtonItem_Statusbar_NextPage, GetTooltipFromTooltipResources(barButtonItem_Statusbar_NextPage), new Keys[] { SKManager.GetShortcutKeyOf(_thumbnailManager, KeyboardAction.GotoNextPage)[0] });
                SetToolTip(barButtonItem_Statusbar_PreviousPage, GetTooltipFromTooltipResources(barButtonItem_Statusbar_PreviousPage), new Keys[] { SKManager.GetShortcutKeyOf(_thumbnailManager, KeyboardAction.GotoPreviousPage)[0] });
            }
        }
        #endregion

        #region ApplicationStateChanged event handler

        /// <summary>
        /// Handles every state change raised by the commands manager; any exception is caught and
        /// shown in a message box with its stack trace instead of propagating to the raiser.
        /// </summary>
        private void CommandsManager_ApplicationStateChanged(object sender, ApplicationStateChangedEventArgs e)
        {
            try
            {
                // Recorded before any UI work, so it holds the new state even if a later step
                // throws.
                _newState = e.NewState;

                switch (e.NewState)
				{
                    case ApplicationState.SelectScanner:
                        // Scan settings stay locked until the scanner is selected or the state
                        // moves on.
                        _scanMgr.ScanSettings.Enabled = false;
                        //Backup the sets before disabled all items. Will recovered when scanner selected. JIRA 3728
                        this.m_actualDisabledBarItems = SetEnable(this.m_disabledBarItemsDuringSelectingScanner, false);
                        this.m_actualEnabledBarItems = SetEnable(this.m_enabledBarItemsDuringSelectingScanner, true);
                        this.barStaticItem_Statusbar_StatusMessage.Caption = Resources.StatusBar_SelectingScanner;
                        // Items disabled for scanner selection get a supertip giving the reason;
                        // the ScannerSelected branch later clears it by setting empty text on the
                        // stored set.
                        SetSuperTip(this.m_disabledBarItemsDuringSelectingScanner, SupertipType.ItemDisable, Galtarix.VRS.UI.MainFormFS.Properties.TooltipResources.Not_Available_During_Reserving_Scanner);//JIRA 3728
                        break;
                    case ApplicationState.ScannerSelected:
                        if (e.OldState == ApplicationState.SelectScanner) //State shift due to select different scanner with not required capabilities
						{
                            // Coming from SelectScanner, the ScannerSelected groups are applied
                            // directly instead of reverting the stored sets.
                            this.SetEnable(this.m_disabledBarItemsDuringScannerSelected, false); //JIRA 3728
							this.SetEnable(this.m_enabledBarItemsDuringScannerSelected, true);
							this.barStaticItem_Statusbar_StatusMessage.Caption = Resources.StatusBar_Normal;
                            SetSuperTip(this.m_actualDisabledBarItems, SupertipType.ItemDisable, string.Empty);   //JIRA 3728 erase supertip, after disable all elements
							_scanMgr.ScanSettings.Enabled = true;
						}
						else if (e.OldState == ApplicationState.Scanning) 
						{
							//JIRA 3728
							// Disable/Enable UI items
							SetEnable(this.m_actualDisabledBarItems, true);
							// Order matters: the stored disabled set is re-enabled, the stored
							// enabled set is disabled, then the ScannerSelected enabled group is
							// applied, so any item in that group ends enabled even if the previous
							// step turned it off.
							SetEnable(this.m_actualEnabledBarItems, false);
							this.SetEnable(this.m_enabledBarItemsDuringScannerSelected, true);

							// Enable your application controls
							viewer_batchThumbnailViewerUI.Enabled = true;
							viewer_singleImageViewer.Enabled = true;

							// Update status text
							int pages = _lastPageCount;
							// The count decides the resource: 1 page uses the singular text; 0 or
							// 5 pages use the plural text.
							if (pages == 1)
							{
								barStaticItem_Statusbar_StatusMessage.Caption = string.Format(Resources.StatusBar_ScanCompleted_Singular, pages);
							}
							else
							{
								barStaticItem_Statusbar_StatusMessage.Caption = string.Format(Resources.StatusBar_ScanCompleted_Plural, pages);
							}
							// -1 means no pending count; Scanning resets it to 0 when the next
							// scan starts.
							_lastPageCount = -1;
							SetSuperTip(this.m_actualDisabledBarItems, SupertipType.ItemDisable, string.Empty); //JIRA 3728
							_scanMgr.ScanSettings.Enabled = true;
						}
						else if (e.OldState == ApplicationState.Saving)
                        {
                            // When m_bSaveAndExit is set, the stored sets are not reverted and the
                            // viewers stay disabled.
                            if (!m_bSaveAndExit)
                            {
                                //JIRA 3728
                                // Disable/Enable UI items
                                SetEnable(this.m_actualDisabledBarItems, true);
                                SetEnable(this.m_actualEnabledBarItems, false);

                                // Enable your application controls
                                viewer_batchThumbnailViewerUI.Enabled = true;
                                viewer_singleImageViewer.Enabled = true;
                                _scanMgr.ScanSettings.Enabled = true;

                                // The progress bar and cancel button are hidden only when no save
                                // is still in progress; otherwise they stay visible.
                                if (!m_bSavingInProgress)
                                {
                                    barEditItem_SaveProgress.Visibility = BarItemVisibility.Never;
                                    barEditItem_SaveProgress.Enabled = false;
                                    barButtonItem_SavingCancel.Visibility = BarItemVisibility.Never;
                                    barButtonItem_SavingCancel.Enabled = false;
                                }
                                SetSuperTip(this.m_actualDisabledBarItems, SupertipType.ItemDisable, string.Empty); //JIRA 3728
                                this.barStaticItem_Statusbar_StatusMessage.Caption = "";
                            }
                        }
                        //Home rebbon items depended from the output app type. This is only on scanner selected state and not for scanning or idle modes // JIRA 4247
                        if (!m_bSaveAndExit)
                        {
                            // The file-type compression buttons are enabled only for MultiPageTIFF
                            // or BIM output. This runs for every transition into ScannerSelected
                            // unless save-and-exit is set.
                            bool dependedFromOutputType = (_applicationSettings.ScanOutputAppType == FastScanOutputAppType.MultiPageTIFF ||
                                _applicationSettings.ScanOutputAppType == FastScanOutputAppType.BIM);
                            barButtonItem_Home_File_Type_CCITTGroup3.Enabled = dependedFromOutputType;
                            barButtonItem_Home_File_Type_CCITTGroup3_2D.Enabled = dependedFromOutputType;
                            barButtonItem_Home_File_Type_CCITTGroup4.Enabled = dependedFromOutputType;
                            barButtonItem_Home_File_Type_DeflateInflate.Enabled = dependedFromOutputType;
                            barButtonItem_Home_File_Type_JPEG.Enabled = dependedFromOutputType;
                            barButtonItem_Home_File_Type_JPEGTN2.Enabled = dependedFromOutputType;
                            barButtonItem_Home_File_Type_LZW.Enabled = dependedFromOutputType;
                            barButtonItem_Home_File_Type_PackBytes.Enabled = dependedFromOutputType;
                            barButtonItem_Home_File_Type_TIFF2.Enabled = dependedFromOutputType;
                            barButtonItem_Home_File_Type_Uncompressed.Enabled = dependedFromOutputType;
                        }
                        break;
            		// NoScanner has three cases, chosen by the previous state: Importing,
            		// ReservingScanner, or anything else.
            		case ApplicationState.NoScanner:
						if (e.OldState == ApplicationState.Importing)
						{
							// Disable/Enable UI items
							SetEnable(this.m_actualDisabledBarItems, true);
							SetEnable(this.m_actualEnabledBarItems, false);

							// Enable your application controls
							viewer_batchThumbnailViewerUI.Enabled = true;
							viewer_singleImageViewer.Enabled = true;

							// Update status text
							int pages = _lastPageCount;
							if (pages == 1)
							{
								barStaticItem_Statusbar_StatusMessage.Caption = string.Format(Resources.StatusBar_ImportCompleted_Singular, pages);
							}
							else
							{
								barStaticItem_Statusbar_StatusMessage.Caption = string.Format(Resources.StatusBar_ImportCompleted_Plural, pages);
							}
							// The count is cleared as in the scanning case, so the next import
							// starts from a fresh value.
							_lastPageCount = -1;
							barStaticItem_Statusbar_StatusMessage.Caption = Resources.StatusBar_Normal;
						}
						else if (e.OldState ==  ApplicationState.ReservingScanner)
						{
							// Disable/Enable UI items
							SetEnable(this.m_actualDisabledBarItems, true);
							SetEnable(this.m_actualEnabledBarItems, false);
						}
						else
						{
							// Disable/Enable UI items
							SetEnable(this.m_disabledBarItemsDuringNoScanner, false);
							SetEnable(this.m_enabledBarItemsDuringNoScanner, true);
							barStaticItem_Statusbar_StatusMessage.Caption = Resources.StatusBar_Normal;
						}
						// Scan settings are always disabled with no scanner, whichever branch ran,
						// and the stored disabled set loses its supertip.
						_scanMgr.ScanSettings.Enabled = false;
                        SetSuperTip(this.m_disabledBarItemsDuringNoScanner, SupertipType.ItemDisable, Galtarix.VRS.UI.MainFormFS.Properties.TooltipResources.Not_Available_When_No_Scanner);
                        SetSuperTip(this.m_actualDisabledBarItems, SupertipType.ItemDisable, string.Empty); //JIRA 3728
						break;
                    case ApplicationState.Scanning:
                        // The page counter starts at zero, and the document's page count at scan
                        // start is kept in _startedPageCount.
                        _lastPageCount = 0;
                        _startedPageCount = _documentManager.PageCount;
                        _scanMgr.ScanSettings.Enabled = false;
                        //JIRA 3728 only active for always visible branchs
                        this.m_actualDisabledBarItems = SetEnable(this.m_disabledBarItemsDuringScanning, false);
                        this.m_actualEnabledBarItems = SetEnable(this.m_enabledBarItemsDuringScanning, true);
                        // Both viewers are disabled for the scan and re-enabled on the
                        // ScannerSelected transition from Scanning.
                        viewer_batchThumbnailViewerUI.Enabled = false;
                        viewer_singleImageViewer.Enabled = false;
                        barStaticItem_Statusbar_StatusMessage.Caption = string.Format(Resources.StatusBar_OnScanStarted);
                        SetSuperTip(this.m_disabledBarItemsDuringScanning, SupertipType.ItemDisable, Galtarix.VRS.UI.MainFormFS.Properties.TooltipResources.Not_Available_During_Scanning);
                        break;
                    case ApplicationState.Saving:
                         _scanMgr.ScanSettings.Enabled = false;
                        //JIRA 3728 only active for always visible branchs
                        this.m_actualDisabledBarItems = SetEnable(this.m_disabledBarItemsDuringSaving, false);
                        this.m_actualEnabledBarItems = SetEnable(this.m_enabledBarItemsDuringSaving, true);
                        viewer_batchThumbnailViewerUI.Enabled = false;
                        viewer_singleImageViewer.Enabled = false;
                        barStaticItem_Statusbar_StatusMessage.Caption = string.Format(Resources.StatusBar_OnSaveStarted);
                        // The progress bar and cancel button are shown here and hidden again on
                        // leaving Saving, unless m_bSavingInProgress is still set then.
                        barEditItem_SaveProgress.Visibility = BarItemVisibility.Always;
                        barEditItem_SaveProgress.Enabled = true;
                        
                        barButtonItem_SavingCancel.Visibility = BarItemVisibility.Always;
                        barButtonItem_SavingCancel.Enabled = true;
                        SetSuperTip(this.m_disabledBarItemsDuringSaving, SupertipType.ItemDisable, Galtarix.VRS.UI.MainFormFS.Properties.TooltipResources.Not_Available_During_Saving);
                        break;
				}
				// If a stop before exit was requested, the flag is cleared and the form closes
				// once the state's UI changes are applied, skipping the refresh calls.
				if (_isStoppingActionBeforeExit)
				{
					_isStoppingActionBeforeExit = false;
					Close();
				}
				else
				{
                    // Group refreshes run only after the form has loaded and not during
                    // save-and-exit. ClearSuperTipTailForExceptionBarItems runs last, after the
                    // status bar and navigation are updated.
                    if (!this.m_bSaveAndExit && this.m_bMainformLoaded)
                    {
                        this.UpdateFileGroupItemsState();
                        this.UpdateFileTypeGroupItemsState(GetCheckedFileType());
                        this.UpdateQATItemsState();
                        this.UpdateApplicationMenuItemsState();
                        this.UpdateStatusBarControls();
                        this.UpdateStatusForPageNavigation();
                        this.ClearSuperTipTailForExceptionBarItems();
                    }
				}
            }
            catch(Exception ce)
            {
                // The caption names the handler, so the box shows which handler failed.
                MessageBox.Show(ce.Message + "\r\n" + ce.StackTrace, "CommandManager_ApplicationStateChanged");
            }
        }
        #endregion

        /// <summary>
        /// Enter ('\r') forces validation. Control characters with codes up to 31, such as
        /// backspace (8), pass through. Any other character that is not '0' to '9' is swallowed, so
        /// '5' is kept and 'a' is dropped.
        /// </summary>
        private void repoItem_Statusbar_PageWindow_KeyPress(object sender, KeyPressEventArgs e)
        {
			try
			{
				ComboBoxEdit cbe = sender as ComboBoxEdit;
				if (e.KeyChar == '\r')
				{
					cbe.DoValidate();
				}
				else if (e.KeyChar > 31)
				{
					if (e.KeyChar < '0' || e.KeyChar > '9')	e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				// The key is marked handled before the exception is rethrown to the caller.
				e.Handled = true;
				throw ex;
			}
        }

        /// <summary>
        /// Marks the editor as just entered so the next MouseUp selects its whole text.
        /// </summary>
        private void repoItem_Statusbar_PageWindow_Enter(object sender, EventArgs e)
        {
            ComboBoxEdit cbe = sender as ComboBoxEdit;
            if (cbe == null)
            {
                return;
            }
            cbe.Tag = "Entering";
        }

        /// <summary>
        /// Accepts only a page number from 1 to the number of list items. Non-numeric text parses
        /// to 0 and so fails the lower bound. With 5 items, "7" and "0" are rejected and "3" is
        /// accepted. A rejected entry reverts the text to the current EditValue, or empty, and
        /// cancels so focus stays in the box.
        /// </summary>
        private void repoItem_Statusbar_PageWindow_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ComboBoxEdit cbe = sender as ComboBoxEdit;

			int num = -1;
			int.TryParse(cbe.Text, out num);
			if (num > ((RepositoryItemComboBox)barEditItem_Statusbar_PageWindow.Edit).Items.Count || num < 1)
			{
                if (barEditItem_Statusbar_PageWindow.EditValue != null)
                {
                    cbe.Text = this.barEditItem_Statusbar_PageWindow.EditValue.ToString();
                }
                else
                {cbe.Text = string.Empty;}
				e.Cancel = true;
			}
        }

        private void UpdateStatusForPageNavigation()
        {
            // Each navigation control's Enabled state is read from the commands manager, with no
            // local page logic.
            this.barButtonItem_Statusbar_PreviousPage.Enabled = this._commandsManager.CanPreviousPage();
            this.barButtonItem_Statusbar_NextPage.Enabled = this._commandsManager.CanNextPage();
            this.barButtonItem_Statusbar_FirstPage.Enabled = this._commandsManager.CanFirstPage();
            this.barButtonItem_Statusbar_LastPage.Enabled = this._commandsManager.CanLastPage();
            this.barEditItem_Statusbar_PageWindow.Enabled = this._commandsManager.CanGotoPage();
        }

        private void repoItem_Statusbar_PageWindow_MouseUp(object sender, MouseEventArgs e)
        {
			ComboBoxEdit cbe = sender as ComboBoxEdit;

			// Only the first mouse-up after entering selects all text; the Tag then becomes
			// "Entered", so later clicks place the caret normally.
			if (cbe.Tag != null && cbe.Tag.ToString() == "Entering")
			{
				cbe.Select(0, cbe.Text.Length);
				cbe.Tag = "Entered";
			}
        }

        private void repoItem_Statusbar_PageWindow_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                ComboBoxEdit cbe = sender as ComboBoxEdit;
                // Null or empty values are allowed so the box can be cleared; any other
                // non-integer value cancels the change. The page range is not checked here;
                // Validating checks it.
                if (e.NewValue == null || e.NewValue.ToString() == "" ) return;
                string editValue = e.NewValue.ToString();
                int num = 0;
                if (!int.TryParse(editValue, out num))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception)
            {
                e.Cancel = true;
            }
        }

        private void barButtonItem_Statusbar_LastPage_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each navigation button only forwards to the commands manager; the page box is
            // updated through SetCurrentPage.
            _commandsManager.GotoLastPage();
        }

        private void barButtonItem_Statusbar_NextPage_ItemClick(object sender, ItemClickEventArgs e)
        {
            _commandsManager.GotoNextPage();
        }

        private void barButtonItem_Statusbar_PreviousPage_ItemClick(object sender, ItemClickEventArgs e)
        {
            _commandsManager.GotoPreviousPage();
        }

        private void barButtonItem_Statusbar_FirstPage_ItemClick(object sender, ItemClickEventArgs e)
        {
            _commandsManager.GotoFirstPage();
        }

		/// <summary>
		/// Rebuilds the page list as "1".."pages"; 0 or a negative count leaves it empty. For pages
		/// = 3 the items are "1", "2", "3".
		/// </summary>
		public void UpdatePageList(int pages)
		{
			ComboBoxItemCollection items = null;
		        
			try
			{
                items = ((RepositoryItemComboBox)this.barEditItem_Statusbar_PageWindow.Edit).Items;
                // BeginUpdate batches the clear and adds; the finally block makes sure EndUpdate
                // runs even if filling throws, but only if the items collection was obtained.
                items.BeginUpdate();
                items.Clear();

                for (int i = 1; i <= pages; i++)
				{
					items.Add(i.ToString());
				}
			}
			finally
			{
				if (items != null)
				{
					items.EndUpdate();
				}
			}
            // No page is selected after a rebuild until SetCurrentPage writes one.
            this.barEditItem_Statusbar_PageWindow.EditValue = "";
		}

        public void SetCurrentPage(int pageNumber)
        {
			// -1 means no current page and clears the box.
			if (pageNumber == -1)
			{
                this.barEditItem_Statusbar_PageWindow.EditValue = "";
			}
			else
			{
                string editValue = this.barEditItem_Statusbar_PageWindow.EditValue as string;
                int num = -1;
                // The value is written only when it differs, so matching values cause no EditValue
                // change. If the box shows "3", page 3 leaves it untouched and page 4 writes "4";
                // an empty or non-numeric value is always overwritten.
                if (!string.IsNullOrEmpty(editValue) && int.TryParse(editValue, out num))
                {
                    if (num != pageNumber)
                    {
                        this.barEditItem_Statusbar_PageWindow.EditValue = pageNumber.ToString();
                    }
                }
                else
                {
                    this.barEditItem_Statusbar_PageWindow.EditValue = pageNumber.ToString();
                }
			}
            // Navigation buttons are refreshed on every call, including the -1 case.
            UpdateStatusForPageNavigation();
        }

        private bool IsAllowedToAddorRemoveRibbonItemFromQAT(BarItem item)
        {
            bool allow = true;
            // Scan All, Scan One, Stop, Delete and VRS Processing cannot be added to or removed
            // from the Quick Access Toolbar; every other item can.
            if (item == this.barButtonItem_Home_Scan_ScanAll ||
                    item == this.barButtonItem_Home_Scan_ScanOne ||
                    item == this.barButtonItem_Home_Scan_Stop ||
                    item == this.barButtonItem_Home_File_Delete ||
					item == this.barButtonItem_Home_ImageQuality_VRSProcessing)
            {
                allow = false;                
            }
            else
            {
                allow = true;
            }

            return allow;
        }

        private void SetFocusOnCurrentViewer()
        {
            // Focus goes to the viewer that matches the status bar's view mode, with the thumbnail
            // viewer for any mode other than SingleImage.
            if ( this.galtarixRibbonStatusBar1.ViewMode == ViewModeEnum.SingleImage)
                this.viewer_singleImageViewer.Focus();
            else
                this.viewer_batchThumbnailViewerUI.Focus();
        }

        private void dockManager_Performance_ImageInfo_Sizing(object sender, SizingEventArgs e)
        {
            // The panel may be at most half the form's width: on a 1200-pixel form, resizing to
            // 601 is cancelled and 600 is allowed.
            if (e.NewSize.Width > this.Width / 2)
            {
                e.Cancel = true;               
            }
        }

        private void dockManager_Performance_ImageInfo_StartDocking(object sender, DockPanelCancelEventArgs e)
        {
            // Docking is always cancelled, so the panel cannot be docked elsewhere by dragging.
            e.Cancel = true;
        }

        private void barStaticItem_Statusbar_ScannerName_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {
            // Opens the scanner dialog on a double-click of the scanner name, then returns focus
            // to the main form.
            this._scanMgr.ShowAdvancedScannerDialog();
            this.Focus();
        }

        /// <summary>
        /// Returns the common string with the specified side
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private string GetLocalizedSide(Galtarix.Eclipse.Toolkit.Pages.Page.Type type)
        {
            string returnValue = string.Empty;
            // FRONT and BACK map to their own texts; any other page type gets the shared "none"
            // text.
            switch (type)
            {
                case Galtarix.Eclipse.Toolkit.Pages.Page.Type.FRONT:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.Image_Info_Image_Side_Value_Front;
                    break;
                case Galtarix.Eclipse.Toolkit.Pages.Page.Type.BACK:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.Image_Info_Image_Side_Value_Back;
                    break;
                default:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.Image_Info_Value_None;
                    break;
            }
            return returnValue;
        }

        private string GetLocalizedOutputColor(Galtarix.Eclipse.Toolkit.ColorMode colorMode)
        {
            string returnValue = string.Empty;
            // Binary, color and gray map to their texts; any other color mode gets the "none"
            // text.
            switch (colorMode)
            {
                case Galtarix.Eclipse.Toolkit.ColorMode.BINARY:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.Image_Info_Image_OuputColor_Value_BW;
                    break;
                case Galtarix.Eclipse.Toolkit.ColorMode.COLOR:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.Image_Info_Image_OuputColor_Value_Color;
                    break;
                case Galtarix.Eclipse.Toolkit.ColorMode.GRAY:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.Image_Info_Image_OuputColor_Value_Grayscale;
                    break;
                default:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.Image_Info_Value_None;
                    break;
            }
            return returnValue;
        }

        private string GetLocalizedCompressionFormat(Galtarix.Eclipse.Toolkit.Storage.CompressionFormat compressionFormat)
        {
            string returnValue = string.Empty;
            // Compression names come from the Home tab file-type button captions, so the info
            // panel shows the same wording as the ribbon; unlisted formats get the "none" text.
            switch (compressionFormat)
            {
                case Galtarix.Eclipse.Toolkit.Storage.CompressionFormat.CCITTGROUP3:
                    returnValue = barButtonItem_Home_File_Type_CCITTGroup3.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.Storage.CompressionFormat.CCITTGROUP3_2D:
                    returnValue = barButtonItem_Home_File_Type_CCITTGroup3_2D.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.Storage.CompressionFormat.CCITTGROUP4:
                    returnValue = barButtonItem_Home_File_Type_CCITTGroup4.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.Storage.CompressionFormat.JPEG:
                    returnValue = barButtonItem_Home_File_Type_JPEG.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.Storage.CompressionFormat.JPEG_TN2:
                    returnValue = barButtonItem_Home_File_Type_JPEGTN2.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.Storage.CompressionFormat.LZW:
                    returnValue = barButtonItem_Home_File_Type_LZW.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.Storage.CompressionFormat.PACKBYTES:
                    returnValue = barButtonItem_Home_File_Type_PackBytes.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.Storage.CompressionFormat.UNCOMPRESSED:
                    returnValue = barButtonItem_Home_File_Type_Uncompressed.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.Storage.CompressionFormat.TIFF2:
                    returnValue = barButtonItem_Home_File_Type_TIFF2.Caption;
                    break;
                case Galtarix.Eclipse.Toolkit.Storage.CompressionFormat.DEFLATEINFLATE:
                    returnValue = barButtonItem_Home_File_Type_DeflateInflate.Caption;
                    break;
                default:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.Image_Info_Value_None;
                    break;
            }
            return returnValue;
        }

        private string GetLocalizedPatchCodeType(Galtarix.Eclipse.Toolkit.PatchCodeType patchCodeType)
        {
            string returnValue = string.Empty;
            // Each listed patch type maps to its resource name; any patch code not listed here
            // falls to the "none" text.
            switch (patchCodeType)
            {
                case Galtarix.Eclipse.Toolkit.PatchCodeType.PATCH_I:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.PatchCode_PatchI_Name;
                    break;
                case Galtarix.Eclipse.Toolkit.PatchCodeType.PATCH_II:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.PatchCode_PatchII_Name;
                    break;
                case Galtarix.Eclipse.Toolkit.PatchCodeType.PATCH_III:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.PatchCode_PatchIII_Name;
                    break;
                case Galtarix.Eclipse.Toolkit.PatchCodeType.PATCH_IV:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.PatchCode_PatchIV_Name;
                    break;
                case Galtarix.Eclipse.Toolkit.PatchCodeType.PATCH_VI:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.PatchCode_PatchVI_Name;
                    break;
                case Galtarix.Eclipse.Toolkit.PatchCodeType.PATCH_T:
                    returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.PatchCode_PatchT_Name;
                    break;
				default:
					returnValue = Galtarix.VRS.UI.MainFormFS.Properties.Resources.Image_Info_Value_None;
					break;
			}
			return returnValue;
		}

    }
}
