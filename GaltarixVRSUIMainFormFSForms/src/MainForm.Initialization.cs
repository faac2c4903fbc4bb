using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS;
using Galtarix.VRS.UI.Common.BatchViewer;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.CommandsManagerFS;
using Galtarix.VRS.UI.DocumentManagerFS;
using Galtarix.VRS.UI.MainFormFS.Properties;
using Galtarix.VRS.UI.ScanManagerFS;
using Galtarix.VRS.UI.SingleImageManagerFS;
using Galtarix.VRS.UI.ThumbnailManagerFS;
using GaltarixVRS.Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Images = DevExpress.Utils.Images;

namespace Galtarix.VRS.UI.MainFormFS.Forms
{
    public partial class MainForm : RibbonForm, IKeyboardActor
    {
        #region Protected Methods
        /// <summary>
        /// Releases the form's resources and detaches its handlers. The m_bDisposed guard makes a
        /// second call a no-op. The flag is set only after base.Dispose returns, so if an earlier
        /// step throws, a later call will run the whole sequence again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Guards against repeated disposal, for example a direct Dispose call followed by
            // another one from the container.
            if (m_bDisposed)
            {
                return;
            }

            if (m_balloonToolTipController != null)
            {
                // Dispose the BalloonToolTipController control.
                using (m_balloonToolTipController) { }
                // The empty using block has already called Dispose on the controller. Clearing the
                // field means a second pass skips this block.
                m_balloonToolTipController = null;
            }

