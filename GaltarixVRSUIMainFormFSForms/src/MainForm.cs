/*
 * Holds the field declarations and state-based toolbar helpers of the main ribbon window, which
 * also implements IKeyboardActor. The form keeps references to the print, command, scan, document,
 * thumbnail and single-image managers, along with many DevExpress ribbon, bar and editor controls.
 * Paired Get...BarItems methods each build a new list of the ribbon and status-bar items to turn
 * off or on for one condition: no scanner, scanner selected, scanner being selected, scanning, or
 * saving. SetEnable applies one such list, returns only the items whose state it actually flipped,
 * and refreshes page navigation after any enabling pass. Two native functions are declared, one
 * for reading a scanner identifier and one for reading the cursor position.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Galtarix.VRS.FSC.Shared;
using GaltarixVRS.Common;
using GaltarixVRS.Common.UI;
using DevExpress.XtraEditors;
using Galtarix.VRS.UI.CommandsManagerFS;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.Vrs.Ocr;
using Galtarix.VRS.UI.ScanManagerFS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommandsManager = Galtarix.VRS.UI.CommandsManagerFS;
using DocumentManager = Galtarix.VRS.UI.DocumentManagerFS;
using ScanManager = Galtarix.VRS.UI.ScanManagerFS;
using ThumbnailManager = Galtarix.VRS.UI.ThumbnailManagerFS;
using SingleImageManager = Galtarix.VRS.UI.SingleImageManagerFS;
using System.Resources;
using Galtarix.VRS.UI.SingleImageManagerFS;
using DevExpress.Skins;
using Galtarix.VRS.UI.Common.BatchViewer;

namespace Galtarix.VRS.UI.MainFormFS.Forms
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm, IKeyboardActor
    {
        /// <summary>
        /// Created in InitializeManagersAndEvents.
        /// </summary>
        private PrintManager _printManager;
        private FastScanConsoleResources m_oOemResourceManager;


        #region Private member variables

        //Application state       
        private ApplicationState _newState;

        //Last page count
        private int _lastPageCount;

        //Scanning started page count
        private int _startedPageCount;

        //Stop action is being taken before FastScanConsole exit
        private bool _isStoppingActionBeforeExit;

        //Is timer to reserve scanner scheduleds
        private bool _isReservingScannerScheduled;

        //Application settings
        private FscApplicationSettings _applicationSettings;

        //Command manager object
        private CommandsManager.Commands _commandsManager;

        //Scan settings object
        private ScanManager.ScanSettings _scanSettings;

        //Scanner manager object
        private ScanManager.VscScanManager _scanMgr;

        //Document manager object
        private DocumentManager.DocumentManager _documentManager;

        //Thumbnail manager object
        private ThumbnailManager.BatchThumbnailViewerManager _thumbnailManager;

        //Single Image manager object
        private SingleImageManager.SingleImageManager _singleImageManager;

        //Using to disable/enable specific ribbon page item click event
        private static int m_nDisableRibbonItemClickEvent = 0;

        //The ocr engine
        private IOcrEngine m_OcrEngine = null;

        //Using to cancellation token source
        private CancellationTokenSource m_oCancellationTokenSource = new CancellationTokenSource();


        //Indicates that object is disposed
        private bool m_bDisposed = false;

        //Indicates that mainform is loaded for the fist time
        private bool m_bMainformLoaded = false;

        //Assures that ask to save is shown once
        private bool m_bAskedSaveOnce = false;

        //Indicates that save and exit is being done before closing mainform
        private bool m_bSaveAndExit = false;

        //Indicates that document saving is in progress
        private bool m_bSavingInProgress = false;

        //Indicates that document is saved
        private bool m_bDocumentSaved = false;

        #endregion

        #region Controls

        /// <summary>
        /// Standard designer container for non-visual components; disposing it disposes every
        /// component that was added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage_Home;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage_ScanSettings;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_Home_Scan;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_Home_File;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_Home_ImageQuality;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage_Resources;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_Home_Scanner;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_ScanSettings_OutputColor;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_ScanSettings_Resolution;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_ScanSettings_Feeder;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_ScanSettings_Sides;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_ScanSettings_Paper;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_ScanSettings_ImprintingAnnotation;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_ScanSettings_BarCode;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_ScanSettings_PatchCode;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_Resources_Support;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_Resources_Galtarix;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup_Resources_Theme;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_Scan_ScanOne;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_Scan_ScanAll;
        /// <summary>
        /// Stop is the one Home scan button that moves opposite to ScanOne and ScanAll: the
        /// scanner-selected list disables it, and the scanning list enables it on its own.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_Scan_Stop;
        /// <summary>
        /// Import is named in neither no-scanner list, so with no scanner it keeps whatever state
        /// it had last. The scanner-selected list enables it, and the selecting and scanning lists
        /// disable it.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Import;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_SaveAll;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Type;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Compression;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Multipage;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_ImageQuality_VRSProcessing;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_ImageQuality_VRSSettings;
        /// <summary>
        /// Like Import, scanner selection is left out of both no-scanner lists. It is enabled only
        /// through GetEnabledBarItemsDuringScannerSelected and disabled while selecting or
        /// scanning.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_Scanner_Select;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_OutputColor_BW;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_OutputColor_Grayscale;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_OutputColor_Color;
        /// <summary>
        /// Resolution is a BarEditItem rather than a button, but it is switched through the same
        /// BarItem.Enabled property, which is why it can sit in the List&lt;BarItem&gt; helpers
        /// with the buttons.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem barEditItem_ScanSettings_Resolution_DPI;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repoItem_ScanSettings_Resolution_DPI;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_Feeder_ADF;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_Feeder_Flatbed;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_Sides_OneSide;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_Sides_BothSides;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_Paper_PageSetup;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_Paper_LongPaper;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter;
        /// <summary>
        /// This is a BarSubItem, which opens a submenu; disabling it through SetEnable shuts off
        /// access to that submenu as a whole.
        /// </summary>
        private DevExpress.XtraBars.BarSubItem barSubItem_ScanSettings_ImprintingAnnotation_Counter;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_ImprintingAnnotation_Annotation;
        /// <summary>
        /// The barcode type button uses a project-specific dropdown type. It must still derive from
        /// BarItem, or it could not appear in the List&lt;BarItem&gt; helpers below.
        /// </summary>
        private GaltarixVRS.Common.UI.BarHighlightDropdownButton barButtonItem_ScanSettings_BarCode_Types;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_PatchCode_Types;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Resources_Support_Help;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Resources_Support_About;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Resources_Galtarix_LearnMore;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Delete;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ApplicationMenu_AdminConsole;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ApplicationMenu_Exit;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Statusbar_FirstPage;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Statusbar_PreviousPage;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Statusbar_NextPage;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Statusbar_LastPage;
        /// <summary>
        /// The page window edit item and the four status-bar page buttons appear together in every
        /// state list, so they are always enabled or disabled as a group.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem barEditItem_Statusbar_PageWindow;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repoItem_Statusbar_PageWindow;
        private DevExpress.XtraBars.BarStaticItem barStaticItem_Statusbar_ScannerName;
        private DevExpress.XtraBars.BarStaticItem barStaticItem_Statusbar_StatusMessage;
        private DevExpress.XtraBars.Ribbon.GalleryDropDown galleryDropDown_Home_File_Type;
        private DevExpress.XtraBars.PopupMenu popupMenu_Home_File_Compression;
        /// <summary>
        /// All ten compression choices are named one by one in the state helpers, next to
        /// barButtonItem_Home_File_Type, so each has its Enabled flag set directly rather than
        /// depending on the parent button.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Type_CCITTGroup4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Type_Uncompressed;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Type_CCITTGroup3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Type_CCITTGroup3_2D;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Type_TIFF2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Type_LZW;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Type_JPEG;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Type_JPEGTN2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Type_PackBytes;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Type_DeflateInflate;
        private DevExpress.XtraBars.Ribbon.GalleryDropDown galleryDropDown_ScanSettings_Paper_PaperSetup;
        private DevExpress.XtraBars.BarEditItem barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repoItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix;
        private DevExpress.XtraBars.PopupMenu popupMenu_ScanSettings_ImprintingAnnotation_Imprinter;
        private DevExpress.XtraBars.BarEditItem barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset;
        private GaltarixVRS.Common.UI.RepositoryItemSpinEditEx repoItem_ScanSettings_ImprintingAnnotation_VerticalOffset;
        private DevExpress.XtraBars.BarEditItem barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset;
        private GaltarixVRS.Common.UI.RepositoryItemSpinEditEx repoItem_ScanSettings_ImprintingAnnotation_LeftOffset;
        private DevExpress.XtraBars.BarEditItem barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation;
        private GaltarixVRS.Common.UI.RepositoryItemImageComboBoxEx repoItem_ScanSettings_ImprintingAnnotation_TextOrientation;
        private DevExpress.XtraBars.BarEditItem barEditItem_ScanSettings_ImprintingAnnotation_FontSize;
        private GaltarixVRS.Common.UI.RepositoryItemImageComboBoxEx repoItem_ScanSettings_ImprintingAnnotation_FontSize;
        private DevExpress.XtraBars.BarEditItem barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start;
        private DevExpress.XtraBars.BarEditItem barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step;
        private GaltarixVRS.Common.UI.RepositoryItemSpinEditEx repoItem_ScanSettings_ImprintingAnnotation_Counter_Step;
        private DevExpress.XtraBars.BarEditItem barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits;
        private GaltarixVRS.Common.UI.RepositoryItemSpinEditEx repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits;
        /// <summary>
        /// None of the individual barcode type items is named in any state list; only the parent
        /// barButtonItem_ScanSettings_BarCode_Types is toggled.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_Aztec;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_Codabar;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_Code39;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_Code93;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_Code128;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_DataMatrix;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_EAN;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_Interleaved2of5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_PDF417;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_PostNet;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_QR;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_UPCA;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ScanSettings_BarCode_Types_UPCE;
        private DevExpress.XtraBars.PopupMenu popupMenu_ScanSettings_BarCode_Types;
        private Galtarix.VRS.UI.Common.BatchViewer.BatchThumbnailViewerUI viewer_batchThumbnailViewerUI;
        private Galtarix.VRS.UI.Common.ImageResources.ImagesCollection.SmallImages smallImages;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repoItem_DPI;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repoItem_StatusBar_Page;
        private GaltarixVRS.Common.UI.GaltarixRibbonStatusBar galtarixRibbonStatusBar1;
        private DevExpress.XtraEditors.PanelControl clientPanel;
        private DevExpress.XtraEditors.PanelControl panelControl_makeSmallSpace;
        private Galtarix.VRS.UI.SingleImageManagerFS.GaltarixVSFSSIV viewer_singleImageViewer;
        private DevExpress.Utils.ToolTipController toolTipController1;
        /// <summary>
        /// The printing cancel button is not named in any of the state lists, so SetEnable with
        /// these lists never changes it.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Printing_Cancel;
        private GaltarixVRS.Common.UI.RepositoryItemSpinEditEx repoItem_ScanSettings_ImprintingAnnotation_Counter_Start;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Home_File_Options;
        /// <summary>
        /// The theme gallery is in the enabled lists for the no-scanner and scanner-selected
        /// states, but it is included in the disabled lists for selecting a scanner and for
        /// scanning.
        /// </summary>
        private DevExpress.XtraBars.SkinRibbonGalleryBarItem barSkinGallery_Resources_Theme;
        /// <summary>
        /// The save progress bar and barButtonItem_SavingCancel appear only in
        /// GetEnabledBarItemsDuringSaving. No list declared here disables them.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem barEditItem_SaveProgress;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar saveRepositoryItemProgressBar;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_SavingCancel;
        private DevExpress.Utils.ToolTipController m_balloonToolTipController;

        #endregion

        #region Private member functions

        /// <summary>
        /// Sets Enabled on each item in barItems to isEnabled and returns a new list of only the
        /// items whose value actually changed, in input order. Example: given ScanOne (enabled),
        /// ScanAll (disabled) and Stop (enabled) with isEnabled false, ScanOne and Stop are
        /// switched and returned, and ScanAll is skipped. A null list throws as soon as the loop
        /// starts, and a null element throws when its Enabled is read. An empty list yields an
        /// empty result.
        /// </summary>
        private List<BarItem> SetEnable(List<BarItem> barItems, bool isEnabled)
        {
            // A fresh list is built on each call, so the caller owns it. Passing it back later
            // with the opposite flag restores exactly the items this call changed and leaves the
            // rest alone.
            List<BarItem> changedItems = new List<BarItem>();

            foreach (BarItem barItem in barItems)
            {
                // Comparing first keeps items that are already in the target state out of the
                // result. If the same item is listed twice, the first pass flips it and the second
                // finds it already matching, so it is returned only once.
                if (barItem.Enabled != isEnabled)
                {
                    changedItems.Add(barItem);
                    barItem.Enabled = isEnabled;
                }
            }

            // Whenever we enable a BarItem, we should also updte the Page Navigation status accordingly.
            if (isEnabled)
            {
                // This runs after the loop, so any Enabled values it assigns to navigation items
                // are not overwritten by this call. It runs on every enabling call, even when
                // nothing changed or the list was empty, and never on a disabling call.
                UpdateStatusForPageNavigation();
            }

            return changedItems;
        }

        /// <summary>
        /// Lists the items to disable when no scanner is available: the scan actions including
        /// Stop, image quality, file type and its compression choices, options, every scan setting,
        /// and the admin console. Import, Delete, SaveAll, scanner selection and the status-bar
        /// items are not in this list.
        /// </summary>
        private List<BarItem> GetDisabledBarItemsDuringNoScanner()
        {
            // The list is built from the current field values. A control field that is still null
            // at call time is stored as null, and SetEnable would then throw when it reaches that
            // entry.
            List<BarItem> disabled = new List<BarItem>(new BarItem[]{
            barButtonItem_Home_ImageQuality_VRSProcessing ,
            barButtonItem_Home_ImageQuality_VRSSettings ,

            barButtonItem_Home_Scan_ScanAll ,
            barButtonItem_Home_Scan_ScanOne ,
            barButtonItem_Home_Scan_Stop ,

            barButtonItem_Home_File_Type ,
            barButtonItem_Home_File_Type_CCITTGroup3 ,
            barButtonItem_Home_File_Type_CCITTGroup3_2D ,
            barButtonItem_Home_File_Type_CCITTGroup4 ,
            barButtonItem_Home_File_Type_DeflateInflate ,
            barButtonItem_Home_File_Type_JPEG ,
            barButtonItem_Home_File_Type_JPEGTN2 ,
            barButtonItem_Home_File_Type_LZW ,
            barButtonItem_Home_File_Type_PackBytes ,
            barButtonItem_Home_File_Type_TIFF2 ,
            barButtonItem_Home_File_Type_Uncompressed ,
            barButtonItem_Home_File_Options ,

            barButtonItem_ScanSettings_OutputColor_BW ,
            barButtonItem_ScanSettings_OutputColor_Grayscale ,
            barButtonItem_ScanSettings_OutputColor_Color ,

            barEditItem_ScanSettings_Resolution_DPI ,

            barButtonItem_ScanSettings_Feeder_ADF ,
            barButtonItem_ScanSettings_Feeder_Flatbed ,

            barButtonItem_ScanSettings_Sides_OneSide ,
            barButtonItem_ScanSettings_Sides_BothSides ,

            barButtonItem_ScanSettings_Paper_PageSetup ,
            barButtonItem_ScanSettings_Paper_LongPaper ,

            barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter ,
            barSubItem_ScanSettings_ImprintingAnnotation_Counter ,
            barButtonItem_ScanSettings_ImprintingAnnotation_Annotation ,

            barButtonItem_ScanSettings_BarCode_Types ,

            barButtonItem_ScanSettings_PatchCode_Types ,

            barButtonItem_ApplicationMenu_AdminConsole,
            });

            return disabled;
        }

        /// <summary>
        /// Counterpart for the no-scanner case: file delete and save, exit, page navigation and the
        /// theme gallery are switched on. Scanning, settings and import are not touched by this
        /// list.
        /// </summary>
        private List<BarItem> GetEnabledBarItemsDuringNoScanner()
        {
            List<BarItem> enabled = new List<BarItem>(new BarItem[]{
            barButtonItem_Home_File_Delete,
            barButtonItem_Home_File_SaveAll ,

            barButtonItem_ApplicationMenu_Exit ,

            barButtonItem_Statusbar_FirstPage ,
            barButtonItem_Statusbar_LastPage ,
            barButtonItem_Statusbar_NextPage ,
            barButtonItem_Statusbar_PreviousPage ,
            barEditItem_Statusbar_PageWindow ,

            //Always let users to change theme
            barSkinGallery_Resources_Theme
            });

            return enabled;
        }

        /// <summary>
        /// With a scanner selected but idle, only Stop is turned off; everything else in this state
        /// comes from the matching enabled list.
        /// </summary>
        private List<BarItem> GetDisabledBarItemsDuringScannerSelected()
        {
            List<BarItem> disabled = new List<BarItem>(new BarItem[]{
              barButtonItem_Home_Scan_Stop
                });
            return disabled;
        }

        /// <summary>
        /// Enables every Home, scan-setting, application-menu, theme and navigation item except
        /// Stop, including Import and scanner selection. The scanning lists mirror this one: every
        /// item enabled here is disabled there, and Stop switches sides.
        /// </summary>
        private List<BarItem> GetEnabledBarItemsDuringScannerSelected()
        {
            List<BarItem> enabled = new List<BarItem>(new BarItem[]{
            barButtonItem_Home_File_Delete ,
            barButtonItem_Home_File_Import ,
            barButtonItem_Home_File_Options ,
            barButtonItem_Home_File_SaveAll ,

            barButtonItem_Home_File_Type ,
            barButtonItem_Home_File_Type_CCITTGroup3 ,
            barButtonItem_Home_File_Type_CCITTGroup3_2D ,
            barButtonItem_Home_File_Type_CCITTGroup4 ,
            barButtonItem_Home_File_Type_DeflateInflate ,
            barButtonItem_Home_File_Type_JPEG ,
            barButtonItem_Home_File_Type_JPEGTN2 ,
            barButtonItem_Home_File_Type_LZW ,
            barButtonItem_Home_File_Type_PackBytes ,
            barButtonItem_Home_File_Type_TIFF2 ,
            barButtonItem_Home_File_Type_Uncompressed ,

            barButtonItem_Home_ImageQuality_VRSProcessing ,
            barButtonItem_Home_ImageQuality_VRSSettings ,

            barButtonItem_Home_Scan_ScanAll ,
            barButtonItem_Home_Scan_ScanOne ,

            barButtonItem_Home_Scanner_Select ,

            barButtonItem_ScanSettings_OutputColor_BW ,
            barButtonItem_ScanSettings_OutputColor_Grayscale ,
            barButtonItem_ScanSettings_OutputColor_Color ,

            barEditItem_ScanSettings_Resolution_DPI ,

            barButtonItem_ScanSettings_Feeder_ADF ,
            barButtonItem_ScanSettings_Feeder_Flatbed ,

            barButtonItem_ScanSettings_Sides_OneSide ,
            barButtonItem_ScanSettings_Sides_BothSides ,

            barButtonItem_ScanSettings_Paper_PageSetup ,
            barButtonItem_ScanSettings_Paper_LongPaper ,

            barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter ,
            barSubItem_ScanSettings_ImprintingAnnotation_Counter ,
            barButtonItem_ScanSettings_ImprintingAnnotation_Annotation ,

            barButtonItem_ScanSettings_BarCode_Types ,

            barButtonItem_ScanSettings_PatchCode_Types ,

            barButtonItem_ApplicationMenu_AdminConsole ,
            barButtonItem_ApplicationMenu_Exit ,

            //Always let users to change theme
            barSkinGallery_Resources_Theme ,

            barButtonItem_Statusbar_FirstPage ,
            barButtonItem_Statusbar_LastPage ,
            barButtonItem_Statusbar_NextPage ,
            barButtonItem_Statusbar_PreviousPage ,
            barEditItem_Statusbar_PageWindow });

            return enabled;
        }

        /// <summary>
        /// While a scanner is being chosen, every listed item is disabled, including Stop, scanner
        /// selection, Exit, the theme gallery and page navigation. None of these can be clicked
        /// until a later list enables them again.
        /// </summary>
        private List<BarItem> GetDisabledBarItemsDuringSelectingScanner()
        {
            List<BarItem> disabled = new List<BarItem>(new BarItem[]{
             barButtonItem_Home_File_Delete ,
            barButtonItem_Home_File_Import ,
            barButtonItem_Home_File_Options ,
            barButtonItem_Home_File_SaveAll ,

            barButtonItem_Home_File_Type ,
            barButtonItem_Home_File_Type_CCITTGroup3 ,
            barButtonItem_Home_File_Type_CCITTGroup3_2D ,
            barButtonItem_Home_File_Type_CCITTGroup4 ,
            barButtonItem_Home_File_Type_DeflateInflate ,
            barButtonItem_Home_File_Type_JPEG ,
            barButtonItem_Home_File_Type_JPEGTN2 ,
            barButtonItem_Home_File_Type_LZW ,
            barButtonItem_Home_File_Type_PackBytes ,
            barButtonItem_Home_File_Type_TIFF2 ,
            barButtonItem_Home_File_Type_Uncompressed ,

            barButtonItem_Home_ImageQuality_VRSProcessing ,
            barButtonItem_Home_ImageQuality_VRSSettings ,

            barButtonItem_Home_Scan_ScanAll ,
            barButtonItem_Home_Scan_ScanOne ,
            barButtonItem_Home_Scan_Stop ,

            barButtonItem_Home_Scanner_Select ,

            barButtonItem_ScanSettings_OutputColor_BW ,
            barButtonItem_ScanSettings_OutputColor_Grayscale ,
            barButtonItem_ScanSettings_OutputColor_Color ,

            barEditItem_ScanSettings_Resolution_DPI ,

            barButtonItem_ScanSettings_Feeder_ADF ,
            barButtonItem_ScanSettings_Feeder_Flatbed ,

            barButtonItem_ScanSettings_Sides_OneSide ,
            barButtonItem_ScanSettings_Sides_BothSides ,

            barButtonItem_ScanSettings_Paper_PageSetup ,
            barButtonItem_ScanSettings_Paper_LongPaper ,

            barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter ,
            barSubItem_ScanSettings_ImprintingAnnotation_Counter ,
            barButtonItem_ScanSettings_ImprintingAnnotation_Annotation ,

            barButtonItem_ScanSettings_BarCode_Types ,

            barButtonItem_ScanSettings_PatchCode_Types ,

            barButtonItem_ApplicationMenu_AdminConsole ,
            barButtonItem_ApplicationMenu_Exit ,

            //Always let users to change theme
            barSkinGallery_Resources_Theme ,

            barButtonItem_Statusbar_FirstPage ,
            barButtonItem_Statusbar_LastPage ,
            barButtonItem_Statusbar_NextPage ,
            barButtonItem_Statusbar_PreviousPage ,
            barEditItem_Statusbar_PageWindow
            });

            return disabled;
        }

        private List<BarItem> GetEnabledBarItemsDuringSelectingScanner()
        {
            // Returns an empty list. Passed to SetEnable with true, it changes no item but still
            // triggers the page navigation refresh.
            List<BarItem> enabled = new List<BarItem>(new BarItem[] { });

            return enabled;
        }

        /// <summary>
        /// Holds the same items as the selecting-scanner list except Stop, which
        /// GetEnabledBarItemsDuringScanning turns on instead so that it stays clickable while
        /// scanning.
        /// </summary>
        private List<BarItem> GetDisabledBarItemsDuringScanning()
        {
            List<BarItem> disabled = new List<BarItem>(new BarItem[]{
             barButtonItem_Home_File_Delete ,
            barButtonItem_Home_File_Import ,
            barButtonItem_Home_File_Options ,
            barButtonItem_Home_File_SaveAll ,

            barButtonItem_Home_File_Type ,
            barButtonItem_Home_File_Type_CCITTGroup3 ,
            barButtonItem_Home_File_Type_CCITTGroup3_2D ,
            barButtonItem_Home_File_Type_CCITTGroup4 ,
            barButtonItem_Home_File_Type_DeflateInflate ,
            barButtonItem_Home_File_Type_JPEG ,
            barButtonItem_Home_File_Type_JPEGTN2 ,
            barButtonItem_Home_File_Type_LZW ,
            barButtonItem_Home_File_Type_PackBytes ,
            barButtonItem_Home_File_Type_TIFF2 ,
            barButtonItem_Home_File_Type_Uncompressed ,

            barButtonItem_Home_ImageQuality_VRSProcessing ,
            barButtonItem_Home_ImageQuality_VRSSettings ,

            barButtonItem_Home_Scan_ScanAll ,
            barButtonItem_Home_Scan_ScanOne ,

            barButtonItem_Home_Scanner_Select ,

            barButtonItem_ScanSettings_OutputColor_BW ,
            barButtonItem_ScanSettings_OutputColor_Grayscale ,
            barButtonItem_ScanSettings_OutputColor_Color ,

            barEditItem_ScanSettings_Resolution_DPI ,

            barButtonItem_ScanSettings_Feeder_ADF ,
            barButtonItem_ScanSettings_Feeder_Flatbed ,

            barButtonItem_ScanSettings_Sides_OneSide ,
            barButtonItem_ScanSettings_Sides_BothSides ,

            barButtonItem_ScanSettings_Paper_PageSetup ,
            barButtonItem_ScanSettings_Paper_LongPaper ,

            barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter ,
            barSubItem_ScanSettings_ImprintingAnnotation_Counter ,
            barButtonItem_ScanSettings_ImprintingAnnotation_Annotation ,

            barButtonItem_ScanSettings_BarCode_Types ,

            barButtonItem_ScanSettings_PatchCode_Types ,

            barButtonItem_ApplicationMenu_AdminConsole ,
            barButtonItem_ApplicationMenu_Exit ,

            //Always let users to change theme
            barSkinGallery_Resources_Theme ,

            barButtonItem_Statusbar_FirstPage ,
            barButtonItem_Statusbar_LastPage ,
            barButtonItem_Statusbar_NextPage ,
            barButtonItem_Statusbar_PreviousPage ,
            barEditItem_Statusbar_PageWindow
            });

            return disabled;
        }

        private List<BarItem> GetEnabledBarItemsDuringScanning()
        {
            List<BarItem> enabled = new List<BarItem>(new BarItem[]{
            barButtonItem_Home_Scan_Stop});

            return enabled;
        }

        /// <summary>
        /// Covers only the save progress bar and its cancel button. There is no matching disabled
        /// list for saving here, so every other item keeps the state that was last applied to it.
        /// </summary>
        private List<BarItem> GetEnabledBarItemsDuringSaving()
        {
            List<BarItem> enabled = new List<BarItem>(new BarItem[]{
            barEditItem_SaveProgress ,
            barButtonItem_SavingCancel});

            return enabled;
        }

        #endregion

        #region ScanControl

        /// <summary>
        /// Native import from KAdminServices.dll, bound to the exported name given in EntryPoint
        /// and exposed under that same name in C#. DefaultDllImportSearchPaths makes the loader
        /// look for the DLL in the folder of the calling assembly. With CharSet.Ansi and LPStr, the
        /// StringBuilder is passed as a writable ANSI buffer sized from its Capacity, and the
        /// native code copies the identifier into it. The caller must therefore allocate it with
        /// enough Capacity before the call.
        /// </summary>
        [DllImport("KAdminServices.dll", EntryPoint = "KAdminServics_GetScannerID", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        static extern void KAdminServics_GetScannerID([MarshalAs(UnmanagedType.LPStr)] StringBuilder scannerId);

        /// <summary>
        /// Win32 GetCursorPos writes the cursor position, in screen coordinates, into pt.
        /// System.Drawing.Point has two int fields in the same order as the native POINT, so it
        /// marshals directly as an out parameter. It returns false on failure, and pt then holds no
        /// meaningful position.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetCursorPos")]
        public static extern bool GetCursorPos(out Point pt);

        #endregion
    }
}
