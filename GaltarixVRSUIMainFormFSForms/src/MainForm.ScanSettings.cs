/*
 * Handles scan setting change notifications for the main window. The handler first makes sure it
 * is running on the UI thread. It then picks a per-setting update routine by the setting id and
 * casts the general `Controller` to the concrete setting type that id uses. Update routines that
 * take a `Changes` argument always get a non-null one. Ids with no case are ignored.
 */
using System;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Galtarix.VRS.UI.ScanManagerFS;
using Galtarix.VRS.UI.ScanManagerFS.EventArguments;

namespace Galtarix.VRS.UI.MainFormFS.Forms
{
    public partial class MainForm
    {
        /// <summary>
        /// A scan setting changed (its value, enabled state or capable values): the ribbon item of
        /// the setting is brought up to date on the UI thread (posted there when the change was
        /// made on another thread).
        /// </summary>
        private void ScanSettingsChanged(object sender, ScanSettingsChangedEventArgs e)
        {
            // `InvokeRequired` is true off the UI thread. `BeginInvoke` queues this same handler
            // with the same sender and arguments and returns without waiting. The `return` keeps
            // the ribbon from being touched on the calling thread; the queued call does the work.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ScanSettingsChangedEventArgs>(ScanSettingsChanged), sender, e);
                return;
            }

            Controller setting = e.Setting;
            // A null `Changes` is replaced by a new empty instance, so routines that receive
            // `changes` never see null.
            Changes changes = e.Changes ?? new Changes();
            // Each case casts to the type expected for its id. If the event carries a setting of
            // another type, the cast throws `InvalidCastException` on the UI thread.
            switch (e.Id)
            {
                case ScanSettingsId.VRSProcessing:
                    // VRS processing is a `ToggleSetting`, and only the setting itself is passed,
                    // not the changes.
                    UpdateImageQualityGroupItemState((ToggleSetting)setting);
                    break;
                case ScanSettingsId.Color:
                    UpdateColorGroupSettingsState((DiscreteSetting<ColorMode>)setting);
                    break;
                case ScanSettingsId.Resolution_DPI:
                    // Resolution is the only discrete setting whose routine also receives the
                    // changes.
                    UpdateDPIGroupSettingsState((DiscreteSetting<int>)setting, changes);
                    break;
                case ScanSettingsId.Feeder:
                    UpdateFeederGroupSettingsState((DiscreteSetting<Feeder>)setting);
                    break;
                case ScanSettingsId.Sides:
                    UpdateSidesGroupSettingsState((DiscreteSetting<Sides>)setting);
                    break;
                case ScanSettingsId.Paper_PaperSetup:
                    UpdatePaperListSettingState((DiscreteSetting<Paper>)setting);
                    break;
                case ScanSettingsId.LongPaper:
                    UpdateLongPaperSettingState((ToggleSetting)setting, changes);
                    break;
                case ScanSettingsId.BarcodeReading:
                    // Barcode reading on or off and the barcode types below arrive as separate ids
                    // with separate routines.
                    UpdateBarcodeReading((ToggleSetting)setting, changes);
                    break;
                case ScanSettingsId.BarcodeReading_Types:
                    UpdateBarcodeTypes((FlagsSetting<BarcodeTypeFlags>)setting);
                    break;
                case ScanSettingsId.PatchcodeReading:
                    UpdatePatchcodeReading((ToggleSetting)setting, changes);
                    break;
                case ScanSettingsId.Annotation:
                    UpdateAnnotation((ToggleSetting)setting, changes);
                    break;
                case ScanSettingsId.Imprinter:
                    UpdateImprinter((ToggleSetting)setting, changes);
                    break;
                case ScanSettingsId.Imprinter_Parts:
                    // The integer `Imprinter_Parts` setting drives the maximum length of the
                    // counter prefix.
                    UpdateImprinterCounterPrefixMaxLength((Setting<int>)setting);
                    break;
                case ScanSettingsId.Imprinter_Prefix:
                    UpdateImprinterCounterPrefix((Setting<string>)setting, changes);
                    break;
                case ScanSettingsId.Imprinter_CounterStartingValue:
                    // Counter start, step, digits and offsets are all `RangeSetting` values, each
                    // handed over with the changes.
                    UpdateImprinterCounterStart((RangeSetting)setting, changes);
                    break;
                case ScanSettingsId.Imprinter_CounterIncrementValue:
                    UpdateImprinterCounterStep((RangeSetting)setting, changes);
                    break;
                case ScanSettingsId.Imprinter_CounterDigits:
                    UpdateImprinterCounterDigits((RangeSetting)setting, changes);
                    break;
                case ScanSettingsId.Imprinter_TopOffset:
                    UpdateImprinterCounterTopOffset((RangeSetting)setting, changes);
                    break;
                case ScanSettingsId.Imprinter_LeftOffset:
                    UpdateImprinterCounterLeftOffset((RangeSetting)setting, changes);
                    break;
                case ScanSettingsId.Imprinter_TextOrientation:
                    // Text orientation and font size are the imprinter's discrete settings that
                    // also take the changes.
                    UpdateImprinterCounterTextOrientation((DiscreteSetting<TextOrientationIA>)setting, changes);
                    break;
                case ScanSettingsId.Imprinter_FontSize:
                    UpdateImprinterCounterFontSize((DiscreteSetting<FontSize>)setting, changes);
                    break;
            }
        }
    }
}
