/*
 * Builds the main window's keyboard shortcuts, tooltips and balloon messages.
 * InitializeShortcutKeys loads the key map from an embedded resource into the shared
 * ShortcutKeysManager, then copies the mapped keys onto ribbon and status bar items. ProcessCmdKey
 * sends each key press to that manager first, which can call back into HandleKeyboardAction to
 * zoom the active view. InitializeTooltips reads tooltip text from TooltipResources and scan
 * setting controllers, and adds shortcut text to it, so it needs the shortcuts assigned first. The
 * balloon methods show and hide a status message above the status bar from any thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Galtarix.VRS.UI.CommandsManagerFS;
using Galtarix.VRS.UI.DocumentManagerFS;
using Galtarix.VRS.UI.MainFormFS.Properties;
using Galtarix.VRS.UI.ScanManagerFS;
using Galtarix.VRS.UI.ScanManagerFS.Enumeration;
using Galtarix.VRS.UI.ThumbnailManagerFS;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.Utils;
using GaltarixVRS.Common.UI;
using GaltarixVRS.Common;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Galtarix.VRS.UI.SingleImageManagerFS;
using DevExpress.LookAndFeel;

namespace Galtarix.VRS.UI.MainFormFS.Forms
{
    public partial class MainForm : RibbonForm, IKeyboardActor
    {
        #region Shortcut keys

        /// <summary>
        /// Every read goes through ShortcutKeysManager.GetInstance(), so this form, the ribbon and
        /// the status bar all use the same manager and the same loaded key map.
        /// </summary>
        public ShortcutKeysManager SKManager
        {
            get
            {
                return ShortcutKeysManager.GetInstance();
            }
        }

        /// <summary>
        /// Initialize shortcut keys
        /// </summary>
        private void InitializeShortcutKeys()
        {
            //1. Load the list of shortcut keys from the internal resource
            using (TextReader reader = new System.IO.StringReader(Resources.DefaultKeysMapping))
            {
                // The map must be loaded before the two Assign calls below, because each one asks
                // the manager for keys from this map. The using block disposes the reader once
                // loading is done.
                SKManager.Load(reader);
            }

            //Assign the shortcut keys for each control on Ribbon
            AssignRibbonShortcutKeys();
            //Assign the shortcut keys for each control on Statusbar
            AssignStatusBarItemShortcutKeys();
        }

        /// <summary>
        /// Assign the shortcut keys for each control on Ribbon
        /// </summary>
        private void AssignRibbonShortcutKeys()
        {
            // Each line pairs a ribbon item with the keyboard action whose mapped key should show
            // on it. An action with no key in the map leaves its item unchanged.
            AssignRibbonShortcutKey(barButtonItem_Home_Scan_ScanOne, KeyboardAction.ScanOne);
            AssignRibbonShortcutKey(barButtonItem_Home_Scan_ScanAll, KeyboardAction.ScanAll);
            // The Stop button takes the key of EscapeCommand, not a scan action of its own.
            AssignRibbonShortcutKey(barButtonItem_Home_Scan_Stop, KeyboardAction.EscapeCommand);

            AssignRibbonShortcutKey(barButtonItem_Home_File_SaveAll, KeyboardAction.Home_File_SaveAll);
            AssignRibbonShortcutKey(barButtonItem_Home_ImageQuality_VRSSettings, KeyboardAction.Home_ImageQuality_VRSSettings);

            AssignRibbonShortcutKey(barButtonItem_ScanSettings_OutputColor_BW, KeyboardAction.Settings_ColorMode_BW);
            AssignRibbonShortcutKey(barButtonItem_ScanSettings_OutputColor_Color, KeyboardAction.Settings_ColorMode_Color);
            AssignRibbonShortcutKey(barButtonItem_ScanSettings_OutputColor_Grayscale, KeyboardAction.Settings_ColorMode_GrayScale);

            AssignRibbonShortcutKey(barButtonItem_ScanSettings_Feeder_ADF, KeyboardAction.Settings_Feeder_ADF);
            AssignRibbonShortcutKey(barButtonItem_ScanSettings_Feeder_Flatbed, KeyboardAction.Settings_Feeder_Flatbed);

            AssignRibbonShortcutKey(barButtonItem_ScanSettings_Sides_BothSides, KeyboardAction.Settings_Sides_BothSides);
            AssignRibbonShortcutKey(barButtonItem_ScanSettings_Sides_OneSide, KeyboardAction.Settings_Sides_OneSide);

            AssignRibbonShortcutKey(barButtonItem_ApplicationMenu_Exit, KeyboardAction.Menu_Exit);

            AssignRibbonShortcutKey(barButtonItem_Home_File_Delete, KeyboardAction.Delete);
        }

        /// <summary>
        /// Assign a shortcut key for a control on Ribbon
        /// </summary>
        /// <param name="barItem">Control on Ribbon</param>
        /// <param name="action">Keyboard Action</param>
        private void AssignRibbonShortcutKey(BarItem barItem, KeyboardAction action)
        {
            // Keys.None means the map has no ribbon key for this action. In that case the item
            // keeps whatever shortcut it already had, and a later SetToolTip with appending on
            // shows no shortcut text for it.
            Keys key = SKManager.GetRibbonShortcutKey(action);
            if (key != Keys.None)
            {
                // Wrapping the key in BarShortcutEx lets the ribbon fire the item from that key,
                // and SetToolTip later reads it back from ItemShortcut.
                barItem.ItemShortcut = new BarShortcutEx(key);
            }
        }

        /// <summary>
        /// Assign the shortcut keys for each control on StatusBar
        /// </summary>
        private void AssignStatusBarItemShortcutKeys()
        {
            // These use the same ribbon key lookup as the ribbon buttons, but the key is handed to
            // the status bar control through its own enumeration, not set on a BarItem directly.
            AssignStatusBarItemShortcutKey(DorvolinRibbonStatusBarControlEnum.PageFit, KeyboardAction.PageFit);
            AssignStatusBarItemShortcutKey(DorvolinRibbonStatusBarControlEnum.VerticalFit, KeyboardAction.VerticalFit);
            AssignStatusBarItemShortcutKey(DorvolinRibbonStatusBarControlEnum.HorizontalFit, KeyboardAction.HorizontalFit);
            // The action really is named FulSize; it is used as it stands.
            AssignStatusBarItemShortcutKey(DorvolinRibbonStatusBarControlEnum.FullSize, KeyboardAction.FulSize);
            AssignStatusBarItemShortcutKey(DorvolinRibbonStatusBarControlEnum.Pan, KeyboardAction.Pan);
            AssignStatusBarItemShortcutKey(DorvolinRibbonStatusBarControlEnum.ZoomRect, KeyboardAction.ZoomOnRectangle);
            AssignStatusBarItemShortcutKey(DorvolinRibbonStatusBarControlEnum.SingleImageView, KeyboardAction.SingleImageView);
            AssignStatusBarItemShortcutKey(DorvolinRibbonStatusBarControlEnum.ThumbnailView, KeyboardAction.ThumbnailView);
        }

        /// <summary>
        /// Assign a shortcut key for a control on StatusBar.
        /// </summary>
        /// <param name="controlEnum">Enumeration of each control</param>
        /// <param name="action">Keyboard Action</param>
        private void AssignStatusBarItemShortcutKey(DorvolinRibbonStatusBarControlEnum controlEnum, KeyboardAction action)
        {
            // As for ribbon items, Keys.None leaves the status bar control with no shortcut.
            Keys key = SKManager.GetRibbonShortcutKey(action);
            if (key != Keys.None)
            {
                galtarixRibbonStatusBar1.SetBarItemShortcut(controlEnum, key);
            }
        }

        /// <summary>
        /// Gets actor name
        /// </summary>
        public string GetActorName()
        {
            // Returns the same fixed name for every instance. It is this form's name as an
            // IKeyboardActor, and the form passes itself as the actor to ProcessCmdKeys and
            // GetShortcutKeyOf.
            return "Global";
        }

        /// <summary>
        /// Handles keyboards keydown event
        /// </summary>
        /// <param name="action">KeyboardAction: Scan One/Scan All...</param>
        public bool HandleKeyboardAction(KeyboardAction action)
        {
            // Only ZoomIn and ZoomOut do anything here. Every other action also returns true,
            // unless an exception is thrown.
            try
            {
                if (action == KeyboardAction.ZoomIn)
                {
                    // The status bar's view mode picks the target. In single image view the image
                    // viewer zooms, and in any other mode the thumbnail manager does.
                    if (galtarixRibbonStatusBar1.ViewMode == ViewModeEnum.SingleImageViewMode)
                    {
                        viewer_singleImageViewer.ImageViewer.Zoom(true);
                    }
                    else
                    {
                        _thumbnailManager.Zoom_ZoomIn(true);
                    }
                }
                // This is a separate if and not an else-if, but one action can't match both, so at
                // most one zoom runs for each call.
                if (action == KeyboardAction.ZoomOut)
                {
                    if (galtarixRibbonStatusBar1.ViewMode == ViewModeEnum.SingleImageViewMode)
                    {
                        viewer_singleImageViewer.ImageViewer.Zoom(false);
                    }
                    else
                    {
                        _thumbnailManager.Zoom_ZoomOut(true);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // A failed zoom is logged and shown to the user as an error, and false tells the
                // caller that the action was not handled.
                LogManager.GetInstance().Log(this, ex, LogLevel.Normal);
                MsgBox.ShowError(this, UtilityHelper.BuildMessageBasedOnRule(ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Process the WinForm key down event
        /// </summary>
        /// <param name="msg">Message</param>
        /// <param name="keyData">Keydata</param>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The shortcut manager gets the key before WinForms does. When it reports the key as
            // handled, returning true stops the base class from also using it, for example as a
            // menu or dialog key.
            if (SKManager.ProcessCmdKeys(this, keyData))
            {
                return true;
            }
            // Keys the manager does not take go through normal form processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion Shortcut keys

        #region Tooltips

        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // The ribbon is hit-tested at the mouse position to find out whether the pointer is
            // over the application menu button.
            RibbonHitInfo hitInfo = this.ribbon.CalcHitInfo(e.ControlMousePosition);
            // Both the hit test and the selected control must point at the ribbon. If not, e.Info
            // is left as it was and the controller acts as it normally would.
            if (hitInfo != null && hitInfo.HitTest == RibbonHitTest.ApplicationMenu && e.SelectedControl == this.ribbon)
            {
                // Builds a supertip with one item whose text comes from resources. Setting e.Info
                // is what makes the controller show it.
                ToolTipControlInfo info = new ToolTipControlInfo(this.ribbon, TooltipResources.ApplicationMenu);
                info.ToolTipType = ToolTipType.SuperTip;
                info.SuperTip = new SuperToolTip();
                ToolTipItem ttitem = new ToolTipItem();
                ttitem.Text = TooltipResources.ApplicationMenu;
                info.SuperTip.Items.Add(ttitem);
                info.Object = this.ribbon;
                e.Info = info;
            }
        }

        /// <summary>
        /// Initializes the text for tooltip.
        /// </summary>
        private void InitializeTooltips()
        {
            // First pass: gives every ribbon item its resource tooltip, with its shortcut added
            // where it has one. The specific calls further down run after this, so they are the
            // last to set the text on those items.
            foreach (BarItem item in Ribbon.Items)
            {
                InitTooltipForBarItem(item);
            }

            // Status bar items get the same resource lookup through their links.
            foreach (BarItemLink item in galtarixRibbonStatusBar1.ItemLinks)
            {
                InitTooltipForBarItem(item.Item);

                //Workaround: Added the shortcut key for StatusBarItem - PageIndicator
                BarItem pageIndicator = galtarixRibbonStatusBar1.GetBarItem(DorvolinRibbonStatusBarControlEnum.PageIndicator);
                // GetShortcutKeyOf is indexed at [0], so ZoomIn and ZoomOut must each have at
                // least one key mapped for this actor. The page indicator's text then ends with
                // both keys, as in "text (key1/key2)".
                SetToolTip(pageIndicator, GetTooltipFromTooltipResources(pageIndicator),
                        SKManager.GetShortcutKeyOf(this, KeyboardAction.ZoomIn)[0],
                        SKManager.GetShortcutKeyOf(this, KeyboardAction.ZoomOut)[0]);
            }

            // The cast assumes that the OutputColor controller is a DiscreteSetting of ColorMode.
            // An InvalidCastException is thrown if it is not.
            DiscreteSetting<ColorMode> colorModeSetting = (DiscreteSetting<ColorMode>)_scanSettings.GetController(ScanSettingsId.OutputColor);
            // The resource text for each color button is stored in the setting first, then read
            // back through ValueTooltip for the button. The setting and the ribbon then hold the
            // same wording for each color value.
            colorModeSetting.SetValueTooltip(ColorMode.COLORMODE_COLOR, GetTooltipFromTooltipResources(barButtonItem_ScanSettings_OutputColor_Color));
            colorModeSetting.SetValueTooltip(ColorMode.COLORMODE_GRAY, GetTooltipFromTooltipResources(barButtonItem_ScanSettings_OutputColor_Grayscale));
            colorModeSetting.SetValueTooltip(ColorMode.COLORMODE_BW, GetTooltipFromTooltipResources(barButtonItem_ScanSettings_OutputColor_BW));
            SetToolTip(barButtonItem_ScanSettings_OutputColor_Color, colorModeSetting.ValueTooltip(ColorMode.COLORMODE_COLOR), true);
            SetToolTip(barButtonItem_ScanSettings_OutputColor_Grayscale, colorModeSetting.ValueTooltip(ColorMode.COLORMODE_GRAY), true);
            SetToolTip(barButtonItem_ScanSettings_OutputColor_BW, colorModeSetting.ValueTooltip(ColorMode.COLORMODE_BW), true);

            // Resolution is the one setting here that passes false, so its tooltip never gets a
            // shortcut added.
            SetToolTip(barEditItem_ScanSettings_Resolution_DPI, _scanSettings.GetController(ScanSettingsId.Resolution).Description, false);

            // The feeder and sides buttons take their text straight from the setting's own value
            // tooltips. No resource text is stored in them first, as was done for color.
            DiscreteSetting<Feeder> feederSetting = (DiscreteSetting<Feeder>)_scanSettings.GetController(ScanSettingsId.Feeder);
            SetToolTip(barButtonItem_ScanSettings_Feeder_ADF, feederSetting.ValueTooltip(Feeder.FEEDER_ADF), true);
            SetToolTip(barButtonItem_ScanSettings_Feeder_Flatbed, feederSetting.ValueTooltip(Feeder.FEEDER_FLATBED), true);

            DiscreteSetting<Sides> sidesSetting = (DiscreteSetting<Sides>)_scanSettings.GetController(ScanSettingsId.Sides);
            SetToolTip(barButtonItem_ScanSettings_Sides_BothSides, sidesSetting.ValueTooltip(Sides.SIDES_DUPLEX), true);
            SetToolTip(barButtonItem_ScanSettings_Sides_OneSide, sidesSetting.ValueTooltip(Sides.SIDES_SIMPLEX), true);

            // The remaining setting items show the Description of their controller, with the
            // item's shortcut added if one is assigned.
            SetToolTip(barButtonItem_ScanSettings_Paper_LongPaper, _scanSettings.GetController(ScanSettingsId.LongPaper).Description, true);

            SetToolTip(barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter, _scanSettings.GetController(ScanSettingsId.Imprinter).Description, true);
            SetToolTip(barButtonItem_ScanSettings_ImprintingAnnotation_Annotation, _scanSettings.GetController(ScanSettingsId.Annotation).Description, true);
            SetToolTip(barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start, _scanSettings.GetController(ScanSettingsId.ImprinterCounterStart).Description, true);
            SetToolTip(barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step, _scanSettings.GetController(ScanSettingsId.ImprinterCounterStep).Description, true);
            SetToolTip(barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits, _scanSettings.GetController(ScanSettingsId.ImprinterCounterNumberOfDigits).Description, true);
            SetToolTip(barEditItem_ScanSettings_ImprintingAnnotation_FontSize, _scanSettings.GetController(ScanSettingsId.FontSize).Description, true);
            SetToolTip(barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix, _scanSettings.GetController(ScanSettingsId.ImprinterPrefix).Description, true);
            SetToolTip(barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset, _scanSettings.GetController(ScanSettingsId.LeftOffset).Description, true);
            SetToolTip(barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation, _scanSettings.GetController(ScanSettingsId.AnnotationTextOrientation).Description, true);
            SetToolTip(barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset, _scanSettings.GetController(ScanSettingsId.VerticalOffset).Description, true);

            SetToolTip(barButtonItem_ScanSettings_BarCode_Types, _scanSettings.GetController(ScanSettingsId.BarcodeReading).Description, true);

            _scanSettings.BarcodeReading.Value = true;  //Otherwise, BarCode_SetBarcodeTypeFlagsToEditor cannot set a flag
            // Goes through every value of BarcodeTypeFlags. Values with no matching button come
            // back as null from GetBarcodeTypeItem and are skipped.
            foreach (BarcodeTypeFlags bcTypeFlag in Enum.GetValues(typeof(BarcodeTypeFlags)))
            {
                BarButtonItem bcButtonItem = GetBarcodeTypeItem(bcTypeFlag);
                if (bcButtonItem != null)
                {
                    // The localized barcode type name is placed into the shared format string from
                    // resources, so all type buttons use one wording.
                    string tooltipForBarcodeTypeItem = string.Format(TooltipResources.BarcodeType_Tooltip, GetLocalizedBarCodeType(bcTypeFlag));
                    SetToolTip(bcButtonItem, tooltipForBarcodeTypeItem, true);
                }
            }
            // This sets BarcodeReading to false no matter what its value was before the loop.
            _scanSettings.BarcodeReading.Value = false;  //Restore the barcode reading state

            Controller patchTypesController = _scanSettings.GetController(ScanSettingsId.PatchTypes);
            SetToolTip(barButtonItem_ScanSettings_PatchCode_Types, patchTypesController.Description, true);
            // The controller's Name is set to the ribbon button's caption, so the controller and
            // the button show the same label.
            patchTypesController.Name = barButtonItem_ScanSettings_PatchCode_Types.Caption;

            // Help shows one shortcut, so the result is "text (key)". As above, [0] needs at least
            // one key mapped for this action.
            SetToolTip(barButtonItem_Resources_Support_Help, GetTooltipFromTooltipResources(barButtonItem_Resources_Support_Help), SKManager.GetShortcutKeyOf(this, KeyboardAction.Resources_Support_Help)[0]);
        }

        /// <summary>
        /// Passing true means the item's ribbon shortcut is added when it has one.
        /// </summary>
        private static void InitTooltipForBarItem(BarItem barItem)
        {
            //Not append the keyboard shortcut to the end (true)
            SetToolTip(barItem, GetTooltipFromTooltipResources(barItem), true);
        }

        private static string GetTooltipFromTooltipResources(BarItem item)
        {
            // The key is the item's Name, looked up in the culture set on TooltipResources. Each
            // resource entry must therefore match the designer name of its item exactly.
            string tooltip = TooltipResources.ResourceManager.GetString(item.Name, TooltipResources.Culture);
            // A missing entry or an empty string gives an empty string, so callers never receive
            // null. An item with a shortcut but no entry ends up with just " (shortcut)".
            if (string.IsNullOrEmpty(tooltip))
            {
                return string.Empty;
            }
            else
            {
                return tooltip;
            }
        }

        /// <summary>
        /// Set the tooltip text to the specific BarItem
        /// </summary>
        /// <param name="barItem">BarItem which the tooltip is assigned</param>
        /// <param name="toolTip">Tooltip text for the BarItem</param>
        private static void SetToolTip(BarItem barItem, string toolTip, bool appendKeyboardShortcut)
        {
            // The shortcut is added only when the caller asks for it and the item really has one.
            // For example, the text "Scan" with an assigned key becomes "Scan (key)".
            string shortcutKey = string.Empty;
            if (appendKeyboardShortcut && barItem.ItemShortcut != BarShortcut.Empty)
            {
                // append shortcut key to the end of tool tip text
                shortcutKey = barItem.ItemShortcut.ToString();
            }

            // With no shortcut text, the tooltip passes through unchanged. Only the Main part of
            // the supertip is set, and the Tail is left for ClearSuperTipTailForExceptionBarItems.
            string sToolTip = string.IsNullOrEmpty(shortcutKey)
                                  ? toolTip
                                  : string.Format("{0} ({1})", toolTip, shortcutKey);
            TooltipHelper.SetSupertip(barItem, SupertipType.Main, sToolTip);
        }

        /// <summary>
        /// Gives every item in the sequence the same text for the chosen supertip part. An empty
        /// sequence changes nothing.
        /// </summary>
        private static void SetSuperTip(IEnumerable<BarItem> barItems, SupertipType eSupertipType, string tooltip)
        {
            foreach (var barItem in barItems)
            {
                TooltipHelper.SetSupertip(barItem, eSupertipType, tooltip);
            }
        }

        /// <summary>
        /// Set the tooltip text to the specific BarItem
        /// </summary>
        /// <param name="barItem">BarItem which the tooltip is assigned</param>
        /// <param name="toolTip">Tooltip text for the BarItem</param>
        private static void SetToolTip(BarItem barItem, string toolTip, params Keys[] shortcuts)
        {
            //Process the keys shortcut
            string[] shortcutsAsString = new string[shortcuts.Length];
            // This builds a composite format with one numbered slot for each key, joined by "/".
            // Two keys give "({0}/{1})". The key strings are passed as format arguments, so any
            // braces in them are not read as format items.
            StringBuilder sFormat = new StringBuilder();
            string shortcutKeysString = string.Empty;
            // With no keys, shortcutKeysString stays empty and the tooltip is set unchanged.
            if (shortcuts.Length > 0)
            {
                sFormat.Append("(");
                for (int k = 0; k < shortcuts.Length; k++)
                {
                    sFormat.Append("{" + k.ToString() + "}");
                    if (k < shortcuts.Length - 1)
                    {
                        sFormat.Append("/");
                    }
                    shortcutsAsString[k] = GetDisplayShortcutKey(shortcuts[k]);
                }
                sFormat.Append(")");
                // Fills each slot with the display form of its key. For example, keys shown as "A"
                // and "B" give "(A/B)".
                shortcutKeysString = string.Format(sFormat.ToString(), shortcutsAsString);
            }

            // One space goes between the text and the key group, so "Zoom" with the keys above
            // becomes "Zoom (A/B)".
            string finalTooltip = string.IsNullOrEmpty(shortcutKeysString)
                                      ? toolTip
                                      : string.Format("{0} {1}", toolTip, shortcutKeysString);
            TooltipHelper.SetSupertip(barItem, SupertipType.Main, finalTooltip);

        }

        /// <summary>
        /// Convert Keys to String
        /// </summary>
        /// <param name="key">Keys to be converted</param>
        /// <returns>String after converted</returns>
        private static string GetDisplayShortcutKey(Keys key)
        {
            // KeysConverter produces the standard names, such as "Ctrl+Add" for Control plus the
            // keypad plus key.
            KeysConverter converter = new KeysConverter();
            string converted = converter.ConvertToString(key);

            // The mask test lets some other keys through as well, but Replace only changes the
            // text where that key's name actually appears. For example, "Ctrl+Add" becomes
            // "Ctrl++".
            if ((key & Keys.Add) != 0)
                converted = converted.Replace(Keys.Add.ToString(), "+");

            // The main keyboard plus key is shown as "+", the same as the keypad one.
            if ((key & Keys.Oemplus) != 0)
                converted = converted.Replace(Keys.Oemplus.ToString(), "+");

            // The keypad and main keyboard minus keys are both shown as "-" through the two
            // replacements that follow.
            if ((key & Keys.Subtract) != 0)
                converted = converted.Replace(Keys.Subtract.ToString(), "-");

            if ((key & Keys.OemMinus) != 0)
                converted = converted.Replace(Keys.OemMinus.ToString(), "-");

            // Keys with none of these names come back as KeysConverter gave them.
            return converted;
        }

        /// <summary>
        /// Clears the Tail supertip text for every enabled ribbon item. Disabled items are cleared
        /// only in the BeforeScan or AfterScan state, and only if they appear in the list below.
        /// Other disabled items keep whatever tail text they already had.
        /// </summary>
        private void ClearSuperTipTailForExceptionBarItems()
        {
            foreach (BarItem item in Ribbon.Items)
            {
                // Enabled items always have their tail cleared, whatever the application state is.
                if (item.Enabled)
                {
                    TooltipHelper.SetSupertip(item, SupertipType.Tail, string.Empty);
                }
                else if (_commandsManager.GetCurrentApplicationState() == ApplicationState.AfterScan ||
                    _commandsManager.GetCurrentApplicationState() == ApplicationState.BeforeScan)
                {
                    // These are the disabled items whose tail is still cleared in the two states
                    // above. A new item added here gets the same treatment.
                    if (item == barButtonItem_Home_File_Delete ||
                        item == barButtonItem_Home_File_SaveAll ||
                        item == barButtonItem_Home_File_Compression ||
                        item == barButtonItem_Home_File_Multipage ||
                        item == barButtonItem_Home_File_Type ||
                        item == barButtonItem_Home_File_Type_CCITTGroup3 ||
                        item == barButtonItem_Home_File_Type_CCITTGroup3_2D ||
                        item == barButtonItem_Home_File_Type_CCITTGroup4 ||
                        item == barButtonItem_Home_File_Type_DeflateInflate ||
                        item == barButtonItem_Home_File_Type_JPEG ||
                        item == barButtonItem_Home_File_Type_LZW ||
                        item == barButtonItem_Home_File_Type_PackBytes ||
                        item == barButtonItem_Home_File_Type_TIFF2 ||
                        item == barButtonItem_Home_File_Type_Uncompressed ||
                        item == barButtonItem_Home_Scan_Stop ||
                        item == barButtonItem_Home_File_Import ||
                        item == barButtonItem_Home_Scanner_Select ||
                        item == barButtonItem_ApplicationMenu_Exit ||
                        item == barButtonItem_Statusbar_FirstPage ||
                        item == barButtonItem_Statusbar_LastPage ||
                        item == barButtonItem_Statusbar_NextPage ||
                        item == barButtonItem_Statusbar_PreviousPage ||
                        item == barEditItem_Statusbar_PageWindow ||
                        item == barSkinGallery_Resources_Theme
                        )
                    {
                        TooltipHelper.SetSupertip(item, SupertipType.Tail, string.Empty);
                    }
                }
            }
        }

        #endregion TooltipControllers

        #region Balloon TooltipControllers

        /// <summary>
        /// The controller is added to the form's components container, so it is disposed together
        /// with the form. AutoPopDelay is 10000 ms, which hides the balloon after 10 seconds.
        /// </summary>
        private ToolTipController CreateBalloonToolTipController()
        {
            ToolTipController balloonToolTipController = new ToolTipController(components);
            balloonToolTipController.AutoPopDelay = 10000;
            balloonToolTipController.Rounded = true;
            balloonToolTipController.ShowBeak = true;

            return balloonToolTipController;
        }

        /// <summary>
        /// Show the balloon on top of MainWindow to show the specific message
        /// </summary>
        /// <param name="message">Message string to be shown in BalloonToolTip.</param>
        private void ShowBalloon(string message)
        {
            // Thread safe access to main windows

            if (InvokeRequired)
            {
                // On a worker thread, the call is passed to the UI thread through Invoke and this
                // invocation returns. Invoke blocks until the UI thread has shown the balloon.
                ShowBalloonCallBack callback = new ShowBalloonCallBack(ShowBalloon);
                Invoke(callback, new object[] { message });
                return;
            }

            // If the balloon controller has not been created, nothing is shown and focus is not
            // moved.
            if (m_balloonToolTipController != null)
            {
                // The anchor is 200 pixels to the right of the status bar's top-left corner in
                // client coordinates. PointToScreen then converts it to screen coordinates for
                // ShowHint.
                Point point = new Point(StatusBar.Location.X + 200, StatusBar.Location.Y);
                Point controlPoint = PointToScreen(point);

                ToolTipControllerShowEventArgs args = m_balloonToolTipController.CreateShowArgs();
                // Tying the hint to the status bar control and placing it at BottomRight of the
                // anchor puts the balloon just above the bar, to its right. The title is left
                // empty, so only the message is shown.
                args.SelectedObject = galtarixRibbonStatusBar1;
                args.Title = "";
                args.ToolTip = message;
                args.ToolTipLocation = ToolTipLocation.BottomRight;

                m_balloonToolTipController.ShowHint(args, controlPoint);
                // Focus goes back to the form after the balloon appears, so the keyboard shortcuts
                // keep reaching ProcessCmdKey.
                Focus();
            }
        }

        /// <summary>
        /// Hide the balloon shown on top of MainWindow
        /// </summary>
        private void HideBalloon()
        {
            // Thread safe access to main windows
            if (InvokeRequired)
            {
                // The UI thread check works as in ShowBalloon, with MethodInvoker in place of a
                // custom delegate because there is no parameter.
                this.Invoke(new MethodInvoker(this.HideBalloon));
                return;
            }
            if (m_balloonToolTipController != null)
            {
                m_balloonToolTipController.HideHint();
            }
            // Focus is given back to the form even when no balloon controller exists.
            Focus();
        }

        /// <summary>
        /// Show the balloon on top of MainWindow to show the specific message
        /// </summary>
        /// <param name="message">Message string to be shown in BalloonToolTip.</param>
        private void ShowBalloonEx(string message)
        {
            // The error number is removed first, so the balloon and the status bar caption show
            // the same shorter text.
            string newMessage = UtilityHelper.BuildMessageWithoutErrorNumber(message);
            this.ShowBalloon(newMessage);
            // The message also stays in the status bar caption after the balloon has timed out.
            barStaticItem_Statusbar_StatusMessage.Caption = newMessage;
        }

        /// <summary>
        /// Hide the balloon shown on top of MainWindow
        /// </summary>
        private void HideBalloonEx()
        {
            // Hides the balloon and clears the caption that ShowBalloonEx set, so both return to
            // an empty state together.
            this.HideBalloon();
            barStaticItem_Statusbar_StatusMessage.Caption = string.Empty;
        }

        /// <summary>
        /// Has the same signature as ShowBalloon, so a worker thread can send the message to the UI
        /// thread through Invoke.
        /// </summary>
        private delegate void ShowBalloonCallBack(string message);

        #endregion Balloon TooltipControllers
    }
}
