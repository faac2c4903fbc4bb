/*
 * Implements part of the ribbon main form: construction and one-time setup, plus helpers that turn
 * scanner settings into ribbon state and icons. The constructor builds the designer controls,
 * sizes the status bar, hides the save progress and cancel items, and creates the cancellation
 * source used while saving. InitializeMainForm must be called afterwards with the OCR engine. It
 * fetches the resource and settings singletons, runs the Initialize steps in a fixed order,
 * attaches event handlers, passes image-folder and profile settings to the toolkit, and hides some
 * ribbon groups. The page-number box and the saving-cancel button each route user input through a
 * handler, to page navigation and to the shared cancellation source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using GaltarixVRS.Common;
using Galtarix.Vrs.Ocr;
using Galtarix.VRS.FSC.Shared;
using Galtarix.VRS.UI.Common.BatchViewer;
using Galtarix.VRS.UI.CommandsManagerFS;
using Galtarix.VRS.UI.Common;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.DocumentManagerFS;
using Galtarix.VRS.UI.Common.ImageResources;
using Galtarix.VRS.UI.SingleImageManagerFS;
using Galtarix.VRS.UI.ThumbnailManagerFS;
using Galtarix.VRS.UI.ScanManagerFS;
using DevExpress.XtraBars.Ribbon;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Galtarix.Eclipse.Toolkit.Controllers;
using Paper = Galtarix.VRS.UI.Common.ImageResources.Paper;

namespace Galtarix.VRS.UI.MainFormFS.Forms
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm, Galtarix.VRS.UI.Common.Utilities.IKeyboardActor
    {
        /// <summary>
        /// Copies a setting's value object, enabled flag and disabled-state message onto a ribbon
        /// edit item, so the item reflects the setting's current state after each call.
        /// </summary>
        private void UpdateCommonSetting(Setting setting, BarEditItem barEditItem, Changes changes)
        {
            barEditItem.EditValue = setting.ValueObject;
            barEditItem.Enabled = setting.Enabled;
            // The message is attached as the Disabled-type supertip, so the text shown with the
            // disabled item comes from the setting, not from the ribbon designer.
            TooltipHelper.SetSupertip(barEditItem, SupertipType.Disabled, setting.DisabledMessage);
        }

        /// <summary>
        /// Same sync as UpdateCommonSetting for an on/off setting: the button's Down (pressed)
        /// state mirrors the boolean Value, so true shows the button pressed.
        /// </summary>
        private void UpdateToggleSetting(ToggleSetting setting, BarButtonItem barItem, Changes changes)
        {
            barItem.Down = setting.Value;
            barItem.Enabled = setting.Enabled;
            TooltipHelper.SetSupertip(barItem, SupertipType.Disabled, setting.DisabledMessage);
        }

        /// <summary>
        /// Chooses a paper icon from the Paper resource class by orientation, then by size;
        /// bLargeImage true gives the 32x32 image, false the 16x16 one. For example, A4 in
        /// landscape with bLargeImage false returns a4_landscape_16x16. PaperSize.None gives null,
        /// and any size without a case throws ArgumentOutOfRangeException.
        /// </summary>
        private Image GetPaperImage(Galtarix.VRS.UI.ScanManagerFS.Paper paper, bool bLargeImage)
        {
            // Only Portrait is tested. Every other orientation value, not just Landscape, goes to
            // the landscape branch.
            if (paper.Orientation == Galtarix.Eclipse.Toolkit.ScannerSetting.PaperOrientation.Portrait)
            {
                switch (paper.Size)
                {
                    // None breaks out of the switch instead of returning. Control then reaches the
                    // final return null, so callers must handle a missing image for this size.
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.None:
                        break;

                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A0:
                        {
                            // Each case follows the same pattern: small icon unless bLargeImage is
                            // set, otherwise the large icon of the same name.
                            if (!bLargeImage)
                                return Paper.a0_portrait_16x16;
                            return Paper.a0_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A1:
                        {
                            if (!bLargeImage)
                                return Paper.a1_portrait_16x16;
                            return Paper.a1_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A2:
                        {
                            if (!bLargeImage)
                                return Paper.a2_portrait_16x16;
                            return Paper.a2_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A3:
                        {
                            if (!bLargeImage)
                                return Paper.a3_portrait_16x16;
                            return Paper.a3_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A4:
                        {
                            if (!bLargeImage)
                                return Paper.a4_portrait_16x16;
                            return Paper.a4_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A5:
                        {
                            if (!bLargeImage)
                                return Paper.a5_portrait_16x16;
                            return Paper.a5_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A6:
                        {
                            if (!bLargeImage)
                                return Paper.a6_portrait_16x16;
                            return Paper.a6_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B:
                        {
                            if (!bLargeImage)
                                return Paper.b_portrait_16x16;
                            return Paper.b_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B0:
                        {
                            if (!bLargeImage)
                                return Paper.b0_portrait_16x16;
                            return Paper.b0_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B1:
                        {
                            if (!bLargeImage)
                                return Paper.b1_portrait_16x16;
                            return Paper.b1_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B2:
                        {
                            if (!bLargeImage)
                                return Paper.b2_portrait_16x16;
                            return Paper.b2_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B3:
                        {
                            if (!bLargeImage)
                                return Paper.b3_portrait_16x16;
                            return Paper.b3_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B4:
                        {
                            if (!bLargeImage)
                                return Paper.b4_portrait_16x16;
                            return Paper.b4_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B5:
                        {
                            if (!bLargeImage)
                                return Paper.b5_portrait_16x16;
                            return Paper.b5_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B6:
                        {
                            if (!bLargeImage)
                                return Paper.b6_portrait_16x16;
                            return Paper.b6_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.Legal:
                        {
                            if (!bLargeImage)
                                return Paper.legal_portrait_16x16;
                            return Paper.legal_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.Letter:
                        {
                            if (!bLargeImage)
                                return Paper.letter_portrait_16x16;
                            return Paper.letter_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.Min:
                        {
                            if (!bLargeImage)
                                return Paper.min_portrait_16x16;
                            return Paper.min_portrait_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.Max:
                        {
                            if (!bLargeImage)
                                return Paper.max_portrait_16x16;
                            return Paper.max_portrait_32x32;
                        }

                    // Reached by any PaperSize value without a case, including integers cast to
                    // the enum that match no named member.
                    default:
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                }
            }
            else
            {
                // Same size table as the portrait branch, but it returns the landscape resources.
                switch (paper.Size)
                {
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.None:
                        break;

                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A0:
                        {
                            if (!bLargeImage)
                                return Paper.a0_landscape_16x16;
                            return Paper.a0_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A1:
                        {
                            if (!bLargeImage)
                                return Paper.a1_landscape_16x16;
                            return Paper.a1_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A2:
                        {
                            if (!bLargeImage)
                                return Paper.a2_landscape_16x16;
                            return Paper.a2_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A3:
                        {
                            if (!bLargeImage)
                                return Paper.a3_landscape_16x16;
                            return Paper.a3_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A4:
                        {
                            if (!bLargeImage)
                                return Paper.a4_landscape_16x16;
                            return Paper.a4_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A5:
                        {
                            if (!bLargeImage)
                                return Paper.a5_landscape_16x16;
                            return Paper.a5_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.A6:
                        {
                            if (!bLargeImage)
                                return Paper.a6_landscape_16x16;
                            return Paper.a6_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B:
                        {
                            if (!bLargeImage)
                                return Paper.b_landscape_16x16;
                            return Paper.b_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B0:
                        {
                            if (!bLargeImage)
                                return Paper.b0_landscape_16x16;
                            return Paper.b0_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B1:
                        {
                            if (!bLargeImage)
                                return Paper.b1_landscape_16x16;
                            return Paper.b1_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B2:
                        {
                            if (!bLargeImage)
                                return Paper.b2_landscape_16x16;
                            return Paper.b2_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B3:
                        {
                            if (!bLargeImage)
                                return Paper.b3_landscape_16x16;
                            return Paper.b3_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B4:
                        {
                            if (!bLargeImage)
                                return Paper.b4_landscape_16x16;
                            return Paper.b4_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B5:
                        {
                            if (!bLargeImage)
                                return Paper.b5_landscape_16x16;
                            return Paper.b5_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.B6:
                        {
                            if (!bLargeImage)
                                return Paper.b6_landscape_16x16;
                            return Paper.b6_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.Legal:
                        {
                            if (!bLargeImage)
                                return Paper.legal_landscape_16x16;
                            return Paper.legal_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.Letter:
                        {
                            if (!bLargeImage)
                                return Paper.letter_landscape_16x16;
                            return Paper.letter_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.Min:
                        {
                            if (!bLargeImage)
                                return Paper.min_landscape_16x16;
                            return Paper.min_landscape_32x32;
                        }
                    case Galtarix.Eclipse.Toolkit.ScannerSetting.PaperSize.Max:
                        {
                            if (!bLargeImage)
                                return Paper.max_landscape_16x16;
                            return Paper.max_landscape_32x32;
                        }

                    default:
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                }
            }
            // Only PaperSize.None, in either orientation, reaches this line. Every other size
            // returns or throws inside its switch.
            return null;
        }

        /// <summary>
        /// Maps the four font sizes to fixed image indices. The indices do not follow enum order:
        /// Size1 gives 184 and Size2 gives 182. Any other value, including an undefined one,
        /// returns 0 without an error.
        /// </summary>
        private int GetFontSizeImageIndex(Galtarix.Eclipse.Toolkit.ScannerSetting.FontSize fontSize)
        {
            switch (fontSize)
            {
                case Galtarix.Eclipse.Toolkit.ScannerSetting.FontSize.Size1:
                    return 184;
                case Galtarix.Eclipse.Toolkit.ScannerSetting.FontSize.Size2:
                    return 182;
                case Galtarix.Eclipse.Toolkit.ScannerSetting.FontSize.Size3:
                    return 183;
                case Galtarix.Eclipse.Toolkit.ScannerSetting.FontSize.Size4:
                    return 180;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Maps each of the eight text-orientation members to a fixed image index in the range 160
        /// to 167. Any other value falls through to 0, the same as in GetFontSizeImageIndex.
        /// </summary>
        private int GetTextOrientationImageIndex(TextOrientationIA value)
        {
            switch (value)
            {
                case Galtarix.Eclipse.Toolkit.ScannerSetting.TextOrientationIA.Rotate_180:
                    return 167;
                case Galtarix.Eclipse.Toolkit.ScannerSetting.TextOrientationIA.RotateMinus90:
                    return 164;
                case Galtarix.Eclipse.Toolkit.ScannerSetting.TextOrientationIA.RotatePlus0:
                    return 166;
                case Galtarix.Eclipse.Toolkit.ScannerSetting.TextOrientationIA.RotatePlus90:
                    return 165;
                case Galtarix.Eclipse.Toolkit.ScannerSetting.TextOrientationIA.Rotate_0andAdjust:
                    return 163;
                case Galtarix.Eclipse.Toolkit.ScannerSetting.TextOrientationIA.Rotate_180_and_Adjust:
                    return 162;
                case Galtarix.Eclipse.Toolkit.ScannerSetting.TextOrientationIA.Rotate_Minus90andAdjust:
                    return 160;
                case Galtarix.Eclipse.Toolkit.ScannerSetting.TextOrientationIA.Rotate_Plus90andAdjust:
                    return 161;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Counts the characters of the value's decimal string. 1234 gives 4 and 0 gives 1. For a
        /// negative number the minus sign is counted, so -12 gives 3.
        /// </summary>
        private static int GetNumberOfDigits(int value)
        {
            return value.ToString().Length;
        }

        #region DisableEnableControlsCollections

        /// <summary>
        /// These lists start empty. They are created by field initializers, so they exist before
        /// the constructor body and InitializeMainForm run. The first two hold the bar items
        /// currently enabled and disabled.
        /// </summary>
        private List<BarItem> m_actualEnabledBarItems = new List<BarItem>();
        private List<BarItem> m_actualDisabledBarItems = new List<BarItem>();
        /// <summary>
        /// Paired lists, one disabled and one enabled, for each UI situation: no scanner, scanner
        /// selected, scanning, selecting a scanner, and saving.
        /// </summary>
        private List<BarItem> m_disabledBarItemsDuringNoScanner = new List<BarItem>();
        private List<BarItem> m_enabledBarItemsDuringNoScanner = new List<BarItem>();
        private List<BarItem> m_disabledBarItemsDuringScannerSelected = new List<BarItem>();
        private List<BarItem> m_enabledBarItemsDuringScannerSelected = new List<BarItem>();
        private List<BarItem> m_disabledBarItemsDuringScanning = new List<BarItem>();
        private List<BarItem> m_enabledBarItemsDuringScanning = new List<BarItem>();
        private List<BarItem> m_disabledBarItemsDuringSelectingScanner = new List<BarItem>();
        private List<BarItem> m_enabledBarItemsDuringSelectingScanner = new List<BarItem>();
        private List<BarItem> m_enabledBarItemsDuringSaving = new List<BarItem>();
        private List<BarItem> m_disabledBarItemsDuringSaving = new List<BarItem>();

        #endregion

        /// <summary>
        /// Builds the form's controls and fixed status-bar layout. Scanner, OCR and manager setup
        /// waits until InitializeMainForm is called.
        /// </summary>
        public MainForm() : base()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            // Runs only after InitializeComponent, because this and the following lines use bar
            // items the designer code creates.
            m_balloonToolTipController = CreateBalloonToolTipController();
            // The status message keeps at least 180 pixels and starts at 250, so the text has room
            // before other status items take space.
            barStaticItem_Statusbar_StatusMessage.MinWidth = 180;
            barStaticItem_Statusbar_StatusMessage.Width = 250;
            barEditItem_SaveProgress.EditWidth = 120;
            // The save progress bar and its cancel button start hidden, so neither shows before a
            // save is underway.
            barEditItem_SaveProgress.Visibility = BarItemVisibility.Never;
            barButtonItem_SavingCancel.Visibility = BarItemVisibility.Never;
            // Only one cancellation source is created, here. The saving-cancel handler calls
            // Cancel on this instance.
            m_oCancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Completes setup after construction and must run before the form is used. Handlers are
        /// attached with +=, so it is meant to run once: a second call would make each handler fire
        /// twice. oOcrEngine is only read and stored at the end, so the caller's variable is not
        /// reassigned here.
        /// </summary>
        public void InitializeMainForm(ref Galtarix.Vrs.Ocr.IOcrEngine oOcrEngine)
        {
            ShowInTaskbar = false;
            Galtarix.VRS.UI.Common.Utilities.LogManager.GetInstance().Log(this, "Initializing all managers", Galtarix.VRS.UI.Common.Utilities.LogLevel.Info);
            // The resource manager and application settings singletons are fetched before the
            // Initialize calls run. The form icon is read from the resource manager just after.
            m_oOemResourceManager = Galtarix.VRS.FSC.Shared.FastScanConsoleResources.GetInstance();
            _applicationSettings = FscApplicationSettings.GetInstance();
            Icon = m_oOemResourceManager.WinFormIcon;
            // The setup steps run in this fixed sequence, each once per call.
            // UpdateStatusBarControls runs after the control state and skin are set up.
            InitializeShortcutKeys();
            InitializeThumbnailControl();
            InitializeManagersAndEvents();
            InitializeThemesGallery();
            InitializeBarItemsCollections();
            InitializeTooltips();
            InitializeUIControlsState();
            InitializeUIControlsSkin();
            UpdateStatusBarControls();
            // These handlers are attached after the managers and controls are set up, not in the
            // constructor.
            barButtonItem_SavingCancel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(BarButtonItem_SavingCancel_ItemClick);
            // Watches the ribbon's quick-access toolbar link collection, so adding or removing a
            // link there reaches ItemLinks_CollectionChanged.
            Ribbon.Toolbar.ItemLinks.CollectionChanged += new CollectionChangeEventHandler(ItemLinks_CollectionChanged);
            // Skinned highlighting draws the hovered entry in the resolution and page-window
            // dropdowns with the current skin's style.
            repoItem_ScanSettings_Resolution_DPI.HighlightedItemStyle = HighlightStyle.Skinned;
            repoItem_Statusbar_PageWindow.HighlightedItemStyle = HighlightStyle.Skinned;
            // Typing a page number in the status bar page box triggers navigation through
            // BarEditItem_Statusbar_PageWindow_EditValueChanged.
            barEditItem_Statusbar_PageWindow.EditValueChanged += new EventHandler(BarEditItem_Statusbar_PageWindow_EditValueChanged);
            Galtarix.VRS.UI.Common.Utilities.LogManager.GetInstance().Log(this, "All managers initialized successfully", Galtarix.VRS.UI.Common.Utilities.LogLevel.Info);

            // These are static toolkit properties, so the image folder and ad hoc profile from the
            // settings apply process-wide, not just to this form.
            Galtarix.Eclipse.Toolkit.ToolkitManager.AdhocImageFolder = _applicationSettings.ApplicationImagesPath;
            Galtarix.Eclipse.Toolkit.ToolkitManager.CurrentAdhocProfile = _applicationSettings.AdhocProfile;

            // The barcode, imprinting/annotation and patch-code setting groups are both hidden and
            // disabled, so neither their display nor their commands are available.
            ribbonPageGroup_ScanSettings_BarCode.Visible = false;
            ribbonPageGroup_ScanSettings_BarCode.Enabled = false;
            ribbonPageGroup_ScanSettings_ImprintingAnnotation.Visible = false;
            ribbonPageGroup_ScanSettings_ImprintingAnnotation.Enabled = false;
            ribbonPageGroup_ScanSettings_PatchCode.Visible = false;
            ribbonPageGroup_ScanSettings_PatchCode.Enabled = false;

            // The VRS processing button is hidden and disabled in the same way.
            barButtonItem_Home_ImageQuality_VRSProcessing.Visibility = BarItemVisibility.Never;
            barButtonItem_Home_ImageQuality_VRSProcessing.Enabled = false;
            // The OCR engine is stored last, after all controls and handlers are set up.
            m_OcrEngine = oOcrEngine;
        }

        /// <summary>
        /// Moves to the page typed in the status bar box, then returns focus to the viewer. Input
        /// that is not a positive integer is ignored.
        /// </summary>
        private void BarEditItem_Statusbar_PageWindow_EditValueChanged(object sender, EventArgs e)
        {
            // Only a BarEditItem sender is handled; other senders do nothing.
            if (sender is BarEditItem)
            {
                // Any exception from parsing, navigation or refocusing is caught and discarded, so
                // no error reaches the user from this handler.
                try
                {
                    int iPageNumber = -1;
                    // The "as string" cast gives null when EditValue is not a string, and the
                    // check below then skips navigation.
                    string strPageNumber = ((BarEditItem)sender).EditValue as string;
                    // "12" parses and navigates to page 12. Empty text, "abc", "0" and "-3" all
                    // fail one of the three conditions and change nothing.
                    if (!string.IsNullOrEmpty(strPageNumber) && int.TryParse(strPageNumber, out iPageNumber) && iPageNumber > 0)
                    {
                        // Page numbers are 1-based as passed to GotoPage. The viewer gets focus
                        // back only after the move, so keyboard input goes to the page.
                        _commandsManager.GotoPage(iPageNumber);
                        SetFocusOnCurrentViewer();
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Cancels the running save through the shared token source created in the constructor.
        /// </summary>
        private void BarButtonItem_SavingCancel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Cancels only while a save is marked in progress and not already cancelled, so
            // repeated clicks call Cancel at most once. The source is never replaced here, so
            // after one cancellation IsCancellationRequested stays true, and later clicks do
            // nothing on this source.
            if (m_bSavingInProgress && !m_oCancellationTokenSource.IsCancellationRequested)
            {
                m_oCancellationTokenSource.Cancel();
            }
        }      
    }
}
