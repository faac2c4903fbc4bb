/*
 * Keeps the main form's ribbon, quick access toolbar and status-bar items in step with application
 * and scanner state, and turns ribbon clicks back into scan-setting changes. Update methods read
 * the command manager's Can checks, the application settings, or a toggle or discrete setting
 * object, and write each item's Down, Enabled, glyph and disabled-state supertip. Picking a file
 * type flows from UpdateFileTypeGroupItemsState into UpdateCompressFormatGroupItemsState, which
 * re-enables and re-presses the compression entries for that type. The quick access toolbar is
 * stored and restored as a comma-separated string of bar item ids. Click handlers for the
 * exclusive color, feeder and sides buttons push a value only when their button ends up pressed.
 */
namespace Galtarix.VRS.UI.MainFormFS.Forms
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraBars.Ribbon.Gallery;
    using DevExpress.XtraEditors.Repository;

    using GaltarixVRS.Common;

    using Galtarix.Eclipse.Toolkit;
    using Galtarix.Eclipse.Toolkit.Controllers;
    using Galtarix.Eclipse.Toolkit.Storage;
    using Galtarix.VRS.UI.CommandsManagerFS;
    using Galtarix.VRS.UI.Common.Utilities;
    using Galtarix.VRS.UI.DocumentManagerFS;
    using Galtarix.VRS.UI.MainFormFS.Properties;
    using Galtarix.VRS.UI.SingleImageManagerFS;
    using Galtarix.VRS.UI.ScanManagerFS;
    using Galtarix.VRS.UI.ScanManagerFS.Enumeration;
    using Galtarix.VRS.UI.ThumbnailManagerFS;
   #endregion Using Directives

    public partial class MainForm : IKeyboardActor
    {
        #region Private Methods
        #region Disabled/Enabled BarItems when saving OR importing
        /// <summary>
        /// Lists the items to lock while a save runs: file, image quality, scan and scan settings
        /// commands, exit, the theme gallery and status-bar paging. Unlike the importing list it
        /// also holds the Scan Stop button and the status-bar scanner name. A new list is built on
        /// each call, so callers may change it freely.
        /// </summary>
        private List<BarItem> GetDisabledBarItemsDuringSaving()
        {
            return new List<BarItem>(new BarItem[]{
                #region Home Tab
                #region File Group
                this.barButtonItem_Home_File_Delete,
                this.barButtonItem_Home_File_Import,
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
                #endregion File Group

                #region ImageQuality Group
                this.barButtonItem_Home_ImageQuality_VRSProcessing,
                this.barButtonItem_Home_ImageQuality_VRSSettings,
                #endregion ImageQuality Group

                #region Scan Group
                this.barButtonItem_Home_Scan_ScanAll,
                this.barButtonItem_Home_Scan_ScanOne,
                this.barButtonItem_Home_Scan_Stop,
                this.barButtonItem_Home_Scanner_Select,
                #endregion Scan Group
                #endregion Home Tab

                #region Scan Settings Tab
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
                #endregion Scan Settings Tab

                this.barButtonItem_ApplicationMenu_Exit,

                this.barSkinGallery_Resources_Theme,

                this.barButtonItem_Statusbar_FirstPage,
                this.barButtonItem_Statusbar_LastPage,
                this.barButtonItem_Statusbar_NextPage,
                this.barButtonItem_Statusbar_PreviousPage,
                this.barStaticItem_Statusbar_ScannerName,
                this.barEditItem_Statusbar_PageWindow,
            });
        }

        /// <summary>
        /// Matches the saving list, except that Scan Stop and the status-bar scanner name are left
        /// out. Stop is returned instead by GetEnabledBarItemsDuringImporting, so it stays usable
        /// while files are imported.
        /// </summary>
        private List<BarItem> GetDisabledBarItemsDuringImporting()
        {
            return new List<BarItem>(new BarItem[]{
                #region Home Tab
                #region File Group
                this.barButtonItem_Home_File_Delete,
                this.barButtonItem_Home_File_Import,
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
                #endregion File Group

                #region ImageQuality Group
                this.barButtonItem_Home_ImageQuality_VRSProcessing,
                this.barButtonItem_Home_ImageQuality_VRSSettings,
                #endregion ImageQuality Group

                #region Scan Group
                this.barButtonItem_Home_Scan_ScanAll,
                this.barButtonItem_Home_Scan_ScanOne,
                this.barButtonItem_Home_Scanner_Select,
                #endregion Scan Group
                #endregion Home Tab

                #region Scan Settings Tab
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
                #endregion Scan Settings Tab

                this.barButtonItem_ApplicationMenu_Exit,

                this.barSkinGallery_Resources_Theme,

                this.barButtonItem_Statusbar_FirstPage,
                this.barButtonItem_Statusbar_LastPage,
                this.barButtonItem_Statusbar_NextPage,
                this.barButtonItem_Statusbar_PreviousPage,

                this.barEditItem_Statusbar_PageWindow,
            });
        }

        /// <summary>
        /// Items to turn on while importing. Its only entry is Scan Stop, which the importing
        /// disable list omits.
        /// </summary>
        private List<BarItem> GetEnabledBarItemsDuringImporting()
        {
            return new List<BarItem>(new BarItem[]{
                #region Home Tab
                #region Scan Group
                this.barButtonItem_Home_Scan_Stop,
                #endregion Scan Group
                #endregion Home Tab
            });
        }
        #endregion Disabled/Enabled BarItems when saving OR importing

        #region Ribbon items update - Theme
        private void UpdateThemeGroupItemsState(GalleryItem clickedItem)
        {
        }
        #endregion Ribbon items update - Theme

        #region Ribbon items update - ApplicationMenu
        /// <summary>
        /// Exit is clickable only while the command manager reports that the application may close.
        /// </summary>
        private void UpdateApplicationMenuItemsState()
        {
            this.barButtonItem_ApplicationMenu_Exit.Enabled =
                this._commandsManager.CanExitApplication();
        }
        #endregion Ribbon items update - ApplicationMenu

        #region Ribbon items update - QuickAccessToolbar
        /// <summary>
        /// Only the Delete button's state is refreshed here, from the command manager's CanDelete
        /// check.
        /// </summary>
        private void UpdateQATItemsState()
        {
            // HOME Ribbon tab
            barButtonItem_Home_File_Delete.Enabled = 
                                    this._commandsManager.CanDelete();
        }

        /// <summary>
        /// Rebuilds the quick access toolbar from the saved id string and sets where it is shown.
        /// It is the reverse of the parameterless GetQATButtons, which produces that string.
        /// </summary>
        private void UpdateQuickAccessToolbar()
        {
            String qatButtons = this._applicationSettings.QuickAccessToolbar;
            // A null or empty setting returns before anything is cleared, so the current toolbar
            // links and location stay as they are.
            if(qatButtons == null || qatButtons.Equals(string.Empty))
                return;

            List<string> lsQATButtons = GetQATButtons(qatButtons);
            // Existing links are removed first, otherwise each restore would add duplicate links
            // on top of the old ones.
            Ribbon.Toolbar.ItemLinks.Clear();

            foreach(String sQATButton in lsQATButtons)
            {
                int qatBarItemId;
                // Entries that are empty or not integers are skipped. For "12,abc,40" only ids 12
                // and 40 are looked up.
                if(sQATButton != null && !sQATButton.Equals(string.Empty) &&
                    int.TryParse(sQATButton, out qatBarItemId))
                {
                    // Ids with no matching ribbon item give null and are dropped silently, so the
                    // toolbar can end up with fewer links than the string names.
                    BarItem qatBarItem = Ribbon.Items.FindById(qatBarItemId);
                    if(qatBarItem != null)
                        Ribbon.Toolbar.ItemLinks.Add(qatBarItem);
                }
            }

            String sQATLocation = this._applicationSettings.QuickAccessToolbarLocation;
            // Location matching ignores case, so "above" and "ABOVE" both select Above. Any other
            // text, null included, falls through to Default.
            if(String.Compare("Above", sQATLocation, StringComparison.OrdinalIgnoreCase) == 0)
                Ribbon.ToolbarLocation = RibbonQuickAccessToolbarLocation.Above;
            else
                if(String.Compare("Below", sQATLocation, StringComparison.OrdinalIgnoreCase) == 0)
                    Ribbon.ToolbarLocation = RibbonQuickAccessToolbarLocation.Below;
            else
                if(String.Compare("Hidden", sQATLocation, StringComparison.OrdinalIgnoreCase) == 0)
                    Ribbon.ToolbarLocation = RibbonQuickAccessToolbarLocation.Hidden;
            else
                Ribbon.ToolbarLocation = RibbonQuickAccessToolbarLocation.Default;
        }

        /// <summary>
        /// Splits the stored string on commas and keeps the non-empty parts in their original
        /// order. For "5,7," the split gives "5", "7" and "", and the empty trailing part is
        /// dropped, giving ["5", "7"].
        /// </summary>
        private List<String> GetQATButtons(String sQATButtons)
        {
            List<String> QATButtons = new List<String>();
            String[] qatbarItemList = sQATButtons.Split(',');

            foreach(String sQatItem in qatbarItemList)
            {
                if(sQatItem != null && !sQatItem.Equals(string.Empty))
                    QATButtons.Add(sQatItem);
            }

            return QATButtons;
        }

        /// <summary>
        /// Serialises the current toolbar links as their item ids, each followed by a comma. Two
        /// links with ids 5 and 7 give "5,7,"; the trailing comma is harmless because the
        /// split-based overload drops empty parts. With no links the result is an empty string,
        /// which UpdateQuickAccessToolbar treats as nothing to restore.
        /// </summary>
        private String GetQATButtons()
        {
            String qatButtons = string.Empty;

            foreach(BarItemLink item in Ribbon.Toolbar.ItemLinks)
            {
                qatButtons += item.ItemId.ToString() + ",";
            }
            return qatButtons;
        }
        #endregion Ribbon items update - QuickAccessToolbar

        #region Ribbon items update - FileType & CompressFormat
        /// <summary>
        /// Applies a file-type gallery choice: checks the item, copies its image onto the File Type
        /// button, sets the Multipage toggle and then refreshes the compression menu. Every step
        /// relies on the item's Tag holding the file-type text.
        /// </summary>
        private void UpdateFileTypeGroupItemsState(GalleryItem clickedItem)
        {
            // A null choice leaves every ribbon item untouched, compression menu included.
            if(clickedItem == null)
                return;

            // File Options is changed only in ImageViewer state; in other states it keeps whatever
            // value it already had.
            if(this._commandsManager.GetCurrentApplicationState() ==
               GaltarixVRS.Common.ApplicationState.ImageViewer)
            {
                OutputType ot = GaltarixVRS.Common.UtilityHelper.
                                            GetOutputType(clickedItem.Tag.ToString());
                // The Tag text is mapped to an output type. Only the three IOCA variants and Bmp
                // enable File Options; every other type disables it.
                switch(ot)
                {
                    case OutputType.IOCABlank:
                    case OutputType.IOCAGray:
                    case OutputType.IOCABilevel:
                    case OutputType.Bmp:
                        this.barButtonItem_Home_File_Options.Enabled = true;
                        break;
                    default:
                        this.barButtonItem_Home_File_Options.Enabled = false;
                        break;
                }
            }

            // Checked is set only when it is false, so a gallery item that is already checked is
            // not assigned again.
            if(!clickedItem.Checked)
                clickedItem.Checked = true;

            // Large and small glyphs get the same image, so the File Type button shows the chosen
            // type in either ribbon size.
            this.barButtonItem_Home_File_Type.LargeGlyph = clickedItem.Image;
            this.barButtonItem_Home_File_Type.Glyph = clickedItem.Image;

            this.barButtonItem_Home_File_Multipage.Enabled = false;

            // Both sides are lower-cased, so Tag values such as "PDF" or "Tif" also count as
            // multipage-capable.
            if(clickedItem.Tag.ToString().ToLower() == "pdf".ToLower() ||
               clickedItem.Tag.ToString().ToLower() == "tif".ToLower())
            {
                // Multipage can be used for pdf or tif only in ImageViewer or with no application
                // state. Its pressed state comes from the saved IsMultiPage flag, even when the
                // button is disabled.
                this.barButtonItem_Home_File_Multipage.Enabled = (this._commandsManager.
                                GetCurrentApplicationState() == 
                                GaltarixVRS.Common.ApplicationState.ImageViewer 
                            || this._commandsManager.GetCurrentApplicationState() ==
                               GaltarixVRS.Common.ApplicationState.NoApplicationState);

                this.barButtonItem_Home_File_Multipage.Down = this._applicationSettings.IsMultiPage;
            }
            else
            {
                // For single-page types the toggle is also released, so a multipage choice does
                // not carry over to the new type.
                this.barButtonItem_Home_File_Multipage.Enabled = false;
                this.barButtonItem_Home_File_Multipage.Down = false;
            }

            // Runs last, after the file-type item is checked, because the compression choice
            // depends on the selected type.
            this.UpdateCompressFormatGroupItemsState(clickedItem);
        }

        /// <summary>
        /// Each compression item's Tag is a string of the file types it supports. The method
        /// enables matching items, releases them all, then presses one: the saved compression if it
        /// is enabled, otherwise the first enabled item. If no item is enabled, none ends up
        /// pressed.
        /// </summary>
        private void UpdateCompressFormatGroupItemsState(GalleryItem clickedItem)
        {
            foreach(BarItemLink link in popupMenu_Home_File_Compression.ItemLinks)
            {
                // The cast assumes every link in the compression popup points to a BarButtonItem;
                // any other item type would throw here.
                BarButtonItem barItem = (BarButtonItem)link.Item;
                // This is a substring test, so a Tag such as "tif,pdf" enables the item for file
                // type "tif" and for "pdf".
                barItem.Enabled = ((String)barItem.Tag).Contains(clickedItem.Tag.ToString());
                // Every item is released first so the two passes below leave at most one item
                // pressed.
                barItem.Down = false;
            }

            bool isCheckItemFound = false;
            // The saved output compression is turned into the UI name of its menu item, then
            // matched against each item's Name.
            String checkItemName = GaltarixVRS.Common.UtilityHelper.GetCompressionFormatItemUIName(this._applicationSettings.OutputFileCompression);
            foreach(BarItemLink link in popupMenu_Home_File_Compression.ItemLinks)
            {
                BarButtonItem barItem = (BarButtonItem)link.Item;

                // The saved choice is honoured only if it is still allowed for the new file type;
                // a disabled match is passed over.
                if(checkItemName.Equals(barItem.Name) && barItem.Enabled)
                {
                    barItem.Down = true;
                    isCheckItemFound = true;
                    break;
                }
            }

            // Fallback: when the saved compression is not available for this type, the first
            // enabled item in menu order is pressed instead.
            if(!isCheckItemFound)
            {
                foreach(BarItemLink link in popupMenu_Home_File_Compression.ItemLinks)
                {
                    BarButtonItem barItem = (BarButtonItem)link.Item;
                    if(barItem.Enabled)
                    {
                        barItem.Down = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first compression item that is both pressed and enabled, or null when there
        /// is none. After UpdateCompressFormatGroupItemsState, that is the single pressed item.
        /// </summary>
        private BarItem GetCheckedCompressionFormat()
        {
            BarItem checkedItem = null;
            foreach(BarItemLink link in popupMenu_Home_File_Compression.ItemLinks)
            {
                BarButtonItem barItem = (BarButtonItem)link.Item;
                if(barItem.Down && barItem.Enabled)
                {
                    checkedItem = barItem;
                    break;
                }
            }
            return checkedItem;
        }

        /// <summary>
        /// Returns the first checked file type, or null when nothing is checked.
        /// </summary>
        private GalleryItem GetCheckedFileType()
        {
            GalleryItem checkedItem = null;
            // Only the first gallery group is searched, so file-type items placed in any other
            // group are never returned.
            foreach(GalleryItem item in galleryDropDown_Home_File_Type.Gallery.Groups[0].Items)
            {
                if(item.Checked)
                {
                    checkedItem = item;
                    break;
                }
            }
            return checkedItem;
        }
        #endregion Ribbon items update - FileType & CompressFormat

        #region Ribbon items update - File
        /// <summary>
        /// Import and Save All follow the command manager's CanOpen and CanSave checks.
        /// </summary>
        private void UpdateFileGroupItemsState()
        {
            this.barButtonItem_Home_File_Import.Enabled = this._commandsManager.CanOpen();
            this.barButtonItem_Home_File_SaveAll.Enabled = this._commandsManager.CanSave(); 
        }
        #endregion Ribbon items update - File

        #region Ribbon items update - ImageQuality
        /// <summary>
        /// The VRS Processing toggle shows the setting's value and availability. Its disabled
        /// supertip carries the setting's reason text, which explains why the toggle is greyed out.
        /// </summary>
        private void UpdateImageQualityGroupItemState(ToggleSetting setting)
        {
            this.barButtonItem_Home_ImageQuality_VRSProcessing.Down = setting.Value;
            this.barButtonItem_Home_ImageQuality_VRSProcessing.Enabled = setting.Enabled;

            GaltarixVRS.Common.TooltipHelper.SetSupertip(this.barButtonItem_Home_ImageQuality_VRSProcessing, SupertipType.Disabled, setting.DisabledMessage);
        }
        #endregion Ribbon items update - ImageQuality

        #region Ribbon items update - Color
        /// <summary>
        /// Each of the three color buttons is pressed when it matches the current mode, and is
        /// enabled or disabled on its own through ValueEnabled. So a scanner can, for example,
        /// offer grayscale while refusing color.
        /// </summary>
        private void UpdateColorGroupSettingsState(DiscreteSetting<Galtarix.Eclipse.Toolkit.ColorMode> setting)
        {
            Galtarix.Eclipse.Toolkit.ColorMode colorMode = setting.Value;

            this.barButtonItem_ScanSettings_OutputColor_BW.Down = (colorMode == ColorMode.Black);
            this.barButtonItem_ScanSettings_OutputColor_Grayscale.Down = (colorMode ==  ColorMode.Grayscale);
            this.barButtonItem_ScanSettings_OutputColor_Color.Down = (colorMode == ColorMode.Color);

            this.barButtonItem_ScanSettings_OutputColor_BW.Enabled = setting.ValueEnabled(ColorMode.Black);
            this.barButtonItem_ScanSettings_OutputColor_Grayscale.Enabled = setting.ValueEnabled(ColorMode.Grayscale);
            this.barButtonItem_ScanSettings_OutputColor_Color.Enabled = setting.ValueEnabled(ColorMode.Color);

            // Each button gets the setting's own disabled message for its value, shown when that
            // value is unavailable.
            GaltarixVRS.Common.TooltipHelper.SetSupertip(this.barButtonItem_ScanSettings_OutputColor_BW, SupertipType.Disabled, setting.ValueDisabledMessage(ColorMode.Black));
            GaltarixVRS.Common.TooltipHelper.SetSupertip(this.barButtonItem_ScanSettings_OutputColor_Grayscale, SupertipType.Disabled, setting.ValueDisabledMessage(ColorMode.Grayscale));
            GaltarixVRS.Common.TooltipHelper.SetSupertip(this.barButtonItem_ScanSettings_OutputColor_Color, SupertipType.Disabled, setting.ValueDisabledMessage(ColorMode.Color));
        }
        #endregion Ribbon items update - Color

        #region Ribbon items update - Feeder
        /// <summary>
        /// Same pattern as the color group, for the Flatbed and ADF buttons: pressed from the
        /// current value, enabled and given a disabled supertip per value.
        /// </summary>
        private void UpdateFeederGroupSettingsState(DiscreteSetting<Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder> setting)
        {
            Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder feeder = setting.Value;

            this.barButtonItem_ScanSettings_Feeder_Flatbed.Down =
                (feeder == Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.Flatbed);

            this.barButtonItem_ScanSettings_Feeder_ADF.Down =
                (feeder == Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.Autofeed);

            this.barButtonItem_ScanSettings_Feeder_Flatbed.Enabled =
                setting.ValueEnabled(Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.Flatbed);

            this.barButtonItem_ScanSettings_Feeder_ADF.Enabled =
                setting.ValueEnabled(Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.Autofeed);

            GaltarixVRS.Common.TooltipHelper.SetSupertip(this.barButtonItem_ScanSettings_Feeder_Flatbed, SupertipType.Disabled, 
                setting.ValueDisabledMessage(Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.Flatbed));

            GaltarixVRS.Common.TooltipHelper.SetSupertip(this.barButtonItem_ScanSettings_Feeder_ADF, SupertipType.Disabled, 
                setting.ValueDisabledMessage(Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.Autofeed));
        }
        #endregion Ribbon items update - Feeder

        #region Ribbon items update - Sides
        /// <summary>
        /// Same pattern as the color group, for the One Side and Both Sides buttons, mapped to
        /// Single and Duplex.
        /// </summary>
        private void UpdateSidesGroupSettingsState(DiscreteSetting<Galtarix.Eclipse.Toolkit.ScannerSetting.Sides> setting)
        {
            Galtarix.Eclipse.Toolkit.ScannerSetting.Sides sides = setting.Value;

            this.barButtonItem_ScanSettings_Sides_OneSide.Down =
                (sides == Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Single);

            this.barButtonItem_ScanSettings_Sides_BothSides.Down =
                (sides == Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Duplex);

            this.barButtonItem_ScanSettings_Sides_OneSide.Enabled =
                setting.ValueEnabled(Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Single);

            this.barButtonItem_ScanSettings_Sides_BothSides.Enabled =
                setting.ValueEnabled(Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Duplex);

            GaltarixVRS.Common.TooltipHelper.SetSupertip(this.barButtonItem_ScanSettings_Sides_OneSide, SupertipType.Disabled, 
                setting.ValueDisabledMessage(Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Single));

            GaltarixVRS.Common.TooltipHelper.SetSupertip(this.barButtonItem_ScanSettings_Sides_BothSides, SupertipType.Disabled, 
                setting.ValueDisabledMessage(Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Duplex));
        }
        #endregion Ribbon items update - Sides
        
        #region Ribbon items update - Paper
        /// <summary>
        /// Rebuilds the paper gallery from the setting's enabled values. Portrait papers go into
        /// group 0 and all other orientations into group 1. The current value is checked, and the
        /// gallery is sized so that small lists show without a scroll bar.
        /// </summary>
        private void UpdatePaperListSettingState(DiscreteSetting<Paper> setting)
        {
            GalleryItemGroup portraitGroup = galleryDropDown_ScanSettings_Paper_PaperSetup.Gallery.Groups[0];
            GalleryItemGroup landscapeGroup = galleryDropDown_ScanSettings_Paper_PaperSetup.Gallery.Groups[1];

            // Both groups are emptied first so papers that are no longer enabled disappear from
            // the gallery.
            portraitGroup.Items.Clear();
            landscapeGroup.Items.Clear();

            int nGalleryPortraitItemCount = 0, nGalleryLandscapeItemCount = 0;
            foreach(Paper paper in setting.EnabledValues)
            {
                GalleryItem item = new GalleryItem()
                {
                    Caption = paper.GetName(),
                    Description = paper.GetDescription(),
                    Checked = false,
                    Image = this.GetPaperImage(paper, true),
                    HoverImage = this.GetPaperImage(paper, false),
                };

                // The paper equal to the current value is checked. Its images become the Page
                // Setup button's large and small glyphs, so the button shows the selected paper.
                if(paper == setting.Value)
                {
                    item.Checked = true;
                    this.barButtonItem_ScanSettings_Paper_PageSetup.LargeGlyph = item.Image;
                    this.barButtonItem_ScanSettings_Paper_PageSetup.Glyph = item.HoverImage;
                }

                item.Tag = paper;
                if(paper.Orientation == Galtarix.Eclipse.Toolkit.ScannerSetting.PaperOrientation.Portrait)
                {
                    portraitGroup.Items.Add(item);
                    nGalleryPortraitItemCount++;
                }
                else
                {
                    landscapeGroup.Items.Add(item);
                    nGalleryLandscapeItemCount++;
                }
            }

            // Page Setup follows the setting's overall Enabled flag, whatever the list holds; an
            // empty enabled list still leaves the button as the setting says.
            this.barButtonItem_ScanSettings_Paper_PageSetup.Enabled = setting.Enabled;

            // Odd counts are rounded up to even so each group fills whole rows of two items.
            if (nGalleryPortraitItemCount % 2 == 1)
                nGalleryPortraitItemCount++;
            if (nGalleryLandscapeItemCount % 2 == 1)
                nGalleryLandscapeItemCount++;

            // Example: 5 portrait and 3 landscape become 6 and 4, totalling 10. Ten is under 24,
            // so the scroll bar is hidden and RowCount is 10 / 2 + 1 = 6.
            int nGalleryItemTotalCount = nGalleryPortraitItemCount + nGalleryLandscapeItemCount;
            if (nGalleryItemTotalCount < 24)
            {
                galleryDropDown_ScanSettings_Paper_PaperSetup.Gallery.ShowScrollBar = ShowScrollBar.Hide;
                galleryDropDown_ScanSettings_Paper_PaperSetup.Gallery.SizeMode = GallerySizeMode.Vertical;
                galleryDropDown_ScanSettings_Paper_PaperSetup.Gallery.RowCount = nGalleryItemTotalCount / 2 + 1;
            }
            else
            {
                // At 24 or more padded items, the gallery shows 13 rows with an automatic scroll
                // bar and can be resized both ways.
                galleryDropDown_ScanSettings_Paper_PaperSetup.Gallery.ShowScrollBar = ShowScrollBar.Auto;
                galleryDropDown_ScanSettings_Paper_PaperSetup.Gallery.SizeMode = GallerySizeMode.Both;
                galleryDropDown_ScanSettings_Paper_PaperSetup.Gallery.RowCount = 13;
            }          
        }

        /// <summary>
        /// Long Paper is a plain on/off setting, passed to the shared toggle updater with its
        /// change flags.
        /// </summary>
        private void UpdateLongPaperSettingState(ToggleSetting setting, Changes changes)
        {
            this.UpdateToggleSetting(setting, this.barButtonItem_ScanSettings_Paper_LongPaper, changes);
        }
        #endregion Ribbon items update - Paper

        #region Ribbon items update - DPI
        /// <summary>
        /// The DPI choices are rebuilt only when the setting's capabilities changed. After that,
        /// the shared updater syncs the edit item's value and state.
        /// </summary>
        private void UpdateDPIGroupSettingsState(DiscreteSetting<int> setting, Changes changes)
        {
            if(changes.CapableChanged)
            {
                this.repoItem_ScanSettings_Resolution_DPI.Items.Clear();
                // A null or empty list of enabled values leaves the choice list empty after the
                // Clear.
                if(setting.EnabledValues != null && setting.EnabledValues.Count > 0)
                {
                    List<int> values = setting.EnabledValues;
                    // The values are sorted in ascending order so the dropdown lists resolutions
                    // from lowest to highest, e.g. 600, 150, 300 become 150, 300, 600.
                    values.Sort();

                    this.repoItem_ScanSettings_Resolution_DPI.Items.AddRange(values);
                }
            }

            this.UpdateCommonSetting(setting, this.barEditItem_ScanSettings_Resolution_DPI, changes);
        }
        #endregion Ribbon items update - DPI
        #endregion Private Methods

        #region Ribbon Event Methods
        #region Ribbon event methods - ImageQuality
        /// <summary>
        /// Sends the button's pressed state after the click, so both switching on and switching off
        /// reach the scan settings.
        /// </summary>
        private void barButtonItem_Home_ImageQuality_VRSProcessing_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._scanSettings.SetSetting(ScanSettingsId.VRSProcessing, (e.Item as DevExpress.XtraBars.BarButtonItem).Down);
        }
        #endregion Ribbon event methods - ImageQuality

        #region Ribbon event methods - Color
        /// <summary>
        /// Color buttons behave like radio buttons. A value is sent only when the clicked button is
        /// pressed; a click that releases it sends nothing, so the current mode stays as it was.
        /// </summary>
        private void barButtonItem_ScanSettings_OutputColor_BW_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarButtonItem item = (e.Item as BarButtonItem);
            if(item.Down)
                this._scanSettings.SetSetting(ScanSettingsId.Color,Galtarix.Eclipse.Toolkit.ColorMode.Black);
        }

        private void barButtonItem_ScanSettings_OutputColor_Grayscale_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarButtonItem item = (e.Item as BarButtonItem);
            if(item.Down)
                this._scanSettings.SetSetting(ScanSettingsId.Color, Galtarix.Eclipse.Toolkit.ColorMode.Grayscale);
        }

        private void barButtonItem_ScanSettings_OutputColor_Color_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarButtonItem item = (e.Item as BarButtonItem);
            if(item.Down)
                this._scanSettings.SetSetting(ScanSettingsId.Color, Galtarix.Eclipse.Toolkit.ColorMode.Color);
        }
        #endregion Ribbon event methods - Color

        #region Ribbon event methods - Feeder
        /// <summary>
        /// As with color, only a pressed ADF button selects Autofeed; releasing it does not change
        /// the feeder setting.
        /// </summary>
        private void barButtonItem_ScanSettings_Feeder_ADF_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarButtonItem item = (e.Item as BarButtonItem);
            if(item.Down)
                this._scanSettings.SetSetting(ScanSettingsId.Feeder,
                    Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.Autofeed);
        }

        /// <summary>
        /// A pressed Flatbed button selects the Flatbed feeder; releasing it leaves the feeder
        /// setting unchanged.
        /// </summary>
        private void barButtonItem_ScanSettings_Feeder_Flatbed_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarButtonItem item = (e.Item as BarButtonItem);
            if(item.Down)
                this._scanSettings.SetSetting(ScanSettingsId.Feeder,
                    Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.Flatbed);
        }
        #endregion Ribbon event methods - Feeder

        #region Ribbon event methods - Sides
        /// <summary>
        /// A pressed One Side button selects Single; releasing it sends nothing.
        /// </summary>
        private void barButtonItem_ScanSettings_Sides_OneSide_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarButtonItem item = (e.Item as BarButtonItem);
            if(item.Down)
                this._scanSettings.SetSetting(ScanSettingsId.Sides,
                    Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Single);
        }

        /// <summary>
        /// A pressed Both Sides button selects Duplex; releasing it sends nothing.
        /// </summary>
        private void barButtonItem_ScanSettings_Sides_BothSides_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarButtonItem item = (e.Item as BarButtonItem);
            if(item.Down)
                this._scanSettings.SetSetting(ScanSettingsId.Sides,
                    Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Duplex);
        }
        #endregion Ribbon event methods - Sides

        #region Ribbon event methods - Paper
        /// <summary>
        /// Long Paper is a free toggle, so its pressed state is sent after every click, on or off.
        /// </summary>
        private void barButtonItem_ScanSettings_Paper_LongPaper_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._scanSettings.SetSetting(ScanSettingsId.LongPaper, (e.Item as DevExpress.XtraBars.BarButtonItem).Down);
        }
        #endregion Ribbon event methods - Paper
        #endregion Ribbon Event Methods
    }
}
