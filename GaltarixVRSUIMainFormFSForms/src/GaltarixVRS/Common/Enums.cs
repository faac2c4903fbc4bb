using System;

namespace GaltarixVRS.Common
{
    /// <summary>The states of the scan console (see Commands in CommandsManagerFS).</summary>
    public enum ApplicationState
    {
        NoApplicationState,
        AppDesignMode,
        NoScanner,
        SelectScanner,
        ScannerSelectionPending,
        ReservingScanner,
        ScannerSelected,
        ScanPending,
        Scanning,
        BeforeScan,
        AfterScan,
        ImportPending,
        Importing,
        Saving,
        Imprint,
        ImageViewer
    }

    /// <summary>How the pages are shown: one page, or the thumbnails of all pages.</summary>
    public enum ViewModeEnum
    {
        SingleImage = 0,
        SingleImageViewMode = SingleImage,
        Thumbnail = 1,
        ThumbnailViewMode = Thumbnail
    }

    /// <summary>How the single image viewer scales the page.</summary>
    public enum ZoomMode
    {
        /// <summary>The whole page in the window.</summary>
        FitToPage,
        /// <summary>The page's width fills the window (horizontal fit).</summary>
        FitToWidth,
        /// <summary>The page's height fills the window (vertical fit).</summary>
        FitToHeight,
        /// <summary>A zoom scale in percent (100 = actual size).</summary>
        PercentOfSize,
        /// <summary>A free scale; the status bar's update turns it into FitToPage.</summary>
        FreeRatio
    }

    /// <summary>Whether the viewer draws a large page in bands.</summary>
    public enum eBandingMode
    {
        NoBanding,
        Banding
    }

    /// <summary>The controls of the console's status bar (two spellings of the fit and zoom controls).</summary>
    public enum DorvolinRibbonStatusBarControlEnum
    {
        FitToPage = 0,
        PageFit = FitToPage,
        FitToVertical = 1,
        VerticalFit = FitToVertical,
        FitToHorizontal = 2,
        HorizontalFit = FitToHorizontal,
        ActualSize = 3,
        FullSize = ActualSize,
        ZoomRectangle = 4,
        ZoomRect = ZoomRectangle,
        Pan = 5,
        Save = 6,
        SingleImageView = 7,
        ThumbnailView = 8,
        PageIndicator = 9,
        ZoomScale = 10
    }

    /// <summary>The icons of DorvolinDevXMessageBox.</summary>
    public enum MsgBoxIconType
    {
        MsgBoxIconType_None,
        MsgBoxIconType_Info,
        MsgBoxIconType_Warning,
        MsgBoxIconType_Error,
        MsgBoxIconType_Question
    }

    public class ViewModeChangedEventArgs : EventArgs
    {
        public ViewModeChangedEventArgs(ViewModeEnum oldViewMode, ViewModeEnum newViewMode)
        {
            OldViewMode = oldViewMode;
            ViewMode = newViewMode;
        }

        public ViewModeEnum OldViewMode { get; private set; }

        /// <summary>The new view mode.</summary>
        public ViewModeEnum ViewMode { get; private set; }
    }

    /// <summary>A printed page: its number (1-based).</summary>
    public class PrintImageEventArgs : EventArgs
    {
        public PrintImageEventArgs(int pageNumber)
        {
            PageNumber = pageNumber;
        }

        public int PageNumber { get; private set; }
    }

    /// <summary>One entry of the Save As form's file type list.</summary>
    public class FileTypeInfo
    {
        public FileTypeInfo(string extension, string description)
        {
            Extension = extension;
            Description = description;
        }

        /// <summary>With its dot, e.g. ".pdf".</summary>
        public string Extension { get; private set; }

        public string Description { get; private set; }

        public override string ToString()
        {
            return Description;
        }
    }
}
