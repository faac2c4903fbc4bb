/*
 * Connects the ribbon's scan-settings controls (resolution, paper, barcode and patch-code reading,
 * imprinter and annotation) to the shared _scanSettings object in both directions. Event handlers
 * push each user edit into _scanSettings through SetSetting. The Update* methods take a setting
 * plus its Changes and refresh the matching control, rebuilding ranges or item lists only when
 * Changes.CapableChanged is set. Counter start and counter digits are checked against each other:
 * the EditValueChanging handlers only show or hide a hint, while the EditValueChanged handlers
 * revert an edit that breaks the rule. The prefix length limit is derived from the Imprinter_Parts
 * value minus the counter digits.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using GaltarixVRS.Common;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.VRS.FSC.Shared;
using Galtarix.VRS.UI.Common;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.MainFormFS.Properties;
using Galtarix.VRS.UI.ScanManagerFS.Enumeration;
using Galtarix.VRS.UI.SingleImageManagerFS;
using Galtarix.VRS.UI.ThumbnailManagerFS;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Galtarix.VRS.UI.ScanManagerFS;
using Galtarix.Vrs.Ocr;
using IA = Galtarix.Eclipse.Toolkit.ScannerSetting;

namespace Galtarix.VRS.UI.MainFormFS.Forms
{
    public partial class MainForm : RibbonForm, IKeyboardActor
    {
        #region ScanSettings

        private void barEditItem_ScanSettings_Resolution_DPI_EditValueChanged(object sender, EventArgs e)
        {
            // The (int) cast unboxes EditValue, so the editor must hold a boxed int; a null or a
            // differently typed value throws instead of reaching SetSetting.
            _scanSettings.SetSetting(ScanSettingsId.Resolution_DPI, (int)barEditItem_ScanSettings_Resolution_DPI.EditValue);
        }

        private void galleryDropDown_ScanSettings_Paper_PaperSetup_GalleryItemClick(object sender, GalleryItemClickEventArgs e)
        {
            // The as cast yields null when the clicked item's Tag is not a Paper, and that null is
            // passed on to SetSetting as it is.
            _scanSettings.SetSetting(ScanSettingsId.Paper_PaperSetup, e.Item.Tag as Paper);
        }

        private void barButtonItem_ScanSettings_BarCode_Types_DownChanged(object sender, ItemClickEventArgs e)
        {
            // By the time DownChanged fires, Down already holds the new pressed state, so it is
            // forwarded directly as the toggle value.
            _scanSettings.SetSetting(ScanSettingsId.BarcodeReading, ((BarButtonItem)e.Item).Down);
        }

        private void barButtonItem_ScanSettings_PatchCode_Types_DownChanged(object sender, ItemClickEventArgs e)
        {
            _scanSettings.SetSetting(ScanSettingsId.PatchcodeReading, ((BarButtonItem)e.Item).Down);
        }

        private void UpdateBarcodeReading(ToggleSetting setting, Changes changes)
        {
            // The shared UpdateToggleSetting helper applies the setting and its changes to the
            // barcode menu button, just as it does for the patch-code, annotation and imprinter
            // toggles below.
            UpdateToggleSetting(setting, barButtonItem_ScanSettings_BarCode_Types, changes);
        }

        private void UpdateBarcodeTypes(FlagsSetting<BarcodeTypeFlags> setting)
        {
            // Enum.GetValues yields every named flag, including None and types that have no
            // button; GetBarcodeTypeItem returns null for those, so they are skipped.
            foreach (BarcodeTypeFlags type in Enum.GetValues(typeof(BarcodeTypeFlags)))
            {
                BarButtonItem item = GetBarcodeTypeItem(type);

                if (item != null)
                {
                    // A button is pressed when all bits of its flag are present in the setting;
                    // for example, Value = Code39 | Code128 presses the Code39 and Code128 buttons
                    // and releases the rest.
                    item.Down = (setting.Value & type) == type;
                    // While barcode reading is switched off, every type button stays enabled; only
                    // when reading is on does the setting's per-type ValueEnabled decide.
                    item.Enabled = (_scanSettings.BarcodeReading.Value) ? setting.ValueEnabled(type) : true;

                    // An enabled button gets an empty message, which clears any disabled-reason
                    // tooltip left over from an earlier refresh.
                    TooltipHelper.SetSupertip(item, SupertipType.DisabledMessage, (item.Enabled) ? string.Empty : setting.ValueDisabledMessage(type));
                }
            }
        }

        private BarButtonItem GetBarcodeTypeItem(BarcodeTypeFlags type)
        {
            // Maps exactly one flag to its ribbon button. None, Ean128, MaxiCode and any value not
            // listed, including a combination of several flags, return null. SetBarcodeTypes
            // relies on that null for combinations to detect a multiple selection.
            switch (type)
            {
                case BarcodeTypeFlags.None: return null;
                case BarcodeTypeFlags.Code39: return barButtonItem_ScanSettings_BarCode_Types_Code39;
                case BarcodeTypeFlags.Interleaved2of5: return barButtonItem_ScanSettings_BarCode_Types_Interleaved2of5;
                case BarcodeTypeFlags.Code128: return barButtonItem_ScanSettings_BarCode_Types_Code128;
                case BarcodeTypeFlags.Ean: return barButtonItem_ScanSettings_BarCode_Types_EAN;
                case BarcodeTypeFlags.UpcA: return barButtonItem_ScanSettings_BarCode_Types_UPCA;
                case BarcodeTypeFlags.UpcE: return barButtonItem_ScanSettings_BarCode_Types_UPCE;
                case BarcodeTypeFlags.Codabar: return barButtonItem_ScanSettings_BarCode_Types_Codabar;
                case BarcodeTypeFlags.Code93: return barButtonItem_ScanSettings_BarCode_Types_Code93;
                case BarcodeTypeFlags.Postnet: return barButtonItem_ScanSettings_BarCode_Types_PostNet;
                case BarcodeTypeFlags.Ean128: return null;
                case BarcodeTypeFlags.Aztec: return barButtonItem_ScanSettings_BarCode_Types_Aztec;
                case BarcodeTypeFlags.Pdf417: return barButtonItem_ScanSettings_BarCode_Types_PDF417;
                case BarcodeTypeFlags.DataMatrix: return barButtonItem_ScanSettings_BarCode_Types_DataMatrix;
                case BarcodeTypeFlags.MaxiCode: return null;
                case BarcodeTypeFlags.Qr: return barButtonItem_ScanSettings_BarCode_Types_QR;
                default: return null;
            }
        }

        /// <summary>
        /// Same toggle refresh as barcode reading, applied to the patch-code button.
        /// </summary>
        private void UpdatePatchcodeReading(ToggleSetting setting, Changes changes)
        {
            UpdateToggleSetting(setting, barButtonItem_ScanSettings_PatchCode_Types, changes);
        }

        /// <summary>
        /// Refreshes the annotation toggle button from its setting.
        /// </summary>
        private void UpdateAnnotation(ToggleSetting setting, Changes changes)
        {
            UpdateToggleSetting(setting, barButtonItem_ScanSettings_ImprintingAnnotation_Annotation, changes);
        }

        /// <summary>
        /// Refreshes the imprinter toggle button from its setting.
        /// </summary>
        private void UpdateImprinter(ToggleSetting setting, Changes changes)
        {
            UpdateToggleSetting(setting, barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter, changes);
        }

        private void UpdateImprinterCounterStart(RangeSetting setting, Changes changes)
        {
            // The spin editor's bounds are only reset when the device capabilities change;
            // Range.Min and Range.Max are cast to decimal because the repository item's limits are
            // decimals.
            if (changes.CapableChanged)
            {
                repoItem_ScanSettings_ImprintingAnnotation_Counter_Start.MaxValue = (decimal)setting.Range.Max;
                repoItem_ScanSettings_ImprintingAnnotation_Counter_Start.MinValue = (decimal)setting.Range.Min;
            }

            // UpdateCommonSetting must run before UpdateImprinterCounter, because the counter
            // submenu's enabled state is computed from this edit item's Enabled value.
            UpdateCommonSetting(setting, barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start, changes);
            UpdateImprinterCounter();
        }

        private void UpdateImprinterCounterStep(RangeSetting setting, Changes changes)
        {
            if (changes.CapableChanged)
            {
                // Step bounds follow the same capability-driven pattern as the start value.
                repoItem_ScanSettings_ImprintingAnnotation_Counter_Step.MaxValue = (decimal)setting.Range.Max;
                repoItem_ScanSettings_ImprintingAnnotation_Counter_Step.MinValue = (decimal)setting.Range.Min;
            }

            UpdateCommonSetting(setting, barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step, changes);
            UpdateImprinterCounter();
        }

        private void UpdateImprinterCounterDigits(RangeSetting setting, Changes changes)
        {
            if (changes.CapableChanged)
            {
                // Digit bounds follow the same capability-driven pattern as the start value.
                repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits.MaxValue = (decimal)setting.Range.Max;
                repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits.MinValue = (decimal)setting.Range.Min;
            }

            // A change in digits also changes how many characters remain for the prefix, so the
            // prefix limit is recalculated and an over-long prefix is trimmed below.
            UpdateCommonSetting(setting, barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits, changes);
            UpdateImprinterCounter();

            //Recalculate prefix max length on Counter Digits change 
            UpdateImprinterCounterPrefixMaxLength((Setting<int>)_scanSettings.GetController(ScanSettingsId.Imprinter_Parts));

            //Set trimmed Prefix if it's larger than max length
            if (_scanSettings.ImprinterPrefix.Value.Length > repoItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.MaxLength
                && repoItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.MaxLength > 0)
            {
                // Keeps the leading characters that fit; for example, prefix "ABCDEF" with
                // MaxLength 4 becomes "ABCD". When MaxLength is 0 the condition above skips
                // trimming entirely.
                string newPrefixValue = _scanSettings.ImprinterPrefix.Value.Substring(0, repoItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.MaxLength);
                _scanSettings.SetSetting(ScanSettingsId.Imprinter_Prefix, newPrefixValue);
            }
        }

        private void UpdateImprinterCounter()
        {
            // The counter submenu stays enabled while any one of its three child edits is enabled,
            // and is disabled only when start, step and digits are all disabled.
            barSubItem_ScanSettings_ImprintingAnnotation_Counter.Enabled = (barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start.Enabled ||
                barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step.Enabled ||
                barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits.Enabled);

            // The disabled tooltip always takes its text from the starting-value controller,
            // whichever child caused the submenu to be disabled.
            TooltipHelper.SetSupertip(barSubItem_ScanSettings_ImprintingAnnotation_Counter, SupertipType.DisabledMessage,
                _scanSettings.GetController(ScanSettingsId.Imprinter_CounterStartingValue).DisabledMessage);
        }

        private void UpdateImprinterCounterFontSize(DiscreteSetting<IA.FontSize> setting, Changes changes)
        {
            if (changes.CapableChanged)
            {
                // The list is rebuilt only on a capability change and contains only the setting's
                // EnabledValues; each item's Value is the enum cast to int.
                repoItem_ScanSettings_ImprintingAnnotation_FontSize.Items.Clear();

                foreach (IA.FontSize item in setting.EnabledValues)
                {
                    repoItem_ScanSettings_ImprintingAnnotation_FontSize.Items.Add(new ImageComboBoxItem()
                    {
                        Description = ToolkitManager.GetEnumString(item),
                        Value = (int)item,
                        ImageIndex = GetFontSizeImageIndex(item),
                    });
                }
            }

            BarEditItem editItem = barEditItem_ScanSettings_ImprintingAnnotation_FontSize;
            // EditValue is set as an int so that it matches the int Value stored in the combo
            // items.
            editItem.EditValue = (int)setting.Value;
            editItem.Enabled = setting.Enabled;

            TooltipHelper.SetSupertip(editItem, SupertipType.DisabledMessage, setting.DisabledMessage);
        }

        private void UpdateImprinterCounterLeftOffset(RangeSetting setting, Changes changes)
        {
            if (changes.CapableChanged)
            {
                repoItem_ScanSettings_ImprintingAnnotation_LeftOffset.MaxValue = (decimal)setting.Range.Max;
                repoItem_ScanSettings_ImprintingAnnotation_LeftOffset.MinValue = (decimal)setting.Range.Min;
            }

            UpdateCommonSetting(setting, barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset, changes);
        }

        private void UpdateImprinterCounterPrefix(Setting<string> setting, Changes changes)
        {
            UpdateCommonSetting(setting, barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix, changes);
        }

        private void UpdateImprinterCounterPrefixMaxLength(Setting<int> setting)
        {
            // For example, 10 parts and 6 counter digits leave a 4-character prefix, while 4 parts
            // and 6 digits give -4, which is clamped to 0.
            int prefixMaxLength = setting.Value - _scanSettings.ImprinterCounterDigits.Value;
            if (prefixMaxLength < 0) prefixMaxLength = 0;

            repoItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.MaxLength = prefixMaxLength;
        }

        private void UpdateImprinterCounterTextOrientation(DiscreteSetting<IA.TextOrientationIA> setting, Changes changes)
        {
            if (changes.CapableChanged)
            {
                // The orientation list is rebuilt the same way as the font-size list, from
                // EnabledValues with int values.
                repoItem_ScanSettings_ImprintingAnnotation_TextOrientation.Items.Clear();

                foreach (IA.TextOrientationIA item in setting.EnabledValues)
                {
                    repoItem_ScanSettings_ImprintingAnnotation_TextOrientation.Items.Add(new ImageComboBoxItem()
                    {
                        Description = ToolkitManager.GetEnumString(item),
                        Value = (int)item,
                        ImageIndex = GetTextOrientationImageIndex(item),
                    });
                }
            }

            BarEditItem editItem = barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation;
            // Cast to int so it matches the Value of the combo items added above.
            editItem.EditValue = (int)setting.Value;
            editItem.Enabled = setting.Enabled;

            TooltipHelper.SetSupertip(editItem, SupertipType.DisabledMessage, setting.DisabledMessage);
        }

        private void UpdateImprinterCounterTopOffset(RangeSetting setting, Changes changes)
        {
            if (changes.CapableChanged)
            {
                // Vertical offset bounds are refreshed from the device range only on a capability
                // change.
                repoItem_ScanSettings_ImprintingAnnotation_VerticalOffset.MaxValue = (decimal)setting.Range.Max;
                repoItem_ScanSettings_ImprintingAnnotation_VerticalOffset.MinValue = (decimal)setting.Range.Min;
            }

            UpdateCommonSetting(setting, barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset, changes);
        }

        private void SetBarcodeTypes()
        { 
            // Collects the flags of all pressed type buttons. Starting from None, the first
            // pressed flag replaces None and later ones are OR'd in; for example, pressed Code39
            // and QR buttons give Code39 | QR.
            BarcodeTypeFlags types = Enum.GetValues(typeof(BarcodeTypeFlags)).Cast<BarcodeTypeFlags>()
                .Select(item => new { item, barButtonItem = GetBarcodeTypeItem(item) })
                .Where(e => e.barButtonItem != null && (e.barButtonItem.Down))
                .Select(e => e.item)
                .Aggregate(BarcodeTypeFlags.None, (current, item) => current == BarcodeTypeFlags.None ? item : current | item);

            // A single flag maps back to its own button, but a combination falls to the default
            // case and returns null. A null here together with a non-None selection therefore
            // means several types are selected.
            BarButtonItem singleTypeItem = GetBarcodeTypeItem(types);

            Image glyph;
            Image largeGlyph;

            // Three glyph cases: no selection shows the generic barcode icon, several selections
            // show the multiple-barcodes icon, and a single selection reuses that type button's
            // own icons.
            if (types == BarcodeTypeFlags.None)
            {
                glyph = Resources.bar_code_16x16;
                largeGlyph = Resources.bar_code_32x32;
            }
            else if (singleTypeItem == null)
            {
                glyph = Resources.multiple_selected_barcodes_16x16;
                largeGlyph = Resources.multiple_selected_barcodes_32x32;
            }
            else
            {
               glyph = singleTypeItem.Glyph;
               largeGlyph = singleTypeItem.LargeGlyph;
            }

            barButtonItem_ScanSettings_BarCode_Types.Glyph = glyph;
            barButtonItem_ScanSettings_BarCode_Types.LargeGlyph = largeGlyph;

            // The chosen types are stored before BarcodeReading is toggled below.
            _scanSettings.SetSetting(ScanSettingsId.BarcodeReading_Types, types);

            // Reset highlighted
            bool highlighted = types != BarcodeTypeFlags.None;
            barButtonItem_ScanSettings_BarCode_Types.Highlighted = highlighted;

            // Reading follows the selection: choosing at least one type switches barcode reading
            // on, and clearing every type switches it off.
            _scanSettings.SetSetting(ScanSettingsId.BarcodeReading, highlighted);

            //Aztec, DataMatrix, PDF417 and QR barcodes are enabled
            //only with a Security Manager level 1 or level 2 license.
            if (types == BarcodeTypeFlags.None)
            {
                try
                {
                    EclipseLicenseLevel securityManagerLevel = EclipseLicenseLevel.Unload;
                    securityManagerLevel = EclipseLicensing.GetSecurityManagerLicense();
                    bool enableBarCode = true;
                    // Any license level other than Level1 or Level2, including the initial Unload
                    // value, disables the four restricted type buttons.
                    if (securityManagerLevel != EclipseLicenseLevel.Level2 && securityManagerLevel != EclipseLicenseLevel.Level1)
                    {
                        enableBarCode = false;
                    }
                    // These Enabled values are only recalculated when the selection is empty. If
                    // the license query throws, the catch leaves all four buttons in their
                    // previous state.
                    barButtonItem_ScanSettings_BarCode_Types_Aztec.Enabled = enableBarCode;
                    barButtonItem_ScanSettings_BarCode_Types_DataMatrix.Enabled = enableBarCode;
                    barButtonItem_ScanSettings_BarCode_Types_PDF417.Enabled = enableBarCode;
                    barButtonItem_ScanSettings_BarCode_Types_QR.Enabled = enableBarCode;
                }
                catch (Exception)
                {
                    
                }
            }
        }

        private void barButtonItem_ScanSettings_ImprintingAnnotation_Annotation_ItemClick(object sender, ItemClickEventArgs e)
        {
            // This is handled on ItemClick, not DownChanged, and reads the button's Down state
            // after the click has toggled it.
            _scanSettings.SetSetting(ScanSettingsId.Annotation, barButtonItem_ScanSettings_ImprintingAnnotation_Annotation.Down);
        }

        private void barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter_DownChanged(object sender, ItemClickEventArgs e)
        {
            _scanSettings.SetSetting(ScanSettingsId.Imprinter, barButtonItem_ScanSettings_ImprintingAnnotation_Imprinter.Down);
        }

        private void barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start_EditValueChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 accepts the numeric type the spin editor stores, such as a decimal.
            int start = Convert.ToInt32(barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start.EditValue);

            // A start value that GetNumberOfDigits reports as wider than the current digit count
            // is rejected. The editor is reset to the stored start value and nothing is sent to
            // _scanSettings.
            if (GetNumberOfDigits(start) > _scanSettings.ImprinterCounterDigits.Value)
            {
                barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start.EditValue = _scanSettings.ImprinterCounterStart.Value;
                return;
            }

            _scanSettings.SetSetting(ScanSettingsId.Imprinter_CounterStartingValue, start);
        }

        private void barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step_EditValueChanged(object sender, EventArgs e)
        {
            // The step is forwarded unchecked apart from the editor's own min/max range.
            _scanSettings.SetSetting(ScanSettingsId.Imprinter_CounterIncrementValue, Convert.ToInt32(barEditItem_ScanSettings_ImprintingAnnotation_Counter_Step.EditValue));
        }

        private void barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits_EditValueChanged(object sender, EventArgs e)
        {
            int numDigits = Convert.ToInt32(barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits.EditValue);

            // Mirror of the start-value check: a digit count smaller than what the stored start
            // value needs is reverted to the stored count.
            if (GetNumberOfDigits(_scanSettings.ImprinterCounterStart.Value) > numDigits)
            {
                barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits.EditValue = _scanSettings.ImprinterCounterDigits.Value;
                return;
            }

            _scanSettings.SetSetting(ScanSettingsId.Imprinter_CounterDigits, numDigits);
        }

        private void barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix_EditValueChanged(object sender, EventArgs e)
        {
            // The prefix text is passed as the raw EditValue object; its length is limited by the
            // repository item's MaxLength set in UpdateImprinterCounterPrefixMaxLength.
            _scanSettings.SetSetting(ScanSettingsId.Imprinter_Prefix, barEditItem_ScanSettings_ImprintingAnnotation_Imprinter_Prefix.EditValue);
        }

        private void barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset_EditValueChanged(object sender, EventArgs e)
        {
            _scanSettings.SetSetting(ScanSettingsId.Imprinter_TopOffset, Convert.ToInt32(barEditItem_ScanSettings_ImprintingAnnotation_VerticalOffset.EditValue));
        }

        private void barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset_EditValueChanged(object sender, EventArgs e)
        {
            _scanSettings.SetSetting(ScanSettingsId.Imprinter_LeftOffset, Convert.ToInt32(barEditItem_ScanSettings_ImprintingAnnotation_LeftOffset.EditValue));
        }

        private void barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation_EditValueChanged(object sender, EventArgs e)
        {
            // The combo's EditValue is the int stored in each item's Value and is passed on
            // without conversion.
            _scanSettings.SetSetting(ScanSettingsId.Imprinter_TextOrientation, barEditItem_ScanSettings_ImprintingAnnotation_TextOrientation.EditValue);
        }

        private void barEditItem_ScanSettings_ImprintingAnnotation_FontSize_EditValueChanged(object sender, EventArgs e)
        {
            // The combo's EditValue is the int stored in each item's Value and is passed on
            // without conversion.
            _scanSettings.SetSetting(ScanSettingsId.Imprinter_FontSize, barEditItem_ScanSettings_ImprintingAnnotation_FontSize.EditValue);
        }

        private void repoItem_ScanSettings_ImprintingAnnotation_Counter_Digits_EditValueChanging(object sender, ChangingEventArgs e)
        {
            //Check if the entered counter digits can hold the counter start value
            int enteredCounterDigits = 0;
            // Input that does not parse as an integer leaves any current hint unchanged. This
            // handler never cancels the change; the actual rejection happens in the
            // EditValueChanged handler.
            bool isValidDigit = int.TryParse(e.NewValue.ToString(), out enteredCounterDigits);

            if (isValidDigit)
            {
                //Check if the new set value<start digits length
                if (GetNumberOfDigits(_scanSettings.ImprinterCounterStart.Value) > enteredCounterDigits)
                {
                    //show tooltip if greater
                    DevExpress.Utils.ToolTipControllerShowEventArgs ShowArgs = new DevExpress.Utils.ToolTipControllerShowEventArgs();
                    // AutoHide is false, so the hint stays visible until a later valid entry calls
                    // HideHint.
                    ShowArgs.AutoHide = false;
                    ShowArgs.ToolTipLocation = ToolTipLocation.RightCenter;
                    ShowArgs.IconType = DevExpress.Utils.ToolTipIconType.Asterisk;
                    ShowArgs.ToolTipType = DevExpress.Utils.ToolTipType.Standard;
                    ShowArgs.ToolTip = Resources.Tooltip_InsufficientDigits;
                    ShowArgs.Rounded = true;
                    ShowArgs.ShowBeak = true;

                    // The hint is anchored at the top-right corner, in screen coordinates, of the
                    // item's first link on the ribbon.
                    Rectangle screenRectangle = barEditItem_ScanSettings_ImprintingAnnotation_Counter_Digits.Links[0].ScreenBounds;
                    Point point = new Point(screenRectangle.Right, screenRectangle.Top);
                    // Any earlier hint is hidden first, so repeated invalid keystrokes replace the
                    // hint rather than stack it.
                    toolTipController1.HideHint();                  
                    toolTipController1.ShowHint(ShowArgs, point);
                }
                else
                {
                    // Once the entered digit count can hold the start value again, the warning is
                    // removed.
                    toolTipController1.HideHint();
                }
            }
        }

        private void repoItem_ScanSettings_ImprintingAnnotation_Counter_Start_EditValueChanging(object sender, ChangingEventArgs e)
        {
            //Check if the entered counter start value fits into the counter digits
            int enteredCounterStart = 0;
            // Same warn-only check as for the digits editor, applied to the entered start value
            // against the stored digit count.
            bool isValidDigit = int.TryParse(e.NewValue.ToString(), out enteredCounterStart);

            if (isValidDigit)
            {
                //Check if the new set Start value > counter digits length
                if (GetNumberOfDigits(enteredCounterStart) > _scanSettings.ImprinterCounterDigits.Value)
                {
                    //show tooltip if greater
                    DevExpress.Utils.ToolTipControllerShowEventArgs ShowArgs = new DevExpress.Utils.ToolTipControllerShowEventArgs();
                    ShowArgs.AutoHide = false;
                    // RightTop differs from the digits hint's RightCenter; the anchor point is
                    // computed the same way.
                    ShowArgs.ToolTipLocation = ToolTipLocation.RightTop;
                    ShowArgs.IconType = DevExpress.Utils.ToolTipIconType.Asterisk;
                    ShowArgs.ToolTipType = DevExpress.Utils.ToolTipType.Standard;
                    ShowArgs.ToolTip = Resources.Tooltip_InsufficientDigits;
                    ShowArgs.Rounded = true;
                    ShowArgs.ShowBeak = true;

                    // Anchored to the start editor's first link, at the top-right corner of its
                    // screen bounds.
                    Rectangle screenRectangle = barEditItem_ScanSettings_ImprintingAnnotation_Counter_Start.Links[0].ScreenBounds;
                    Point point = new Point(screenRectangle.Right, screenRectangle.Top);
                    toolTipController1.HideHint();
                    toolTipController1.ShowHint(ShowArgs, point);
                }
                else
                {
                    // Once the start value fits within the stored digit count, the warning is
                    // removed.
                    toolTipController1.HideHint();
                }
            }
        }
        #endregion
    }
}