            // Unsubscribe to events.
            this.barSkinGallery_Resources_Theme.GalleryItemClick -= BarSkinGallery_Resources_Theme_GalleryItemClick;
            this.barButtonItem_SavingCancel.ItemClick -= BarButtonItem_SavingCancel_ItemClick;
            this.Ribbon.Toolbar.ItemLinks.CollectionChanged -= ItemLinks_CollectionChanged;
            this.barEditItem_Statusbar_PageWindow.EditValueChanged -= BarEditItem_Statusbar_PageWindow_EditValueChanged;
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits.EditValueChanging -= repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits_EditValueChanging;
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Start.EditValueChanging -= repoItem_ScanSettings_ImprintingAnnotation_Counter_Start_EditValueChanging;
            this.repoItem_ScanSettings_ImprintingAnnotation_FontSize.KeyUp -= repoItem_ScanSettings_ImprintingAnnotation_FontSize_KeyUp;
            this.repoItem_ScanSettings_ImprintingAnnotation_TextOrientation.KeyUp -= repoItem_ScanSettings_ImprintingAnnotation_TextOrientation_KeyUp;
            this.barButtonItem_Home_ImageQuality_VRSProcessing.ItemClick -= barButtonItem_Home_ImageQuality_VRSProcessing_ItemClick;
            this.barButtonItem_Printing_Cancel.ItemClick -= barButtonItem_Printing_Cancel_ItemClick;
            this.barButtonItem_ScanSettings_BarCode_Types.DownChanged -= barButtonItem_ScanSettings_BarCode_Types_DownChanged;
            this.barButtonItem_ScanSettings_Feeder_ADF.ItemClick -= barButtonItem_ScanSettings_Feeder_ADF_ItemClick;
            this.barButtonItem_ScanSettings_Feeder_Flatbed.ItemClick -= barButtonItem_ScanSettings_Feeder_Flatbed_ItemClick;
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Annotation.ItemClick -= barButtonItem_ScanSettings_ImprintingAnnotation_Annotation_ItemClick;
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter.DownChanged -= barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter_DownChanged;
            this.barButtonItem_ScanSettings_OutputColor_BW.ItemClick -= barButtonItem_ScanSettings_OutputColor_BW_ItemClick;
            this.barButtonItem_ScanSettings_OutputColor_Color.ItemClick -= barButtonItem_ScanSettings_OutputColor_Color_ItemClick;
            this.barButtonItem_ScanSettings_OutputColor_Grayscale.ItemClick -= barButtonItem_ScanSettings_OutputColor_Grayscale_ItemClick;
            this.barButtonItem_ScanSettings_Paper_LongPaper.ItemClick -= barButtonItem_ScanSettings_Paper_LongPaper_ItemClick;
            this.barButtonItem_ScanSettings_PatchCode_Types.DownChanged -= barButtonItem_ScanSettings_PatchCode_Types_DownChanged;
            this.barButtonItem_ScanSettings_Sides_BothSides.ItemClick -= barButtonItem_ScanSettings_Sides_BothSides_ItemClick;
            this.barButtonItem_ScanSettings_Sides_OneSide.ItemClick -= barButtonItem_ScanSettings_Sides_OneSide_ItemClick;
            this.barButtonItem_Statusbar_FirstPage.ItemClick -= barButtonItem_Statusbar_FirstPage_ItemClick;
            this.barButtonItem_Statusbar_LastPage.ItemClick -= barButtonItem_Statusbar_LastPage_ItemClick;
            this.barButtonItem_Statusbar_NextPage.ItemClick -= barButtonItem_Statusbar_NextPage_ItemClick;
            this.barButtonItem_Statusbar_PreviousPage.ItemClick -= barButtonItem_Statusbar_PreviousPage_ItemClick;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits.EditValueChanged -= barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits_EditValueChanged;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start.EditValueChanged -= barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start_EditValueChanged;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step.EditValueChanged -= barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step_EditValueChanged;
            this.barEditItem_ScanSettings_ImprintingAnnotation_FontSize.EditValueChanged -= barEditItem_ScanSettings_ImprintingAnnotation_FontSize_EditValueChanged;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.EditValueChanged -= barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix_EditValueChanged;
            this.barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset.EditValueChanged -= barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset_EditValueChanged;
            this.barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation.EditValueChanged -= barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation_EditValueChanged;
            this.barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset.EditValueChanged -= barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset_EditValueChanged;
            this.barEditItem_ScanSettings_Resolution_DPI.EditValueChanged -= barEditItem_ScanSettings_Resolution_DPI_EditValueChanged;
            this.barStaticItem_Statusbar_ScannerName.ItemDoubleClick -= barStaticItem_Statusbar_ScannerName_ItemDoubleClick;
            this.galleryDropDown_Home_File_Type.GalleryItemClick -= galleryDropDown_Home_File_Type_GalleryItemClick;
            this.galleryDropDown_ScanSettings_Paper_PaperSetup.GalleryItemClick -= galleryDropDown_ScanSettings_Paper_PaperSetup_GalleryItemClick;
            // Handlers attached to the form itself are removed last. Like the rest of this block,
            // this runs whether disposing is true or false.
            this.HelpRequested -= MainForm_HelpRequested;
            this.galtarixRibbonStatusBar1.EndZoomingByMouse -= galtarixRibbonStatusBar1_EndZoomingByMouse;
            this.galtarixRibbonStatusBar1.ViewModeChanged -= galtarixRibbonStatusBar1_ViewModeChanged;
            this.repoItem_Statusbar_PageWindow.EditValueChanging -= repoItem_Statusbar_PageWindow_EditValueChanging;
            this.repoItem_Statusbar_PageWindow.Enter -= repoItem_Statusbar_PageWindow_Enter;
            this.repoItem_Statusbar_PageWindow.KeyPress -= repoItem_Statusbar_PageWindow_KeyPress;
            this.repoItem_Statusbar_PageWindow.MouseUp -= repoItem_Statusbar_PageWindow_MouseUp;
            this.repoItem_Statusbar_PageWindow.Validating -= repoItem_Statusbar_PageWindow_Validating;
            this.toolTipController1.GetActiveObjectInfo -= toolTipController1_GetActiveObjectInfo;
            this.ribbon.ItemClick -= ribbon_ItemClick;
            this.ribbon.ShowCustomizationMenu -= ribbon_ShowCustomizationMenu;
            this.Ribbon.Toolbar.ItemLinks.CollectionChanged -= ItemLinks_CollectionChanged;
            this.Resize -= MainForm_Resize;
            this.Shown -= MainForm_Shown;
            this.Load -= MainForm_Load;
            this.Move -= MainForm_Move;
            this.FormClosing -= MainForm_FormClosing;
            this.FormClosed -= MainForm_FormClosed;

            // The cancellation source is disposed once and then nulled, so any later null check
            // treats it as gone rather than using a disposed instance.
            if (m_oCancellationTokenSource != null)
            {
                m_oCancellationTokenSource.Dispose();
                m_oCancellationTokenSource = null;
            }

