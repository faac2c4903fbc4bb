namespace Galtarix.VRS.UI.MainFormFS.Forms
{
    partial class MainForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.applicationMenu = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.barButtonItem_Home_Scan_ScanOne = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_Scan_ScanAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_Scan_Stop = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Import = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_SaveAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Type = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Compression = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Multipage = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Options = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Delete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_ImageQuality_VRSProcessing = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_ImageQuality_VRSSettings = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_Scanner_Select = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Type_CCITTGroup4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Type_Uncompressed = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Type_CCITTGroup3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Type_CCITTGroup3_2D = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Type_TIFF2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Type_LZW = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Type_JPEG = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Type_JPEGTN2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Type_PackBytes = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Home_File_Type_DeflateInflate = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_OutputColor_BW = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_OutputColor_Grayscale = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_OutputColor_Color = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItem_ScanSettings_Resolution_DPI = new DevExpress.XtraBars.BarEditItem();
            this.barButtonItem_ScanSettings_Feeder_ADF = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_Feeder_Flatbed = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_Sides_OneSide = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_Sides_BothSides = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_Paper_PageSetup = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_Paper_LongPaper = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem_ScanSettings_ImprintingAnnotation_Counter = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Annotation = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix = new DevExpress.XtraBars.BarEditItem();
            this.barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset = new DevExpress.XtraBars.BarEditItem();
            this.barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset = new DevExpress.XtraBars.BarEditItem();
            this.barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation = new DevExpress.XtraBars.BarEditItem();
            this.barEditItem_ScanSettings_ImprintingAnnotation_FontSize = new DevExpress.XtraBars.BarEditItem();
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start = new DevExpress.XtraBars.BarEditItem();
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step = new DevExpress.XtraBars.BarEditItem();
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits = new DevExpress.XtraBars.BarEditItem();
            this.barButtonItem_ScanSettings_BarCode_Types = new GaltarixVRS.Common.UI.BarHighlightDropdownButton();
            this.barButtonItem_ScanSettings_BarCode_Types_Aztec = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_BarCode_Types_Codabar = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_BarCode_Types_Code39 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_BarCode_Types_Code93 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_BarCode_Types_Code128 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_BarCode_Types_DataMatrix = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_BarCode_Types_EAN = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_BarCode_Types_Interleaved2of5 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_BarCode_Types_PDF417 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_BarCode_Types_PostNet = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_BarCode_Types_QR = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_BarCode_Types_UPCA = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_BarCode_Types_UPCE = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ScanSettings_PatchCode_Types = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Resources_Support_Help = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Resources_Support_About = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Resources_Galtarix_LearnMore = new DevExpress.XtraBars.BarButtonItem();
            this.barSkinGallery_Resources_Theme = new DevExpress.XtraBars.SkinRibbonGalleryBarItem();
            this.barButtonItem_ApplicationMenu_AdminConsole = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ApplicationMenu_Exit = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Statusbar_FirstPage = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Statusbar_PreviousPage = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItem_Statusbar_PageWindow = new DevExpress.XtraBars.BarEditItem();
            this.barButtonItem_Statusbar_NextPage = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Statusbar_LastPage = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem_Statusbar_ScannerName = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem_Statusbar_StatusMessage = new DevExpress.XtraBars.BarStaticItem();
            this.barEditItem_SaveProgress = new DevExpress.XtraBars.BarEditItem();
            this.barButtonItem_SavingCancel = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Printing_Cancel = new DevExpress.XtraBars.BarButtonItem();
            this.repoItem_ScanSettings_Resolution_DPI = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repoItem_Statusbar_PageWindow = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repoItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repoItem_ScanSettings_ImprintingAnnotation_VerticalOffset = new GaltarixVRS.Common.UI.RepositoryItemSpinEditEx();
            this.repoItem_ScanSettings_ImprintingAnnotation_LeftOffset = new GaltarixVRS.Common.UI.RepositoryItemSpinEditEx();
            this.repoItem_ScanSettings_ImprintingAnnotation_TextOrientation = new GaltarixVRS.Common.UI.RepositoryItemImageComboBoxEx();
            this.repoItem_ScanSettings_ImprintingAnnotation_FontSize = new GaltarixVRS.Common.UI.RepositoryItemImageComboBoxEx();
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Start = new GaltarixVRS.Common.UI.RepositoryItemSpinEditEx();
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Step = new GaltarixVRS.Common.UI.RepositoryItemSpinEditEx();
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits = new GaltarixVRS.Common.UI.RepositoryItemSpinEditEx();
            this.saveRepositoryItemProgressBar = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemTextEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemSpinEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemSpinEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repoItem_DPI = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repoItem_StatusBar_Page = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ribbonPage_Home = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup_Home_Scan = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup_Home_File = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup_Home_ImageQuality = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup_Home_Scanner = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage_ScanSettings = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup_ScanSettings_OutputColor = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup_ScanSettings_Resolution = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup_ScanSettings_Feeder = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup_ScanSettings_Sides = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup_ScanSettings_Paper = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup_ScanSettings_ImprintingAnnotation = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup_ScanSettings_BarCode = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup_ScanSettings_PatchCode = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage_Resources = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup_Resources_Support = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup_Resources_Galtarix = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup_Resources_Theme = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.popupMenu_Home_File_Compression = new DevExpress.XtraBars.PopupMenu(this.components);
            this.popupMenu_ScanSettings_ImprintingAnnotation_Imprinter = new DevExpress.XtraBars.PopupMenu(this.components);
            this.popupMenu_ScanSettings_BarCode_Types = new DevExpress.XtraBars.PopupMenu(this.components);
            this.galleryDropDown_Home_File_Type = new DevExpress.XtraBars.Ribbon.GalleryDropDown(this.components);
            this.galleryDropDown_ScanSettings_Paper_PaperSetup = new DevExpress.XtraBars.Ribbon.GalleryDropDown(this.components);
            this.galtarixRibbonStatusBar1 = new GaltarixVRS.Common.UI.GaltarixRibbonStatusBar();
            this.clientPanel = new DevExpress.XtraEditors.PanelControl();
            this.panelControl_makeSmallSpace = new DevExpress.XtraEditors.PanelControl();
            this.viewer_singleImageViewer = new Galtarix.VRS.UI.SingleImageManagerFS.GaltarixVSFSSIV();
            this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.smallImages = new Galtarix.VRS.UI.Common.ImageResources.ImagesCollection.SmallImages(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_Resolution_DPI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_Statusbar_PageWindow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_VerticalOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_LeftOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_TextOrientation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_FontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Start)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Step)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveRepositoryItemProgressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_DPI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_StatusBar_Page)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu_Home_File_Compression)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu_ScanSettings_ImprintingAnnotation_Imprinter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu_ScanSettings_BarCode_Types)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.galleryDropDown_Home_File_Type)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.galleryDropDown_ScanSettings_Paper_PaperSetup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_makeSmallSpace)).BeginInit();
            this.clientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.ApplicationButtonDropDownControl = this.applicationMenu;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem_Home_Scan_ScanOne,
            this.barButtonItem_Home_Scan_ScanAll,
            this.barButtonItem_Home_Scan_Stop,
            this.barButtonItem_Home_File_Import,
            this.barButtonItem_Home_File_SaveAll,
            this.barButtonItem_Home_File_Type,
            this.barButtonItem_Home_File_Compression,
            this.barButtonItem_Home_File_Multipage,
            this.barButtonItem_Home_File_Options,
            this.barButtonItem_Home_File_Delete,
            this.barButtonItem_Home_ImageQuality_VRSProcessing,
            this.barButtonItem_Home_ImageQuality_VRSSettings,
            this.barButtonItem_Home_Scanner_Select,
            this.barButtonItem_Home_File_Type_CCITTGroup4,
            this.barButtonItem_Home_File_Type_Uncompressed,
            this.barButtonItem_Home_File_Type_CCITTGroup3,
            this.barButtonItem_Home_File_Type_CCITTGroup3_2D,
            this.barButtonItem_Home_File_Type_TIFF2,
            this.barButtonItem_Home_File_Type_LZW,
            this.barButtonItem_Home_File_Type_JPEG,
            this.barButtonItem_Home_File_Type_JPEGTN2,
            this.barButtonItem_Home_File_Type_PackBytes,
            this.barButtonItem_Home_File_Type_DeflateInflate,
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
            this.barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix,
            this.barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset,
            this.barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset,
            this.barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation,
            this.barEditItem_ScanSettings_ImprintingAnnotation_FontSize,
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start,
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step,
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits,
            this.barButtonItem_ScanSettings_BarCode_Types,
            this.barButtonItem_ScanSettings_BarCode_Types_Aztec,
            this.barButtonItem_ScanSettings_BarCode_Types_Codabar,
            this.barButtonItem_ScanSettings_BarCode_Types_Code39,
            this.barButtonItem_ScanSettings_BarCode_Types_Code93,
            this.barButtonItem_ScanSettings_BarCode_Types_Code128,
            this.barButtonItem_ScanSettings_BarCode_Types_DataMatrix,
            this.barButtonItem_ScanSettings_BarCode_Types_EAN,
            this.barButtonItem_ScanSettings_BarCode_Types_Interleaved2of5,
            this.barButtonItem_ScanSettings_BarCode_Types_PDF417,
            this.barButtonItem_ScanSettings_BarCode_Types_PostNet,
            this.barButtonItem_ScanSettings_BarCode_Types_QR,
            this.barButtonItem_ScanSettings_BarCode_Types_UPCA,
            this.barButtonItem_ScanSettings_BarCode_Types_UPCE,
            this.barButtonItem_ScanSettings_PatchCode_Types,
            this.barButtonItem_Resources_Support_Help,
            this.barButtonItem_Resources_Support_About,
            this.barButtonItem_Resources_Galtarix_LearnMore,
            this.barSkinGallery_Resources_Theme,
            this.barButtonItem_ApplicationMenu_AdminConsole,
            this.barButtonItem_ApplicationMenu_Exit,
            this.barButtonItem_Statusbar_FirstPage,
            this.barButtonItem_Statusbar_PreviousPage,
            this.barEditItem_Statusbar_PageWindow,
            this.barButtonItem_Statusbar_NextPage,
            this.barButtonItem_Statusbar_LastPage,
            this.barStaticItem_Statusbar_ScannerName,
            this.barStaticItem_Statusbar_StatusMessage,
            this.barEditItem_SaveProgress,
            this.barButtonItem_SavingCancel,
            this.barButtonItem_Printing_Cancel});
            this.ribbon.MaxItemId = 76;
            this.ribbon.Name = "ribbon";
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage_Home,
            this.ribbonPage_ScanSettings,
            this.ribbonPage_Resources});
            this.ribbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repoItem_ScanSettings_Resolution_DPI,
            this.repoItem_Statusbar_PageWindow,
            this.repoItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix,
            this.repoItem_ScanSettings_ImprintingAnnotation_VerticalOffset,
            this.repoItem_ScanSettings_ImprintingAnnotation_LeftOffset,
            this.repoItem_ScanSettings_ImprintingAnnotation_TextOrientation,
            this.repoItem_ScanSettings_ImprintingAnnotation_FontSize,
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Start,
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Step,
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits,
            this.saveRepositoryItemProgressBar,
            this.repositoryItemComboBox1,
            this.repositoryItemComboBox2,
            this.repositoryItemTextEdit1,
            this.repositoryItemTextEdit3,
            this.repositoryItemSpinEdit1,
            this.repositoryItemSpinEdit2,
            this.repositoryItemSpinEdit3,
            this.repositoryItemSpinEdit4,
            this.repositoryItemImageComboBox1,
            this.repositoryItemImageComboBox2,
            this.repoItem_DPI,
            this.repoItem_StatusBar_Page});
            this.ribbon.StatusBar = this.galtarixRibbonStatusBar1;
            this.ribbon.ToolTipController = this.toolTipController1;
            this.ribbon.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Above;
            this.ribbon.Toolbar.ItemLinks.Add(this.barButtonItem_Home_Scan_ScanAll);
            this.ribbon.Toolbar.ItemLinks.Add(this.barButtonItem_Home_File_SaveAll);
            this.ribbon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ribbon_ItemClick);
            this.ribbon.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(this.ribbon_ShowCustomizationMenu);
            // 
            // applicationMenu
            // 
            this.applicationMenu.ItemLinks.Add(this.barButtonItem_ApplicationMenu_AdminConsole);
            this.applicationMenu.ItemLinks.Add(this.barButtonItem_ApplicationMenu_Exit);
            this.applicationMenu.Name = "applicationMenu";
            this.applicationMenu.Ribbon = this.ribbon;
            this.barButtonItem_Home_Scan_ScanOne.Caption = "Scan One";
            this.barButtonItem_Home_Scan_ScanOne.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Home_Scan_ScanOne.Id = 1;
            this.barButtonItem_Home_Scan_ScanOne.Name = "barButtonItem_Home_Scan_ScanOne";
            this.barButtonItem_Home_Scan_ScanAll.Caption = "Scan All";
            this.barButtonItem_Home_Scan_ScanAll.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Home_Scan_ScanAll.Id = 2;
            this.barButtonItem_Home_Scan_ScanAll.Name = "barButtonItem_Home_Scan_ScanAll";
            this.barButtonItem_Home_Scan_Stop.Caption = "Stop";
            this.barButtonItem_Home_Scan_Stop.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Home_Scan_Stop.Id = 3;
            this.barButtonItem_Home_Scan_Stop.Name = "barButtonItem_Home_Scan_Stop";
            this.barButtonItem_Home_File_Import.Caption = "Import";
            this.barButtonItem_Home_File_Import.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Home_File_Import.Id = 4;
            this.barButtonItem_Home_File_Import.Name = "barButtonItem_Home_File_Import";
            this.barButtonItem_Home_File_SaveAll.Caption = "Save";
            this.barButtonItem_Home_File_SaveAll.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Home_File_SaveAll.Id = 5;
            this.barButtonItem_Home_File_SaveAll.Name = "barButtonItem_Home_File_SaveAll";
            this.barButtonItem_Home_File_Type.Caption = "File Type";
            this.barButtonItem_Home_File_Type.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem_Home_File_Type.ActAsDropDown = true;
            this.barButtonItem_Home_File_Type.DropDownControl = this.galleryDropDown_Home_File_Type;
            this.barButtonItem_Home_File_Type.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Home_File_Type.Id = 6;
            this.barButtonItem_Home_File_Type.Name = "barButtonItem_Home_File_Type";
            this.barButtonItem_Home_File_Compression.Caption = "Compression";
            this.barButtonItem_Home_File_Compression.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem_Home_File_Compression.ActAsDropDown = true;
            this.barButtonItem_Home_File_Compression.DropDownControl = this.popupMenu_Home_File_Compression;
            this.barButtonItem_Home_File_Compression.Id = 7;
            this.barButtonItem_Home_File_Compression.Name = "barButtonItem_Home_File_Compression";
            this.barButtonItem_Home_File_Multipage.Caption = "Multipage";
            this.barButtonItem_Home_File_Multipage.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_Home_File_Multipage.Id = 8;
            this.barButtonItem_Home_File_Multipage.Name = "barButtonItem_Home_File_Multipage";
            this.barButtonItem_Home_File_Options.Caption = "Options";
            this.barButtonItem_Home_File_Options.Id = 9;
            this.barButtonItem_Home_File_Options.Name = "barButtonItem_Home_File_Options";
            this.barButtonItem_Home_File_Delete.Caption = "Delete";
            this.barButtonItem_Home_File_Delete.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Home_File_Delete.Id = 10;
            this.barButtonItem_Home_File_Delete.Name = "barButtonItem_Home_File_Delete";
            this.barButtonItem_Home_ImageQuality_VRSProcessing.Caption = "VRS";
            this.barButtonItem_Home_ImageQuality_VRSProcessing.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_Home_ImageQuality_VRSProcessing.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Home_ImageQuality_VRSProcessing.Id = 11;
            this.barButtonItem_Home_ImageQuality_VRSProcessing.Name = "barButtonItem_Home_ImageQuality_VRSProcessing";
            this.barButtonItem_Home_ImageQuality_VRSProcessing.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Home_ImageQuality_VRSProcessing_ItemClick);
            this.barButtonItem_Home_ImageQuality_VRSSettings.Caption = "VRS Settings";
            this.barButtonItem_Home_ImageQuality_VRSSettings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Home_ImageQuality_VRSSettings.Id = 12;
            this.barButtonItem_Home_ImageQuality_VRSSettings.Name = "barButtonItem_Home_ImageQuality_VRSSettings";
            this.barButtonItem_Home_Scanner_Select.Caption = "Select Scanner";
            this.barButtonItem_Home_Scanner_Select.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Home_Scanner_Select.Id = 13;
            this.barButtonItem_Home_Scanner_Select.Name = "barButtonItem_Home_Scanner_Select";
            this.barButtonItem_Home_File_Type_CCITTGroup4.Caption = "CCITT Group 4";
            this.barButtonItem_Home_File_Type_CCITTGroup4.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_Home_File_Type_CCITTGroup4.Tag = "tif";
            this.barButtonItem_Home_File_Type_CCITTGroup4.Id = 14;
            this.barButtonItem_Home_File_Type_CCITTGroup4.Name = "barButtonItem_Home_File_Type_CCITTGroup4";
            this.barButtonItem_Home_File_Type_Uncompressed.Caption = "Uncompressed";
            this.barButtonItem_Home_File_Type_Uncompressed.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_Home_File_Type_Uncompressed.Tag = "tif bmp";
            this.barButtonItem_Home_File_Type_Uncompressed.Id = 15;
            this.barButtonItem_Home_File_Type_Uncompressed.Name = "barButtonItem_Home_File_Type_Uncompressed";
            this.barButtonItem_Home_File_Type_CCITTGroup3.Caption = "CCITT Group 3";
            this.barButtonItem_Home_File_Type_CCITTGroup3.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_Home_File_Type_CCITTGroup3.Tag = "tif";
            this.barButtonItem_Home_File_Type_CCITTGroup3.Id = 16;
            this.barButtonItem_Home_File_Type_CCITTGroup3.Name = "barButtonItem_Home_File_Type_CCITTGroup3";
            this.barButtonItem_Home_File_Type_CCITTGroup3_2D.Caption = "CCITT Group 3 2D";
            this.barButtonItem_Home_File_Type_CCITTGroup3_2D.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_Home_File_Type_CCITTGroup3_2D.Tag = "tif";
            this.barButtonItem_Home_File_Type_CCITTGroup3_2D.Id = 17;
            this.barButtonItem_Home_File_Type_CCITTGroup3_2D.Name = "barButtonItem_Home_File_Type_CCITTGroup3_2D";
            this.barButtonItem_Home_File_Type_TIFF2.Caption = "TIFF 2";
            this.barButtonItem_Home_File_Type_TIFF2.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_Home_File_Type_TIFF2.Tag = "tif";
            this.barButtonItem_Home_File_Type_TIFF2.Id = 18;
            this.barButtonItem_Home_File_Type_TIFF2.Name = "barButtonItem_Home_File_Type_TIFF2";
            this.barButtonItem_Home_File_Type_LZW.Caption = "LZW";
            this.barButtonItem_Home_File_Type_LZW.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_Home_File_Type_LZW.Tag = "tif";
            this.barButtonItem_Home_File_Type_LZW.Id = 19;
            this.barButtonItem_Home_File_Type_LZW.Name = "barButtonItem_Home_File_Type_LZW";
            this.barButtonItem_Home_File_Type_JPEG.Caption = "JPEG";
            this.barButtonItem_Home_File_Type_JPEG.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_Home_File_Type_JPEG.Tag = "tif pdf jpg";
            this.barButtonItem_Home_File_Type_JPEG.Id = 20;
            this.barButtonItem_Home_File_Type_JPEG.Name = "barButtonItem_Home_File_Type_JPEG";
            this.barButtonItem_Home_File_Type_JPEGTN2.Caption = "JPEG TN2";
            this.barButtonItem_Home_File_Type_JPEGTN2.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_Home_File_Type_JPEGTN2.Tag = "tif";
            this.barButtonItem_Home_File_Type_JPEGTN2.Id = 21;
            this.barButtonItem_Home_File_Type_JPEGTN2.Name = "barButtonItem_Home_File_Type_JPEGTN2";
            this.barButtonItem_Home_File_Type_PackBytes.Caption = "PackBits";
            this.barButtonItem_Home_File_Type_PackBytes.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_Home_File_Type_PackBytes.Tag = "tif";
            this.barButtonItem_Home_File_Type_PackBytes.Id = 22;
            this.barButtonItem_Home_File_Type_PackBytes.Name = "barButtonItem_Home_File_Type_PackBytes";
            this.barButtonItem_Home_File_Type_DeflateInflate.Caption = "Deflate";
            this.barButtonItem_Home_File_Type_DeflateInflate.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_Home_File_Type_DeflateInflate.Tag = "pdf png";
            this.barButtonItem_Home_File_Type_DeflateInflate.Id = 23;
            this.barButtonItem_Home_File_Type_DeflateInflate.Name = "barButtonItem_Home_File_Type_DeflateInflate";
            this.barButtonItem_ScanSettings_OutputColor_BW.Caption = "Black and White";
            this.barButtonItem_ScanSettings_OutputColor_BW.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_OutputColor_BW.GroupIndex = 1;
            this.barButtonItem_ScanSettings_OutputColor_BW.Id = 24;
            this.barButtonItem_ScanSettings_OutputColor_BW.Name = "barButtonItem_ScanSettings_OutputColor_BW";
            this.barButtonItem_ScanSettings_OutputColor_BW.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ScanSettings_OutputColor_BW_ItemClick);
            this.barButtonItem_ScanSettings_OutputColor_Grayscale.Caption = "Grayscale";
            this.barButtonItem_ScanSettings_OutputColor_Grayscale.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_OutputColor_Grayscale.GroupIndex = 1;
            this.barButtonItem_ScanSettings_OutputColor_Grayscale.Id = 25;
            this.barButtonItem_ScanSettings_OutputColor_Grayscale.Name = "barButtonItem_ScanSettings_OutputColor_Grayscale";
            this.barButtonItem_ScanSettings_OutputColor_Grayscale.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ScanSettings_OutputColor_Grayscale_ItemClick);
            this.barButtonItem_ScanSettings_OutputColor_Color.Caption = "Color";
            this.barButtonItem_ScanSettings_OutputColor_Color.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_OutputColor_Color.GroupIndex = 1;
            this.barButtonItem_ScanSettings_OutputColor_Color.Id = 26;
            this.barButtonItem_ScanSettings_OutputColor_Color.Name = "barButtonItem_ScanSettings_OutputColor_Color";
            this.barButtonItem_ScanSettings_OutputColor_Color.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ScanSettings_OutputColor_Color_ItemClick);
            this.barEditItem_ScanSettings_Resolution_DPI.Caption = "DPI";
            this.barEditItem_ScanSettings_Resolution_DPI.Edit = this.repoItem_ScanSettings_Resolution_DPI;
            this.barEditItem_ScanSettings_Resolution_DPI.EditWidth = 70;
            this.barEditItem_ScanSettings_Resolution_DPI.Id = 27;
            this.barEditItem_ScanSettings_Resolution_DPI.Name = "barEditItem_ScanSettings_Resolution_DPI";
            this.barEditItem_ScanSettings_Resolution_DPI.EditValueChanged += new System.EventHandler(this.barEditItem_ScanSettings_Resolution_DPI_EditValueChanged);
            this.barButtonItem_ScanSettings_Feeder_ADF.Caption = "Feeder (ADF)";
            this.barButtonItem_ScanSettings_Feeder_ADF.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_Feeder_ADF.GroupIndex = 2;
            this.barButtonItem_ScanSettings_Feeder_ADF.Id = 28;
            this.barButtonItem_ScanSettings_Feeder_ADF.Name = "barButtonItem_ScanSettings_Feeder_ADF";
            this.barButtonItem_ScanSettings_Feeder_ADF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ScanSettings_Feeder_ADF_ItemClick);
            this.barButtonItem_ScanSettings_Feeder_Flatbed.Caption = "Flatbed";
            this.barButtonItem_ScanSettings_Feeder_Flatbed.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_Feeder_Flatbed.GroupIndex = 2;
            this.barButtonItem_ScanSettings_Feeder_Flatbed.Id = 29;
            this.barButtonItem_ScanSettings_Feeder_Flatbed.Name = "barButtonItem_ScanSettings_Feeder_Flatbed";
            this.barButtonItem_ScanSettings_Feeder_Flatbed.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ScanSettings_Feeder_Flatbed_ItemClick);
            this.barButtonItem_ScanSettings_Sides_OneSide.Caption = "One Side";
            this.barButtonItem_ScanSettings_Sides_OneSide.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_Sides_OneSide.GroupIndex = 3;
            this.barButtonItem_ScanSettings_Sides_OneSide.Id = 30;
            this.barButtonItem_ScanSettings_Sides_OneSide.Name = "barButtonItem_ScanSettings_Sides_OneSide";
            this.barButtonItem_ScanSettings_Sides_OneSide.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ScanSettings_Sides_OneSide_ItemClick);
            this.barButtonItem_ScanSettings_Sides_BothSides.Caption = "Both Sides";
            this.barButtonItem_ScanSettings_Sides_BothSides.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_Sides_BothSides.GroupIndex = 3;
            this.barButtonItem_ScanSettings_Sides_BothSides.Id = 31;
            this.barButtonItem_ScanSettings_Sides_BothSides.Name = "barButtonItem_ScanSettings_Sides_BothSides";
            this.barButtonItem_ScanSettings_Sides_BothSides.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ScanSettings_Sides_BothSides_ItemClick);
            this.barButtonItem_ScanSettings_Paper_PageSetup.Caption = "Paper Size";
            this.barButtonItem_ScanSettings_Paper_PageSetup.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem_ScanSettings_Paper_PageSetup.ActAsDropDown = true;
            this.barButtonItem_ScanSettings_Paper_PageSetup.DropDownControl = this.galleryDropDown_ScanSettings_Paper_PaperSetup;
            this.barButtonItem_ScanSettings_Paper_PageSetup.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_ScanSettings_Paper_PageSetup.Id = 32;
            this.barButtonItem_ScanSettings_Paper_PageSetup.Name = "barButtonItem_ScanSettings_Paper_PageSetup";
            this.barButtonItem_ScanSettings_Paper_LongPaper.Caption = "Long Paper";
            this.barButtonItem_ScanSettings_Paper_LongPaper.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_Paper_LongPaper.Id = 33;
            this.barButtonItem_ScanSettings_Paper_LongPaper.Name = "barButtonItem_ScanSettings_Paper_LongPaper";
            this.barButtonItem_ScanSettings_Paper_LongPaper.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ScanSettings_Paper_LongPaper_ItemClick);
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter.Caption = "Imprinter";
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.CheckDropDown;
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter.DropDownControl = this.popupMenu_ScanSettings_ImprintingAnnotation_Imprinter;
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter.Id = 34;
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter.Name = "barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter";
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter_DownChanged);
            this.barSubItem_ScanSettings_ImprintingAnnotation_Counter.Caption = "Counter";
            this.barSubItem_ScanSettings_ImprintingAnnotation_Counter.Id = 35;
            this.barSubItem_ScanSettings_ImprintingAnnotation_Counter.Name = "barSubItem_ScanSettings_ImprintingAnnotation_Counter";
            this.barSubItem_ScanSettings_ImprintingAnnotation_Counter.ItemLinks.Add(this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start);
            this.barSubItem_ScanSettings_ImprintingAnnotation_Counter.ItemLinks.Add(this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step);
            this.barSubItem_ScanSettings_ImprintingAnnotation_Counter.ItemLinks.Add(this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits);
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Annotation.Caption = "Annotation";
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Annotation.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Annotation.Id = 36;
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Annotation.Name = "barButtonItem_ScanSettings_ImprintingAnnotation_Annotation";
            this.barButtonItem_ScanSettings_ImprintingAnnotation_Annotation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ScanSettings_ImprintingAnnotation_Annotation_ItemClick);
            this.barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.Caption = "Prefix";
            this.barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.Edit = this.repoItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.EditWidth = 100;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.Id = 37;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.Name = "barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix";
            this.barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.EditValueChanged += new System.EventHandler(this.barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix_EditValueChanged);
            this.barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset.Caption = "Top Offset";
            this.barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset.Edit = this.repoItem_ScanSettings_ImprintingAnnotation_VerticalOffset;
            this.barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset.EditWidth = 70;
            this.barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset.Id = 38;
            this.barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset.Name = "barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset";
            this.barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset.EditValueChanged += new System.EventHandler(this.barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset_EditValueChanged);
            this.barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset.Caption = "Left Offset";
            this.barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset.Edit = this.repoItem_ScanSettings_ImprintingAnnotation_LeftOffset;
            this.barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset.EditWidth = 70;
            this.barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset.Id = 39;
            this.barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset.Name = "barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset";
            this.barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset.EditValueChanged += new System.EventHandler(this.barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset_EditValueChanged);
            this.barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation.Caption = "Text Orientation";
            this.barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation.Edit = this.repoItem_ScanSettings_ImprintingAnnotation_TextOrientation;
            this.barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation.EditWidth = 100;
            this.barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation.Id = 40;
            this.barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation.Name = "barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation";
            this.barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation.EditValueChanged += new System.EventHandler(this.barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation_EditValueChanged);
            this.barEditItem_ScanSettings_ImprintingAnnotation_FontSize.Caption = "Font Size";
            this.barEditItem_ScanSettings_ImprintingAnnotation_FontSize.Edit = this.repoItem_ScanSettings_ImprintingAnnotation_FontSize;
            this.barEditItem_ScanSettings_ImprintingAnnotation_FontSize.EditWidth = 100;
            this.barEditItem_ScanSettings_ImprintingAnnotation_FontSize.Id = 41;
            this.barEditItem_ScanSettings_ImprintingAnnotation_FontSize.Name = "barEditItem_ScanSettings_ImprintingAnnotation_FontSize";
            this.barEditItem_ScanSettings_ImprintingAnnotation_FontSize.EditValueChanged += new System.EventHandler(this.barEditItem_ScanSettings_ImprintingAnnotation_FontSize_EditValueChanged);
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start.Caption = "Start";
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start.Edit = this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Start;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start.EditWidth = 70;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start.Id = 42;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start.Name = "barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start";
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start.EditValueChanged += new System.EventHandler(this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start_EditValueChanged);
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step.Caption = "Step";
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step.Edit = this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Step;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step.EditWidth = 70;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step.Id = 43;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step.Name = "barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step";
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step.EditValueChanged += new System.EventHandler(this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step_EditValueChanged);
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits.Caption = "Digits";
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits.Edit = this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits.EditWidth = 70;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits.Id = 44;
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits.Name = "barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits";
            this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits.EditValueChanged += new System.EventHandler(this.barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits_EditValueChanged);
            this.barButtonItem_ScanSettings_BarCode_Types.Caption = "Barcode";
            this.barButtonItem_ScanSettings_BarCode_Types.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.CheckDropDown;
            this.barButtonItem_ScanSettings_BarCode_Types.DropDownControl = this.popupMenu_ScanSettings_BarCode_Types;
            this.barButtonItem_ScanSettings_BarCode_Types.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_ScanSettings_BarCode_Types.Id = 45;
            this.barButtonItem_ScanSettings_BarCode_Types.Name = "barButtonItem_ScanSettings_BarCode_Types";
            this.barButtonItem_ScanSettings_BarCode_Types.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ScanSettings_BarCode_Types_DownChanged);
            this.barButtonItem_ScanSettings_BarCode_Types_Aztec.Caption = "Aztec";
            this.barButtonItem_ScanSettings_BarCode_Types_Aztec.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_Aztec.Id = 46;
            this.barButtonItem_ScanSettings_BarCode_Types_Aztec.Name = "barButtonItem_ScanSettings_BarCode_Types_Aztec";
            this.barButtonItem_ScanSettings_BarCode_Types_Codabar.Caption = "Codabar";
            this.barButtonItem_ScanSettings_BarCode_Types_Codabar.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_Codabar.Id = 47;
            this.barButtonItem_ScanSettings_BarCode_Types_Codabar.Name = "barButtonItem_ScanSettings_BarCode_Types_Codabar";
            this.barButtonItem_ScanSettings_BarCode_Types_Code39.Caption = "Code 39";
            this.barButtonItem_ScanSettings_BarCode_Types_Code39.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_Code39.Id = 48;
            this.barButtonItem_ScanSettings_BarCode_Types_Code39.Name = "barButtonItem_ScanSettings_BarCode_Types_Code39";
            this.barButtonItem_ScanSettings_BarCode_Types_Code93.Caption = "Code 93";
            this.barButtonItem_ScanSettings_BarCode_Types_Code93.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_Code93.Id = 49;
            this.barButtonItem_ScanSettings_BarCode_Types_Code93.Name = "barButtonItem_ScanSettings_BarCode_Types_Code93";
            this.barButtonItem_ScanSettings_BarCode_Types_Code128.Caption = "Code 128";
            this.barButtonItem_ScanSettings_BarCode_Types_Code128.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_Code128.Id = 50;
            this.barButtonItem_ScanSettings_BarCode_Types_Code128.Name = "barButtonItem_ScanSettings_BarCode_Types_Code128";
            this.barButtonItem_ScanSettings_BarCode_Types_DataMatrix.Caption = "Data Matrix";
            this.barButtonItem_ScanSettings_BarCode_Types_DataMatrix.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_DataMatrix.Id = 51;
            this.barButtonItem_ScanSettings_BarCode_Types_DataMatrix.Name = "barButtonItem_ScanSettings_BarCode_Types_DataMatrix";
            this.barButtonItem_ScanSettings_BarCode_Types_EAN.Caption = "EAN";
            this.barButtonItem_ScanSettings_BarCode_Types_EAN.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_EAN.Id = 52;
            this.barButtonItem_ScanSettings_BarCode_Types_EAN.Name = "barButtonItem_ScanSettings_BarCode_Types_EAN";
            this.barButtonItem_ScanSettings_BarCode_Types_Interleaved2of5.Caption = "Interleaved 2 of 5";
            this.barButtonItem_ScanSettings_BarCode_Types_Interleaved2of5.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_Interleaved2of5.Id = 53;
            this.barButtonItem_ScanSettings_BarCode_Types_Interleaved2of5.Name = "barButtonItem_ScanSettings_BarCode_Types_Interleaved2of5";
            this.barButtonItem_ScanSettings_BarCode_Types_PDF417.Caption = "PDF417";
            this.barButtonItem_ScanSettings_BarCode_Types_PDF417.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_PDF417.Id = 54;
            this.barButtonItem_ScanSettings_BarCode_Types_PDF417.Name = "barButtonItem_ScanSettings_BarCode_Types_PDF417";
            this.barButtonItem_ScanSettings_BarCode_Types_PostNet.Caption = "PostNet";
            this.barButtonItem_ScanSettings_BarCode_Types_PostNet.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_PostNet.Id = 55;
            this.barButtonItem_ScanSettings_BarCode_Types_PostNet.Name = "barButtonItem_ScanSettings_BarCode_Types_PostNet";
            this.barButtonItem_ScanSettings_BarCode_Types_QR.Caption = "QR Code";
            this.barButtonItem_ScanSettings_BarCode_Types_QR.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_QR.Id = 56;
            this.barButtonItem_ScanSettings_BarCode_Types_QR.Name = "barButtonItem_ScanSettings_BarCode_Types_QR";
            this.barButtonItem_ScanSettings_BarCode_Types_UPCA.Caption = "UPC-A";
            this.barButtonItem_ScanSettings_BarCode_Types_UPCA.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_UPCA.Id = 57;
            this.barButtonItem_ScanSettings_BarCode_Types_UPCA.Name = "barButtonItem_ScanSettings_BarCode_Types_UPCA";
            this.barButtonItem_ScanSettings_BarCode_Types_UPCE.Caption = "UPC-E";
            this.barButtonItem_ScanSettings_BarCode_Types_UPCE.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_BarCode_Types_UPCE.Id = 58;
            this.barButtonItem_ScanSettings_BarCode_Types_UPCE.Name = "barButtonItem_ScanSettings_BarCode_Types_UPCE";
            this.barButtonItem_ScanSettings_PatchCode_Types.Caption = "Patch Code";
            this.barButtonItem_ScanSettings_PatchCode_Types.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonItem_ScanSettings_PatchCode_Types.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_ScanSettings_PatchCode_Types.Id = 59;
            this.barButtonItem_ScanSettings_PatchCode_Types.Name = "barButtonItem_ScanSettings_PatchCode_Types";
            this.barButtonItem_ScanSettings_PatchCode_Types.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ScanSettings_PatchCode_Types_DownChanged);
            this.barButtonItem_Resources_Support_Help.Caption = "Help";
            this.barButtonItem_Resources_Support_Help.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Resources_Support_Help.Id = 60;
            this.barButtonItem_Resources_Support_Help.Name = "barButtonItem_Resources_Support_Help";
            this.barButtonItem_Resources_Support_About.Caption = "About";
            this.barButtonItem_Resources_Support_About.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Resources_Support_About.Id = 61;
            this.barButtonItem_Resources_Support_About.Name = "barButtonItem_Resources_Support_About";
            this.barButtonItem_Resources_Galtarix_LearnMore.Caption = "Learn More";
            this.barButtonItem_Resources_Galtarix_LearnMore.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem_Resources_Galtarix_LearnMore.Id = 62;
            this.barButtonItem_Resources_Galtarix_LearnMore.Name = "barButtonItem_Resources_Galtarix_LearnMore";
            this.barSkinGallery_Resources_Theme.Caption = "Theme";
            this.barSkinGallery_Resources_Theme.Id = 63;
            this.barSkinGallery_Resources_Theme.Name = "barSkinGallery_Resources_Theme";
            this.barButtonItem_ApplicationMenu_AdminConsole.Caption = "Admin Console";
            this.barButtonItem_ApplicationMenu_AdminConsole.Id = 64;
            this.barButtonItem_ApplicationMenu_AdminConsole.Name = "barButtonItem_ApplicationMenu_AdminConsole";
            this.barButtonItem_ApplicationMenu_Exit.Caption = "Exit";
            this.barButtonItem_ApplicationMenu_Exit.Id = 65;
            this.barButtonItem_ApplicationMenu_Exit.Name = "barButtonItem_ApplicationMenu_Exit";
            this.barButtonItem_Statusbar_FirstPage.Caption = "First Page";
            this.barButtonItem_Statusbar_FirstPage.Id = 66;
            this.barButtonItem_Statusbar_FirstPage.Name = "barButtonItem_Statusbar_FirstPage";
            this.barButtonItem_Statusbar_FirstPage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Statusbar_FirstPage_ItemClick);
            this.barButtonItem_Statusbar_PreviousPage.Caption = "Previous Page";
            this.barButtonItem_Statusbar_PreviousPage.Id = 67;
            this.barButtonItem_Statusbar_PreviousPage.Name = "barButtonItem_Statusbar_PreviousPage";
            this.barButtonItem_Statusbar_PreviousPage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Statusbar_PreviousPage_ItemClick);
            this.barEditItem_Statusbar_PageWindow.Edit = this.repoItem_Statusbar_PageWindow;
            this.barEditItem_Statusbar_PageWindow.EditWidth = 80;
            this.barEditItem_Statusbar_PageWindow.Id = 68;
            this.barEditItem_Statusbar_PageWindow.Name = "barEditItem_Statusbar_PageWindow";
            this.barButtonItem_Statusbar_NextPage.Caption = "Next Page";
            this.barButtonItem_Statusbar_NextPage.Id = 69;
            this.barButtonItem_Statusbar_NextPage.Name = "barButtonItem_Statusbar_NextPage";
            this.barButtonItem_Statusbar_NextPage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Statusbar_NextPage_ItemClick);
            this.barButtonItem_Statusbar_LastPage.Caption = "Last Page";
            this.barButtonItem_Statusbar_LastPage.Id = 70;
            this.barButtonItem_Statusbar_LastPage.Name = "barButtonItem_Statusbar_LastPage";
            this.barButtonItem_Statusbar_LastPage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Statusbar_LastPage_ItemClick);
            this.barStaticItem_Statusbar_ScannerName.Caption = "No scanner";
            this.barStaticItem_Statusbar_ScannerName.Id = 71;
            this.barStaticItem_Statusbar_ScannerName.Name = "barStaticItem_Statusbar_ScannerName";
            this.barStaticItem_Statusbar_ScannerName.ItemDoubleClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barStaticItem_Statusbar_ScannerName_ItemDoubleClick);
            this.barStaticItem_Statusbar_StatusMessage.Caption = "Ready";
            this.barStaticItem_Statusbar_StatusMessage.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.barStaticItem_Statusbar_StatusMessage.Id = 72;
            this.barStaticItem_Statusbar_StatusMessage.Name = "barStaticItem_Statusbar_StatusMessage";
            this.barEditItem_SaveProgress.Edit = this.saveRepositoryItemProgressBar;
            this.barEditItem_SaveProgress.EditWidth = 150;
            this.barEditItem_SaveProgress.Id = 73;
            this.barEditItem_SaveProgress.Name = "barEditItem_SaveProgress";
            this.barButtonItem_SavingCancel.Caption = "Cancel";
            this.barButtonItem_SavingCancel.Id = 74;
            this.barButtonItem_SavingCancel.Name = "barButtonItem_SavingCancel";
            this.barButtonItem_Printing_Cancel.Caption = "Cancel Printing";
            this.barButtonItem_Printing_Cancel.Id = 75;
            this.barButtonItem_Printing_Cancel.Name = "barButtonItem_Printing_Cancel";
            this.barButtonItem_Printing_Cancel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonItem_Printing_Cancel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Printing_Cancel_ItemClick);
            this.repoItem_ScanSettings_Resolution_DPI.Name = "repoItem_ScanSettings_Resolution_DPI";
            this.repoItem_Statusbar_PageWindow.Name = "repoItem_Statusbar_PageWindow";
            this.repoItem_Statusbar_PageWindow.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repoItem_Statusbar_PageWindow_EditValueChanging);
            this.repoItem_Statusbar_PageWindow.Enter += new System.EventHandler(this.repoItem_Statusbar_PageWindow_Enter);
            this.repoItem_Statusbar_PageWindow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.repoItem_Statusbar_PageWindow_KeyPress);
            this.repoItem_Statusbar_PageWindow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.repoItem_Statusbar_PageWindow_MouseUp);
            this.repoItem_Statusbar_PageWindow.Validating += new System.ComponentModel.CancelEventHandler(this.repoItem_Statusbar_PageWindow_Validating);
            this.repoItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.Name = "repoItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix";
            this.repoItem_ScanSettings_ImprintingAnnotation_VerticalOffset.Name = "repoItem_ScanSettings_ImprintingAnnotation_VerticalOffset";
            this.repoItem_ScanSettings_ImprintingAnnotation_LeftOffset.Name = "repoItem_ScanSettings_ImprintingAnnotation_LeftOffset";
            this.repoItem_ScanSettings_ImprintingAnnotation_TextOrientation.Name = "repoItem_ScanSettings_ImprintingAnnotation_TextOrientation";
            this.repoItem_ScanSettings_ImprintingAnnotation_TextOrientation.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repoItem_ScanSettings_ImprintingAnnotation_TextOrientation_KeyUp);
            this.repoItem_ScanSettings_ImprintingAnnotation_FontSize.Name = "repoItem_ScanSettings_ImprintingAnnotation_FontSize";
            this.repoItem_ScanSettings_ImprintingAnnotation_FontSize.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repoItem_ScanSettings_ImprintingAnnotation_FontSize_KeyUp);
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Start.Name = "repoItem_ScanSettings_ImprintingAnnotation_Counter_Start";
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Start.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Start_EditValueChanging);
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Step.Name = "repoItem_ScanSettings_ImprintingAnnotation_Counter_Step";
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits.Name = "repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits";
            this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits_EditValueChanging);
            this.saveRepositoryItemProgressBar.Name = "saveRepositoryItemProgressBar";
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemTextEdit3.Name = "repositoryItemTextEdit3";
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            this.repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";
            this.repositoryItemSpinEdit4.Name = "repositoryItemSpinEdit4";
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
            this.repoItem_DPI.Name = "repoItem_DPI";
            this.repoItem_StatusBar_Page.Name = "repoItem_StatusBar_Page";
            this.saveRepositoryItemProgressBar.Minimum = 0;
            this.saveRepositoryItemProgressBar.Maximum = 100;
            this.saveRepositoryItemProgressBar.Step = 1;
            this.repoItem_ScanSettings_Resolution_DPI.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // ribbonPage_Home
            // 
            this.ribbonPage_Home.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup_Home_Scan,
            this.ribbonPageGroup_Home_File,
            this.ribbonPageGroup_Home_ImageQuality,
            this.ribbonPageGroup_Home_Scanner});
            this.ribbonPage_Home.Name = "ribbonPage_Home";
            this.ribbonPage_Home.Text = "Home";
            // 
            // ribbonPageGroup_Home_Scan
            // 
            this.ribbonPageGroup_Home_Scan.ItemLinks.Add(this.barButtonItem_Home_Scan_ScanOne);
            this.ribbonPageGroup_Home_Scan.ItemLinks.Add(this.barButtonItem_Home_Scan_ScanAll);
            this.ribbonPageGroup_Home_Scan.ItemLinks.Add(this.barButtonItem_Home_Scan_Stop);
            this.ribbonPageGroup_Home_Scan.Name = "ribbonPageGroup_Home_Scan";
            this.ribbonPageGroup_Home_Scan.ShowCaptionButton = false;
            this.ribbonPageGroup_Home_Scan.Text = "Scan";
            // 
            // ribbonPageGroup_Home_File
            // 
            this.ribbonPageGroup_Home_File.ItemLinks.Add(this.barButtonItem_Home_File_Import);
            this.ribbonPageGroup_Home_File.ItemLinks.Add(this.barButtonItem_Home_File_SaveAll);
            this.ribbonPageGroup_Home_File.ItemLinks.Add(this.barButtonItem_Home_File_Type);
            this.ribbonPageGroup_Home_File.ItemLinks.Add(this.barButtonItem_Home_File_Compression);
            this.ribbonPageGroup_Home_File.ItemLinks.Add(this.barButtonItem_Home_File_Multipage);
            this.ribbonPageGroup_Home_File.ItemLinks.Add(this.barButtonItem_Home_File_Options);
            this.ribbonPageGroup_Home_File.ItemLinks.Add(this.barButtonItem_Home_File_Delete);
            this.ribbonPageGroup_Home_File.Name = "ribbonPageGroup_Home_File";
            this.ribbonPageGroup_Home_File.ShowCaptionButton = false;
            this.ribbonPageGroup_Home_File.Text = "File";
            // 
            // ribbonPageGroup_Home_ImageQuality
            // 
            this.ribbonPageGroup_Home_ImageQuality.ItemLinks.Add(this.barButtonItem_Home_ImageQuality_VRSProcessing);
            this.ribbonPageGroup_Home_ImageQuality.ItemLinks.Add(this.barButtonItem_Home_ImageQuality_VRSSettings);
            this.ribbonPageGroup_Home_ImageQuality.Name = "ribbonPageGroup_Home_ImageQuality";
            this.ribbonPageGroup_Home_ImageQuality.ShowCaptionButton = false;
            this.ribbonPageGroup_Home_ImageQuality.Text = "Image Quality";
            // 
            // ribbonPageGroup_Home_Scanner
            // 
            this.ribbonPageGroup_Home_Scanner.ItemLinks.Add(this.barButtonItem_Home_Scanner_Select);
            this.ribbonPageGroup_Home_Scanner.Name = "ribbonPageGroup_Home_Scanner";
            this.ribbonPageGroup_Home_Scanner.ShowCaptionButton = false;
            this.ribbonPageGroup_Home_Scanner.Text = "Scanner";
            // 
            // ribbonPage_ScanSettings
            // 
            this.ribbonPage_ScanSettings.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup_ScanSettings_OutputColor,
            this.ribbonPageGroup_ScanSettings_Resolution,
            this.ribbonPageGroup_ScanSettings_Feeder,
            this.ribbonPageGroup_ScanSettings_Sides,
            this.ribbonPageGroup_ScanSettings_Paper,
            this.ribbonPageGroup_ScanSettings_ImprintingAnnotation,
            this.ribbonPageGroup_ScanSettings_BarCode,
            this.ribbonPageGroup_ScanSettings_PatchCode});
            this.ribbonPage_ScanSettings.Name = "ribbonPage_ScanSettings";
            this.ribbonPage_ScanSettings.Text = "Scan Settings";
            // 
            // ribbonPageGroup_ScanSettings_OutputColor
            // 
            this.ribbonPageGroup_ScanSettings_OutputColor.ItemLinks.Add(this.barButtonItem_ScanSettings_OutputColor_BW);
            this.ribbonPageGroup_ScanSettings_OutputColor.ItemLinks.Add(this.barButtonItem_ScanSettings_OutputColor_Grayscale);
            this.ribbonPageGroup_ScanSettings_OutputColor.ItemLinks.Add(this.barButtonItem_ScanSettings_OutputColor_Color);
            this.ribbonPageGroup_ScanSettings_OutputColor.Name = "ribbonPageGroup_ScanSettings_OutputColor";
            this.ribbonPageGroup_ScanSettings_OutputColor.ShowCaptionButton = false;
            this.ribbonPageGroup_ScanSettings_OutputColor.Text = "Output Color";
            // 
            // ribbonPageGroup_ScanSettings_Resolution
            // 
            this.ribbonPageGroup_ScanSettings_Resolution.ItemLinks.Add(this.barEditItem_ScanSettings_Resolution_DPI);
            this.ribbonPageGroup_ScanSettings_Resolution.Name = "ribbonPageGroup_ScanSettings_Resolution";
            this.ribbonPageGroup_ScanSettings_Resolution.ShowCaptionButton = false;
            this.ribbonPageGroup_ScanSettings_Resolution.Text = "Resolution";
            // 
            // ribbonPageGroup_ScanSettings_Feeder
            // 
            this.ribbonPageGroup_ScanSettings_Feeder.ItemLinks.Add(this.barButtonItem_ScanSettings_Feeder_ADF);
            this.ribbonPageGroup_ScanSettings_Feeder.ItemLinks.Add(this.barButtonItem_ScanSettings_Feeder_Flatbed);
            this.ribbonPageGroup_ScanSettings_Feeder.Name = "ribbonPageGroup_ScanSettings_Feeder";
            this.ribbonPageGroup_ScanSettings_Feeder.ShowCaptionButton = false;
            this.ribbonPageGroup_ScanSettings_Feeder.Text = "Feeder";
            // 
            // ribbonPageGroup_ScanSettings_Sides
            // 
            this.ribbonPageGroup_ScanSettings_Sides.ItemLinks.Add(this.barButtonItem_ScanSettings_Sides_OneSide);
            this.ribbonPageGroup_ScanSettings_Sides.ItemLinks.Add(this.barButtonItem_ScanSettings_Sides_BothSides);
            this.ribbonPageGroup_ScanSettings_Sides.Name = "ribbonPageGroup_ScanSettings_Sides";
            this.ribbonPageGroup_ScanSettings_Sides.ShowCaptionButton = false;
            this.ribbonPageGroup_ScanSettings_Sides.Text = "Sides";
            // 
            // ribbonPageGroup_ScanSettings_Paper
            // 
            this.ribbonPageGroup_ScanSettings_Paper.ItemLinks.Add(this.barButtonItem_ScanSettings_Paper_PageSetup);
            this.ribbonPageGroup_ScanSettings_Paper.ItemLinks.Add(this.barButtonItem_ScanSettings_Paper_LongPaper);
            this.ribbonPageGroup_ScanSettings_Paper.Name = "ribbonPageGroup_ScanSettings_Paper";
            this.ribbonPageGroup_ScanSettings_Paper.ShowCaptionButton = false;
            this.ribbonPageGroup_ScanSettings_Paper.Text = "Paper";
            // 
            // ribbonPageGroup_ScanSettings_ImprintingAnnotation
            // 
            this.ribbonPageGroup_ScanSettings_ImprintingAnnotation.ItemLinks.Add(this.barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter);
            this.ribbonPageGroup_ScanSettings_ImprintingAnnotation.ItemLinks.Add(this.barSubItem_ScanSettings_ImprintingAnnotation_Counter);
            this.ribbonPageGroup_ScanSettings_ImprintingAnnotation.ItemLinks.Add(this.barButtonItem_ScanSettings_ImprintingAnnotation_Annotation);
            this.ribbonPageGroup_ScanSettings_ImprintingAnnotation.Name = "ribbonPageGroup_ScanSettings_ImprintingAnnotation";
            this.ribbonPageGroup_ScanSettings_ImprintingAnnotation.ShowCaptionButton = false;
            this.ribbonPageGroup_ScanSettings_ImprintingAnnotation.Text = "Imprinting and Annotation";
            // 
            // ribbonPageGroup_ScanSettings_BarCode
            // 
            this.ribbonPageGroup_ScanSettings_BarCode.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types);
            this.ribbonPageGroup_ScanSettings_BarCode.Name = "ribbonPageGroup_ScanSettings_BarCode";
            this.ribbonPageGroup_ScanSettings_BarCode.ShowCaptionButton = false;
            this.ribbonPageGroup_ScanSettings_BarCode.Text = "Barcode";
            // 
            // ribbonPageGroup_ScanSettings_PatchCode
            // 
            this.ribbonPageGroup_ScanSettings_PatchCode.ItemLinks.Add(this.barButtonItem_ScanSettings_PatchCode_Types);
            this.ribbonPageGroup_ScanSettings_PatchCode.Name = "ribbonPageGroup_ScanSettings_PatchCode";
            this.ribbonPageGroup_ScanSettings_PatchCode.ShowCaptionButton = false;
            this.ribbonPageGroup_ScanSettings_PatchCode.Text = "Patch Code";
            // 
            // ribbonPage_Resources
            // 
            this.ribbonPage_Resources.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup_Resources_Support,
            this.ribbonPageGroup_Resources_Galtarix,
            this.ribbonPageGroup_Resources_Theme});
            this.ribbonPage_Resources.Name = "ribbonPage_Resources";
            this.ribbonPage_Resources.Text = "Resources";
            // 
            // ribbonPageGroup_Resources_Support
            // 
            this.ribbonPageGroup_Resources_Support.ItemLinks.Add(this.barButtonItem_Resources_Support_Help);
            this.ribbonPageGroup_Resources_Support.ItemLinks.Add(this.barButtonItem_Resources_Support_About);
            this.ribbonPageGroup_Resources_Support.Name = "ribbonPageGroup_Resources_Support";
            this.ribbonPageGroup_Resources_Support.ShowCaptionButton = false;
            this.ribbonPageGroup_Resources_Support.Text = "Support";
            // 
            // ribbonPageGroup_Resources_Galtarix
            // 
            this.ribbonPageGroup_Resources_Galtarix.ItemLinks.Add(this.barButtonItem_Resources_Galtarix_LearnMore);
            this.ribbonPageGroup_Resources_Galtarix.Name = "ribbonPageGroup_Resources_Galtarix";
            this.ribbonPageGroup_Resources_Galtarix.ShowCaptionButton = false;
            this.ribbonPageGroup_Resources_Galtarix.Text = "Galtarix";
            // 
            // ribbonPageGroup_Resources_Theme
            // 
            this.ribbonPageGroup_Resources_Theme.ItemLinks.Add(this.barSkinGallery_Resources_Theme);
            this.ribbonPageGroup_Resources_Theme.Name = "ribbonPageGroup_Resources_Theme";
            this.ribbonPageGroup_Resources_Theme.ShowCaptionButton = false;
            this.ribbonPageGroup_Resources_Theme.Text = "Theme";
            // 
            // popupMenu_Home_File_Compression
            // 
            this.popupMenu_Home_File_Compression.ItemLinks.Add(this.barButtonItem_Home_File_Type_CCITTGroup4);
            this.popupMenu_Home_File_Compression.ItemLinks.Add(this.barButtonItem_Home_File_Type_Uncompressed);
            this.popupMenu_Home_File_Compression.ItemLinks.Add(this.barButtonItem_Home_File_Type_CCITTGroup3);
            this.popupMenu_Home_File_Compression.ItemLinks.Add(this.barButtonItem_Home_File_Type_CCITTGroup3_2D);
            this.popupMenu_Home_File_Compression.ItemLinks.Add(this.barButtonItem_Home_File_Type_TIFF2);
            this.popupMenu_Home_File_Compression.ItemLinks.Add(this.barButtonItem_Home_File_Type_LZW);
            this.popupMenu_Home_File_Compression.ItemLinks.Add(this.barButtonItem_Home_File_Type_JPEG);
            this.popupMenu_Home_File_Compression.ItemLinks.Add(this.barButtonItem_Home_File_Type_JPEGTN2);
            this.popupMenu_Home_File_Compression.ItemLinks.Add(this.barButtonItem_Home_File_Type_PackBytes);
            this.popupMenu_Home_File_Compression.ItemLinks.Add(this.barButtonItem_Home_File_Type_DeflateInflate);
            this.popupMenu_Home_File_Compression.Name = "popupMenu_Home_File_Compression";
            this.popupMenu_Home_File_Compression.Ribbon = this.ribbon;
            // 
            // popupMenu_ScanSettings_ImprintingAnnotation_Imprinter
            // 
            this.popupMenu_ScanSettings_ImprintingAnnotation_Imprinter.ItemLinks.Add(this.barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix);
            this.popupMenu_ScanSettings_ImprintingAnnotation_Imprinter.ItemLinks.Add(this.barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset);
            this.popupMenu_ScanSettings_ImprintingAnnotation_Imprinter.ItemLinks.Add(this.barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset);
            this.popupMenu_ScanSettings_ImprintingAnnotation_Imprinter.ItemLinks.Add(this.barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation);
            this.popupMenu_ScanSettings_ImprintingAnnotation_Imprinter.ItemLinks.Add(this.barEditItem_ScanSettings_ImprintingAnnotation_FontSize);
            this.popupMenu_ScanSettings_ImprintingAnnotation_Imprinter.Name = "popupMenu_ScanSettings_ImprintingAnnotation_Imprinter";
            this.popupMenu_ScanSettings_ImprintingAnnotation_Imprinter.Ribbon = this.ribbon;
            // 
            // popupMenu_ScanSettings_BarCode_Types
            // 
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_Aztec);
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_Codabar);
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_Code39);
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_Code93);
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_Code128);
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_DataMatrix);
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_EAN);
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_Interleaved2of5);
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_PDF417);
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_PostNet);
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_QR);
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_UPCA);
            this.popupMenu_ScanSettings_BarCode_Types.ItemLinks.Add(this.barButtonItem_ScanSettings_BarCode_Types_UPCE);
            this.popupMenu_ScanSettings_BarCode_Types.Name = "popupMenu_ScanSettings_BarCode_Types";
            this.popupMenu_ScanSettings_BarCode_Types.Ribbon = this.ribbon;
            // 
            // galleryDropDown_Home_File_Type
            // 
            this.galleryDropDown_Home_File_Type.Gallery.Groups.Add(new DevExpress.XtraBars.Ribbon.GalleryItemGroup());
            this.galleryDropDown_Home_File_Type.Gallery.Groups[0].Items.Add(new DevExpress.XtraBars.Ribbon.GalleryItem() { Caption = "PDF", Tag = "pdf" });
            this.galleryDropDown_Home_File_Type.Gallery.Groups[0].Items.Add(new DevExpress.XtraBars.Ribbon.GalleryItem() { Caption = "TIFF", Tag = "tif" });
            this.galleryDropDown_Home_File_Type.Gallery.Groups[0].Items.Add(new DevExpress.XtraBars.Ribbon.GalleryItem() { Caption = "JPEG", Tag = "jpg" });
            this.galleryDropDown_Home_File_Type.Gallery.Groups[0].Items.Add(new DevExpress.XtraBars.Ribbon.GalleryItem() { Caption = "PNG", Tag = "png" });
            this.galleryDropDown_Home_File_Type.Gallery.Groups[0].Items.Add(new DevExpress.XtraBars.Ribbon.GalleryItem() { Caption = "BMP", Tag = "bmp" });
            this.galleryDropDown_Home_File_Type.Gallery.ColumnCount = 1;
            this.galleryDropDown_Home_File_Type.Name = "galleryDropDown_Home_File_Type";
            this.galleryDropDown_Home_File_Type.Ribbon = this.ribbon;
            this.galleryDropDown_Home_File_Type.GalleryItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.galleryDropDown_Home_File_Type_GalleryItemClick);
            // 
            // galleryDropDown_ScanSettings_Paper_PaperSetup
            // 
            this.galleryDropDown_ScanSettings_Paper_PaperSetup.Gallery.Groups.Add(new DevExpress.XtraBars.Ribbon.GalleryItemGroup() { Caption = "Portrait" });
            this.galleryDropDown_ScanSettings_Paper_PaperSetup.Gallery.Groups.Add(new DevExpress.XtraBars.Ribbon.GalleryItemGroup() { Caption = "Landscape" });
            this.galleryDropDown_ScanSettings_Paper_PaperSetup.Gallery.ColumnCount = 2;
            this.galleryDropDown_ScanSettings_Paper_PaperSetup.Name = "galleryDropDown_ScanSettings_Paper_PaperSetup";
            this.galleryDropDown_ScanSettings_Paper_PaperSetup.Ribbon = this.ribbon;
            this.galleryDropDown_ScanSettings_Paper_PaperSetup.GalleryItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.galleryDropDown_ScanSettings_Paper_PaperSetup_GalleryItemClick);
            // 
            // galtarixRibbonStatusBar1
            // 
            this.galtarixRibbonStatusBar1.ItemLinks.Add(this.barButtonItem_Statusbar_FirstPage);
            this.galtarixRibbonStatusBar1.ItemLinks.Add(this.barButtonItem_Statusbar_PreviousPage);
            this.galtarixRibbonStatusBar1.ItemLinks.Add(this.barEditItem_Statusbar_PageWindow);
            this.galtarixRibbonStatusBar1.ItemLinks.Add(this.barButtonItem_Statusbar_NextPage);
            this.galtarixRibbonStatusBar1.ItemLinks.Add(this.barButtonItem_Statusbar_LastPage);
            this.galtarixRibbonStatusBar1.ItemLinks.Add(this.barStaticItem_Statusbar_ScannerName);
            this.galtarixRibbonStatusBar1.ItemLinks.Add(this.barStaticItem_Statusbar_StatusMessage);
            this.galtarixRibbonStatusBar1.ItemLinks.Add(this.barEditItem_SaveProgress);
            this.galtarixRibbonStatusBar1.ItemLinks.Add(this.barButtonItem_SavingCancel);
            this.galtarixRibbonStatusBar1.ItemLinks.Add(this.barButtonItem_Printing_Cancel);
            this.galtarixRibbonStatusBar1.Name = "galtarixRibbonStatusBar1";
            this.galtarixRibbonStatusBar1.Ribbon = this.ribbon;
            this.galtarixRibbonStatusBar1.EndZoomingByMouse += new System.EventHandler(this.galtarixRibbonStatusBar1_EndZoomingByMouse);
            this.galtarixRibbonStatusBar1.ViewModeChanged += new System.EventHandler<GaltarixVRS.Common.ViewModeChangedEventArgs>(this.galtarixRibbonStatusBar1_ViewModeChanged);
            // 
            // clientPanel
            // 
            this.clientPanel.Controls.Add(this.viewer_singleImageViewer);
            this.clientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clientPanel.Name = "clientPanel";
            this.viewer_singleImageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewer_singleImageViewer.Name = "viewer_singleImageViewer";
            // 
            // panelControl_makeSmallSpace
            // 
            this.panelControl_makeSmallSpace.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl_makeSmallSpace.Height = 4;
            this.panelControl_makeSmallSpace.Name = "panelControl_makeSmallSpace";
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1260, 700);
            this.Controls.Add(this.clientPanel);
            this.Controls.Add(this.panelControl_makeSmallSpace);
            this.Controls.Add(this.galtarixRibbonStatusBar1);
            this.Controls.Add(this.ribbon);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Name = "MainForm";
            this.Ribbon = this.ribbon;
            this.StatusBar = this.galtarixRibbonStatusBar1;
            this.Text = "Galtarix VRS FastScan";
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainForm_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_Resolution_DPI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_Statusbar_PageWindow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_VerticalOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_LeftOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_TextOrientation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_FontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Start)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Step)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveRepositoryItemProgressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_DPI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItem_StatusBar_Page)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu_Home_File_Compression)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu_ScanSettings_ImprintingAnnotation_Imprinter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu_ScanSettings_BarCode_Types)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.galleryDropDown_Home_File_Type)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.galleryDropDown_ScanSettings_Paper_PaperSetup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_makeSmallSpace)).EndInit();
            this.clientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
