namespace Galtarix.VRS.UI.ScanManagerFS.Enumeration
{
    /// <summary>The state of the scan manager's scanner.</summary>
    public enum ScanStatusEnum
    {
        /// <summary>No scanner is reserved.</summary>
        NoConnect,
        /// <summary>A scanner is reserved and idle.</summary>
        Ready,
        Scanning,
        /// <summary>A stop was asked for; the scan ends after the current sheet.</summary>
        Stopping
    }
}

namespace Galtarix.VRS.UI.ScanManagerFS
{
    /// <summary>The scan settings (two spellings for several of them).</summary>
    public enum ScanSettingsId
    {
        VRSProcessing = 0,
        Color = 1, OutputColor = 1,
        Resolution_DPI = 2, Resolution = 2,
        Feeder = 3,
        Sides = 4,
        Paper_PaperSetup = 5,
        LongPaper = 6,
        BarcodeReading = 7,
        BarcodeReading_Types = 8, BarcodeTypes = 8,
        PatchcodeReading = 9, PatchTypes = 9,
        Annotation = 10,
        Imprinter = 11,
        Imprinter_Parts = 12,
        Imprinter_Prefix = 13, ImprinterPrefix = 13,
        Imprinter_CounterStartingValue = 14, ImprinterCounterStart = 14,
        Imprinter_CounterIncrementValue = 15, ImprinterCounterStep = 15,
        Imprinter_CounterDigits = 16, ImprinterCounterNumberOfDigits = 16,
        Imprinter_TopOffset = 17, VerticalOffset = 17,
        Imprinter_LeftOffset = 18, LeftOffset = 18,
        Imprinter_TextOrientation = 19, AnnotationTextOrientation = 19,
        Imprinter_FontSize = 20, FontSize = 20
    }
}