            // Designer components are released only on an explicit Dispose (disposing true). The
            // handler detachment above runs on both paths.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base RibbonForm disposes its own controls and handle after this class has
            // cleaned up its state.
            base.Dispose(disposing);

            // Set last, so the guard at the top only trips once the whole sequence has completed.
            m_bDisposed = true;
        }

        #endregion

        #region Private Event Handlers
        /// <summary>
        /// Runs when the default look and feel changes. It copies one frame of the "LargeButton"
        /// skin image into the images of "LargeSplitButton2" and "LargeSplitButton", then forces a
        /// look-and-feel change notification so controls repaint with the edited bitmaps.
        /// </summary>
        private void Default_StyleChanged(object sender, EventArgs e)
        {
            string skin = UserLookAndFeel.Default.ActiveSkinName;

            // Manually flip around the large split button not focused image.
            SkinElement element = SkinManager.GetSkinElement(SkinProductId.Ribbon, UserLookAndFeel.Default, "LargeSplitButton2");
            SkinElement nonFocusedElement = SkinManager.GetSkinElement(SkinProductId.Ribbon, UserLookAndFeel.Default, "LargeButton");

            // origItems holds the separate frames of the "LargeButton" image. The frame at index
            // normal is the source for both split-button images below.
            Images origItems = nonFocusedElement.Image.GetImages().Images;
            int normal = 4;
            Images imageSource = element.Image.GetImages().Images;
            int rotate = 2;
            // The source frame's size sets the drawing offset: with rotate = 2 and a frame 22
            // pixels high, the frame is drawn at y = 44, the third frame-height band of the target
            // image.
            Image src = origItems[normal];
            Size sz = src.Size;
            using (Graphics g = Graphics.FromImage(element.Image.Image))
            {
                // SourceCopy replaces the destination pixels, including alpha, instead of
                // blending. Transparent parts of the source therefore clear the old content rather
                // than letting it show through.
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                // Drawing into element.Image.Image changes the skin's shared bitmap in place, so
                // every control using that element sees the change.
                g.DrawImage(src, new Point(0, (rotate*sz.Height)));
            }

            // Manually flip around the large split button not focused image.
            element = SkinManager.GetSkinElement(SkinProductId.Ribbon, UserLookAndFeel.Default, "LargeSplitButton");

            imageSource = element.Image.GetImages().Images;

            // The same "LargeButton" frame is reused, so both split-button elements get identical
            // content in that band.
            src = origItems[normal];
            sz = src.Size;
            using (Graphics g = Graphics.FromImage(element.Image.Image))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                g.DrawImage(src, new Point(0, (rotate*sz.Height)));
            }

            // Without this notification, controls already painted with the old skin images would
            // not refresh until another style change.
            LookAndFeelHelper.ForceDefaultLookAndFeelChanged();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Creates the batch thumbnail viewer in code and places it in clientPanel. It must run
        /// before InitializeManagersAndEvents, which passes this control to the thumbnail manager.
        /// </summary>
        private void InitializeThumbnailControl()
        {
            // Create the control.
            viewer_batchThumbnailViewerUI = new BatchThumbnailViewerUI();

            // Fully initialize control.
            viewer_batchThumbnailViewerUI.Initialize(new GaltarixToolTipController(), null, null, null, new GaltarixVScrollBar());

            // Fill docking makes the control take the whole client panel, so the Size below is
            // only the starting size before layout.
            this.viewer_batchThumbnailViewerUI.Dock = DockStyle.Fill;
            this.viewer_batchThumbnailViewerUI.Location = new Point(0, 0);
            this.viewer_batchThumbnailViewerUI.Name = "batchThumbnailViewerUI1";
            // With ScrollToActive set, the viewer is asked to keep the active thumbnail scrolled
            // into view.
            viewer_batchThumbnailViewerUI.ScrollToActive = true;
            this.viewer_batchThumbnailViewerUI.Size = new Size(418, 172);
            this.viewer_batchThumbnailViewerUI.TabIndex = 0;

            // The viewer becomes part of the form's control tree here, so it is laid out and
            // disposed along with clientPanel.
            this.clientPanel.Controls.Add(this.viewer_batchThumbnailViewerUI);

            // SingleDocument is set after the control has been added to the panel, once it is
            // fully initialized.
            viewer_batchThumbnailViewerUI.SingleDocument = true;
        }

