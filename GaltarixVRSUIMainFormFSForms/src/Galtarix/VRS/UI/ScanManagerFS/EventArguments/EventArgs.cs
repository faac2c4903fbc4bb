using System;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Scanning;

namespace Galtarix.VRS.UI.ScanManagerFS.EventArguments
{
    /// <summary>A scan setting changed: its id, its controller and what changed.</summary>
    public class ScanSettingsChangedEventArgs : EventArgs
    {
        public ScanSettingsChangedEventArgs(ScanSettingsId id, Controller setting, Changes changes)
        {
            Id = id;
            Setting = setting;
            Changes = changes;
        }

        public ScanSettingsId Id { get; private set; }

        public Controller Setting { get; private set; }

        public Changes Changes { get; private set; }
    }

    /// <summary>
    /// A sheet the scanner delivered: Front and Back (null for one side), each an image and
    /// whether it is blank. The receivers share the sheet; the document manager disposes it
    /// once its pages are written.
    /// </summary>
    public class NewSheetAvailableEventArgs : EventArgs
    {
        public NewSheetAvailableEventArgs(Sheet sheet, int sheetNumber)
        {
            Sheet = sheet;
            SheetNumber = sheetNumber;
        }

        public Sheet Sheet { get; private set; }

        /// <summary>1 for the first sheet of a scan.</summary>
        public int SheetNumber { get; private set; }

        /// <summary>
        /// Set by a receiver on the scanner's thread (the document manager) when it refused the
        /// whole sheet (the demo page limit): the sheet is then not announced on the UI thread.
        /// </summary>
        public bool Rejected { get; set; }
    }

    /// <summary>A scan ended: the sheets delivered, whether it was stopped, the kerr code of the error that ended it (0: none).</summary>
    public class ScanCompletedEventArgs : EventArgs
    {
        public ScanCompletedEventArgs(int sheets, bool stopped, int kerrCode)
        {
            Sheets = sheets;
            Stopped = stopped;
            KerrCode = kerrCode;
        }

        public int Sheets { get; private set; }

        public bool Stopped { get; private set; }

        public int KerrCode { get; private set; }
    }

    /// <summary>A file could not be imported.</summary>
    public class ImportErrorEventArgs : EventArgs
    {
        public ImportErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