        /// <summary>
        /// Attaches the theme gallery click handler and applies the theme stored in the application
        /// settings. It then tells the command manager which skin is active, so _commandsManager
        /// must already exist.
        /// </summary>
        private void InitializeThemesGallery()
        {
            this.barSkinGallery_Resources_Theme.GalleryItemClick += BarSkinGallery_Resources_Theme_GalleryItemClick;

            // Determine the last theme that was selected by the user.
            string activeSkinName = _applicationSettings.Theme;
            // The stored name is mapped to a skin name the skin manager accepts, so a renamed or
            // missing theme does not leave an unusable skin name in place.
            string validSkinName = SkinManager.Default.GetValidSkinName(activeSkinName);

            // Set the last-used theme if it differs from the current one.
            if (String.Compare(defaultLookAndFeel.LookAndFeel.SkinName, validSkinName) != 0)
            {
                defaultLookAndFeel.LookAndFeel.SkinName = validSkinName;
                // The skin name is set and SetSkinStyle is called with the same value, so the
                // look-and-feel object and its style agree.
                defaultLookAndFeel.LookAndFeel.SetSkinStyle(validSkinName);
            }

            // This is called even when the skin did not change, so the command manager always
            // receives the skin that is actually in effect.
            _commandsManager.SwitchTheme(defaultLookAndFeel.LookAndFeel.SkinName);
        }

        /// <summary>
        /// Records the clicked theme in the application settings. This handler does not change the
        /// skin itself; it only decides what is stored and keeps the clicked item checked.
        /// </summary>
        private void BarSkinGallery_Resources_Theme_GalleryItemClick(object sender, GalleryItemClickEventArgs e)
        {
            // Determine the last theme that was selected by the user.
            string activeSkinName = _applicationSettings.Theme;
            // Galtarix themes carry their skin name in Tag. Other items have no tag, so the
            // fallback below uses the caption.
            string newSkinName = e.Item.Tag as string;

            // The tag will be empty for the DevEpress non-Galtarix themes. But we can simply take the caption.
            if (string.IsNullOrEmpty(newSkinName))
            {
                newSkinName = e.Item.Caption;
            }

            // Remember the last clicked theme in the settings so the checked theme is dictated by the
            // user selection and no longer by ActiveSkinName.
            if (string.Compare(newSkinName, activeSkinName, StringComparison.OrdinalIgnoreCase) != 0)
            {
                _applicationSettings.Theme = newSkinName;
            }
            else
            {
                // Re-selection of the active theme; re-set the checked state of the new item.
                if (!e.Item.Checked) e.Item.Checked = true;
            }
        }

        /// <summary>
        /// Used to determine which gallery got a click event. Useful for outputting debug information during development.
        /// </summary>
        /// <param name="sender">The gallery being clicked.</param>
        /// <param name="e">The actual gallery button being clicked.</param>
        private void Gallery_ItemClick(object sender, GalleryItemClickEventArgs e)
        {
            // The result is not used; the method only gives a place to inspect the event
            // arguments.
            string x = e.ToString();
        }

        /// <summary>
        /// Fills the five pairs of item lists used when the application enters scanning,
        /// no-scanner, selecting-scanner, scanner-selected and saving states. Each list is built
        /// from the current field references, so the designer items must already exist.
        /// </summary>
        private void InitializeBarItemsCollections()
        {
            m_disabledBarItemsDuringScanning = GetDisabledBarItemsDuringScanning();
            m_enabledBarItemsDuringScanning = GetEnabledBarItemsDuringScanning();

            m_disabledBarItemsDuringNoScanner = GetDisabledBarItemsDuringNoScanner();
            m_enabledBarItemsDuringNoScanner = GetEnabledBarItemsDuringNoScanner();

            m_disabledBarItemsDuringSelectingScanner = GetDisabledBarItemsDuringSelectingScanner();
            m_enabledBarItemsDuringSelectingScanner = GetEnabledBarItemsDuringSelectingScanner();

            m_disabledBarItemsDuringScannerSelected = GetDisabledBarItemsDuringScannerSelected();
            m_enabledBarItemsDuringScannerSelected = GetEnabledBarItemsDuringScannerSelected();

            // In this pair the enabled list is built before the disabled one, the reverse of the
            // other pairs; each getter is independent, so the order has no effect.
            m_enabledBarItemsDuringSaving = GetEnabledBarItemsDuringSaving();
            m_disabledBarItemsDuringSaving = GetDisabledBarItemsDuringSaving();
        }

        /// <summary>
        /// Returns a new list on each call with the file-type, image-quality, scanning,
        /// scanner-selection and scan-settings items, plus the admin console, exit, theme gallery
        /// and status bar page navigation items. These are the items to switch off while a print
        /// job is being prepared.
        /// </summary>
        private List<BarItem> GetDisabledBarItemsDuringPrintPreparing()
        {
            List<BarItem> itemsCollection = new List<BarItem>(new BarItem[]
                                                          {
                                                              this.barButtonItem_Home_File_Delete,
                                                              this.barButtonItem_Home_File_Options,
                                                              this.barButtonItem_Home_File_SaveAll,
                                                              this.barButtonItem_Home_File_Type,
                                                              this.barButtonItem_Home_File_Type_CCITTGroup3,
                                                              this.barButtonItem_Home_File_Type_CCITTGroup3_2D,
                                                              this.barButtonItem_Home_File_Type_CCITTGroup4,
                                                              this.barButtonItem_Home_File_Type_DeflateInflate,
                                                              this.barButtonItem_Home_File_Type_JPEG,
                                                              this.barButtonItem_Home_File_Type_JPEGTN2,
                                                              this.barButtonItem_Home_File_Type_LZW,
                                                              this.barButtonItem_Home_File_Type_PackBytes,
                                                              this.barButtonItem_Home_File_Type_TIFF2,
                                                              this.barButtonItem_Home_File_Type_Uncompressed,
                                                              this.barButtonItem_Home_ImageQuality_VRSProcessing,
                                                              this.barButtonItem_Home_ImageQuality_VRSSettings,
                                                              this.barButtonItem_Home_Scan_ScanAll,
                                                              this.barButtonItem_Home_Scan_ScanOne,
                                                              this.barButtonItem_Home_Scan_Stop,
                                                              this.barButtonItem_Home_Scanner_Select,
                                                              this.barButtonItem_ScanSettings_OutputColor_BW,
                                                              this.barButtonItem_ScanSettings_OutputColor_Grayscale,
                                                              this.barButtonItem_ScanSettings_OutputColor_Color,
                                                              this.barEditItem_ScanSettings_Resolution_DPI,
                                                              this.barButtonItem_ScanSettings_Feeder_ADF,
                                                              this.barButtonItem_ScanSettings_Feeder_Flatbed,
                                                              this.barButtonItem_ScanSettings_Sides_OneSide,
                                                              this.barButtonItem_ScanSettings_Sides_BothSides,
                                                              this.barButtonItem_ScanSettings_Paper_PageSetup,
                                                              this.barButtonItem_ScanSettings_Paper_LongPaper,
                                                              this.barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter,
                                                              this.barSubItem_ScanSettings_ImprintingAnnotation_Counter,
                                                              this.barButtonItem_ScanSettings_ImprintingAnnotation_Annotation,
                                                              this.barButtonItem_ScanSettings_BarCode_Types,
                                                              this.barButtonItem_ScanSettings_PatchCode_Types,
                                                              this.barButtonItem_ApplicationMenu_AdminConsole,
                                                              this.barButtonItem_ApplicationMenu_Exit,
                                                              this.barSkinGallery_Resources_Theme,
                                                              this.barButtonItem_Statusbar_FirstPage,
                                                              this.barButtonItem_Statusbar_LastPage,
                                                              this.barButtonItem_Statusbar_NextPage,
                                                              this.barButtonItem_Statusbar_PreviousPage,
                                                              this.barEditItem_Statusbar_PageWindow
                                                          });
            return itemsCollection;
        }

        /// <summary>
        /// The counterpart list holds only the print Cancel button, the one control left usable
        /// while printing is prepared.
        /// </summary>
        private List<BarItem> GetEnabledBarItemsDuringPrintPreparing()
        {
            List<BarItem> itemsCollection = new List<BarItem>(new BarItem[]
                                                          {
                                                              this.barButtonItem_Printing_Cancel,
                                                          });
            return itemsCollection;
        }

        /// <summary>
        /// Lets the command manager set the initial state of its controls and then locks the scan
        /// settings. This needs _commandsManager and _scanSettings, both created in
        /// InitializeManagersAndEvents.
        /// </summary>
        private void InitializeUIControlsState()
        {
            _commandsManager.InitializeUIsState();
            // After all the tab controls have been initialized (and _scanSettings),
            // we need to disable it so that the UI controls don't change any value.
            // This is to avoid a side effect where the scan settings will toggle the numeric control
            // to the device specific presets
            _scanSettings.Enabled = false;
        }

        /// <summary>
        /// Like InitializeThemesGallery, but it validates the skin currently assigned to
        /// defaultLookAndFeel instead of the theme stored in the settings. It then passes the
        /// result to the command manager.
        /// </summary>
        private void InitializeUIControlsSkin()
        {
            string skinName = SkinManager.Default.GetValidSkinName(defaultLookAndFeel.LookAndFeel.SkinName);
            if (String.Compare(defaultLookAndFeel.LookAndFeel.SkinName, skinName) != 0)
            {
                // Runs only when the current skin name is not valid as it stands, replacing it
                // with the name GetValidSkinName returns.
                defaultLookAndFeel.LookAndFeel.SkinName = skinName;
                defaultLookAndFeel.LookAndFeel.SetSkinStyle(skinName);
            }

            // Update client manual resources and notify about changing the BaseSkinName.
           _commandsManager.SwitchTheme(defaultLookAndFeel.LookAndFeel.SkinName);
        }

        /// <summary>
        /// Creates the managers in dependency order and subscribes the form to their events. Scan
        /// settings come first, then the scan manager that takes them. The document manager is
        /// built on the scan manager, the print manager on the document manager, and the command
        /// manager on all three. The two viewer managers are last and take the command and document
        /// managers.
        /// </summary>
        private void InitializeManagersAndEvents()
        {
            // set the selected page
            this.ribbon.SelectedPage = this.ribbonPage_Home;

            // The settings file sits directly under the application data folder, for example
            // "<ApplicationDataPath>\<ScanSettings.DefaultFileName>".
            string settingsSaveFilePath = Path.Combine(_applicationSettings.ApplicationDataPath, ScanSettings.DefaultFileName);
            //Load or Create Scan Settings object
            try
            {
                // An existing file is read with FromFile; with no file, default settings are
                // created and nothing is read from disk.
                _scanSettings = (File.Exists(settingsSaveFilePath)) ? ScanManagerFS.ScanSettings.FromFile(settingsSaveFilePath) : new Galtarix.VRS.UI.ScanManagerFS.ScanSettings();
            }
            catch (Exception)
            {
                // There's an error loading the file, so we want to recreate a new scan settings file.
                if (File.Exists(settingsSaveFilePath))
                {
                    // A failed delete is ignored; the application still continues with fresh
                    // default settings, and the old file stays on disk.
                    try
                    {
                        File.Delete(settingsSaveFilePath);
                    }
                    catch (Exception)
                    {
                    }
                }
                _scanSettings = new Galtarix.VRS.UI.ScanManagerFS.ScanSettings();
            }

            // The handler is attached before Initialize, so any ScanSettingsChanged raised during
            // initialization reaches ScanSettingsChanged.
            _scanSettings.ScanSettingsChanged += ScanSettingsChanged;
            _scanSettings.Initialize();

            // Initializing Scan Manager
            _scanMgr = new VscScanManager();

            // pass a log path set by application
            _scanMgr.Initialize("VrsEclipseApp", this, Path.Combine(_applicationSettings.ApplicationDataPath, @"Toolkit\Log"), m_oOemResourceManager.ApplicationName, Path.Combine(_applicationSettings.ApplicationDataPath, @"Toolkit\Image"));

            // The scan manager receives the settings object loaded or created above.
            _scanMgr.ScanSettings = _scanSettings;

            _scanMgr.NewSheetAvailable += ScanMgr_NewSheetAvailable;
            _scanMgr.ScanError += ScanMgr_ScanError;

            // The document manager is a process-wide instance. CreateInstance builds it around the
            // scan manager, and GetInstance then reads it back into the field.
            DocumentManager.CreateInstance(_scanMgr, this, m_oOemResourceManager);
            _documentManager = DocumentManager.GetInstance();

            _documentManager.PagesListChanged += DocumentManager_PagesListChanged;
            _documentManager.CurrentPageChanged += DocumentManager_CurrentPageChanged;
            _documentManager.PagesSelected += DocumentManager_PagesSelected;
            _documentManager.PagesUnselected += DocumentManager_PagesUnselected;

            _documentManager.DocumentError += DocumentManager_DocumentError;
            _documentManager.ReportProgress += DocumentManager_ReportProgress;
            _documentManager.DocumentSaved += DocumentManager_DocumentSaved;

            _printManager = new PrintManager();
            // DocumentBase object must be created and initialized before calling this initialization.
            _printManager.Initialize(_documentManager);
            // These handlers are attached to the print controller of the print manager's
            // PrintDocument, so they must be set after Initialize has given the print manager its
            // document.
            _printManager.PrintDocument.PrintController.StartPaging += MainForm_StartPaging;
            _printManager.PrintDocument.PrintController.EndPrinting += MainForm_EndPrinting;
                        
            // Initializing Commands Manager
            _commandsManager = new Commands(_scanMgr, _documentManager, galtarixRibbonStatusBar1, null, this, _printManager);
            // State changes reported by the command manager drive the form's handling of the item
            // lists built in InitializeBarItemsCollections.
            _commandsManager.ApplicationStateChanged += CommandsManager_ApplicationStateChanged;

            // Create and initialize the Thumbnail Viewer manager
            _thumbnailManager = BatchThumbnailViewerManager.CreateInstance();
            _thumbnailManager.Initialize(_commandsManager, _documentManager, viewer_batchThumbnailViewerUI, this, galtarixRibbonStatusBar1);
            // The thumbnail manager asks the form to update the zoom display through this event
            // instead of setting the status bar itself.
            _thumbnailManager.RequestUpdateZoomScaleUI += ThumbnailManager_RequestUpdateZoomScaleUI;

            // Create and initialize the Single Image Viewer manager
            _singleImageManager = new SingleImageManager();

            _singleImageManager.Initialize(_commandsManager, _documentManager, viewer_singleImageViewer, galtarixRibbonStatusBar1, null);
            // Zoom changes in the single-image viewer are picked up directly from its ImageViewer,
            // not through the manager.
            viewer_singleImageViewer.ImageViewer.ZoomChanged += ImageViewer_ZoomChanged;
        }

        /// <summary>
        /// Reports a document error to the user on the UI thread and stops any scan that is still
        /// running.
        /// </summary>
        private void DocumentManager_DocumentError(object sender, DocumentErrorEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // When called from another thread, the call is queued to the UI thread with
                // BeginInvoke and this call returns. The raising thread does not wait for the
                // message box.
                this.BeginInvoke(new EventHandler<DocumentErrorEventArgs>(DocumentManager_DocumentError), sender, e);

                return;
            }

            // A scan is stopped in every status except Ready and NoConnect, so a failed document
            // does not keep taking in new sheets.
            if (_scanMgr.Status != ScanManagerFS.Enumeration.ScanStatusEnum.Ready &&
                _scanMgr.Status != ScanManagerFS.Enumeration.ScanStatusEnum.NoConnect)
            {
                _scanMgr.StopScan();
            }

            // The text shown comes from the exception message, passed through
            // BuildMessageBasedOnRule before display.
            MsgBox.ShowError(this, GaltarixVRS.Common.UtilityHelper.BuildMessageBasedOnRule(e.Exception.Message));
        }

        /// <summary>
        /// Shows the completed-printing message in the status bar and hides the print Cancel
        /// button. Calls from other threads are moved to the UI thread first.
        /// </summary>
        private void MainForm_EndPrinting(object sender, GaltarixVRS.Common.PrintImageEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<GaltarixVRS.Common.PrintImageEventArgs>(MainForm_EndPrinting), sender, e);

                return;
            }

            // A page count above 1 uses the plural resource. A count of 3 gives the plural text
            // with 3, while 1 (or 0) uses the singular text.
            if (e.PageNumber > 1)
            {
                this.barStaticItem_Statusbar_StatusMessage.Caption = string.Format(Resources.PrintingPrulalCompleted, e.PageNumber);
            }
            else
            {
                this.barStaticItem_Statusbar_StatusMessage.Caption = string.Format(Resources.PrintingSingularCompleted, e.PageNumber);
            }

            // The Cancel button is hidden once printing ends, so it only appears while a print job
            // is active.
            this.barButtonItem_Printing_Cancel.Visibility = BarItemVisibility.Never;
        }

        #endregion
    }
}
