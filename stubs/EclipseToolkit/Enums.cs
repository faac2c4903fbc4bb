// Stand-in for the Eclipse scanning toolkit's enumerations: colour modes, barcode and patch code
// types, orientations, page sides, the scanner settings (feeder, sides, paper, imprinter) and the
// storage formats. The callers (the scan console) spell some values in two or three ways
// (e.g. ColorMode.Black, ColorMode.BINARY and ColorMode.COLORMODE_BW); each family of spellings
// is kept as aliases of one value. The first spelling of a value is its display name
// (ToolkitManager.GetEnumString uses the [Description] where one is given).
using System;
using System.ComponentModel;

namespace Galtarix.Eclipse.Toolkit
{
    public enum ColorMode
    {
        [Description("Black and white")] Black = 0, BINARY = 0, COLORMODE_BW = 0,
        [Description("Grayscale")] Grayscale = 1, GRAY = 1, COLORMODE_GRAY = 1,
        [Description("Color")] Color = 2, COLOR = 2, COLORMODE_COLOR = 2,
    }

    [Flags]
    public enum BarcodeTypeFlags
    {
        [Description("None")] None = 0,
        [Description("Code 39")] Code39 = 1 << 0, CODE39 = Code39,
        [Description("Interleaved 2 of 5")] Interleaved2of5 = 1 << 1, INTER25 = Interleaved2of5,
        [Description("Code 128")] Code128 = 1 << 2,
        [Description("EAN")] Ean = 1 << 3, EAN = Ean,
        [Description("UPC-A")] UpcA = 1 << 4, UPCA = UpcA,
        [Description("UPC-E")] UpcE = 1 << 5, UPCE = UpcE,
        [Description("Codabar")] Codabar = 1 << 6, CODABAR = Codabar,
        [Description("Code 93")] Code93 = 1 << 7,
        [Description("POSTNET")] Postnet = 1 << 8, POSTNET = Postnet,
        [Description("EAN 128")] Ean128 = 1 << 9,
        [Description("Aztec")] Aztec = 1 << 10, AztecBarcode = Aztec,
        [Description("PDF417")] Pdf417 = 1 << 11, PDF417 = Pdf417,
        [Description("Data Matrix")] DataMatrix = 1 << 12, DATAMATRX = DataMatrix,
        [Description("MaxiCode")] MaxiCode = 1 << 13,
        [Description("QR Code")] Qr = 1 << 14, QRCode = Qr,
    }

    /// <summary>Orientation of a found code on the page (clockwise order).</summary>
    public enum Orientation
    {
        Up = 0,
        Right = 1,
        Down = 2,
        Left = 3,
    }

    public enum PatchCodeType
    {
        [Description("Patch I")] PATCH_I = 1,
        [Description("Patch II")] PATCH_II = 2,
        [Description("Patch III")] PATCH_III = 3,
        [Description("Patch IV")] PATCH_IV = 4,
        [Description("Patch VI")] PATCH_VI = 6,
        [Description("Patch T")] PATCH_T = 7,
    }
}

namespace Galtarix.Eclipse.Toolkit.Pages
{
    public class Page
    {
        /// <summary>The side of the sheet a page image shows.</summary>
        public enum Type
        {
            [Description("Front")] FRONT = 0,
            [Description("Back")] BACK = 1,
        }
    }
}

namespace Galtarix.Eclipse.Toolkit.ScannerSetting
{
    public enum Feeder
    {
        [Description("Flatbed")] Flatbed = 0, FEEDER_FLATBED = 0,
        [Description("Automatic document feeder")] Autofeed = 1, FEEDER_ADF = 1,
    }

    public enum Sides
    {
        [Description("One side")] Single = 0, SIDES_SIMPLEX = 0,
        [Description("Both sides")] Duplex = 1, SIDES_DUPLEX = 1,
    }

    /// <summary>
    /// Paper sizes. None: the sheet's own size. B is ANSI B (11 x 17 in); A* and B0..B6 are ISO.
    /// Min and Max are the smallest and the largest area the device scans.
    /// </summary>
    public enum PaperSize
    {
        None = 0,
        A0, A1, A2, A3, A4, A5, A6,
        B, B0, B1, B2, B3, B4, B5, B6,
        Legal, Letter,
        Min, Max,
    }

    public enum PaperOrientation
    {
        Portrait = 0,
        Landscape = 1,
    }

    /// <summary>Imprinter text orientation.</summary>
    public enum TextOrientationIA
    {
        RotatePlus0 = 0,
        RotatePlus90 = 1,
        Rotate_180 = 2,
        RotateMinus90 = 3,
        Rotate_0andAdjust = 4,
        Rotate_Plus90andAdjust = 5,
        Rotate_180_and_Adjust = 6,
        Rotate_Minus90andAdjust = 7,
    }

    /// <summary>Imprinter font size, smallest first.</summary>
    public enum FontSize
    {
        Size1 = 0,
        Size2 = 1,
        Size3 = 2,
        Size4 = 3,
    }
}

namespace Galtarix.Eclipse.Toolkit.Storage
{
    /// <summary>
    /// Output file types. The file-type gallery's types are TIF (TIFFG3), BMP, JPG, PNG, PDF,
    /// DOCX, PPTX and XLSX; each has its short spelling and an OutputType_ spelling.
    /// OutputType_Invalid (0) is the value of an unset type.
    /// </summary>
    public enum OutputType
    {
        OutputType_Invalid = 0,
        [Description("TIFF")] TIFFG3 = 1, TIF = 1, OutputType_TIF = 1,
        [Description("BMP")] BMP = 2, Bmp = 2, OutputType_BMP = 2,
        [Description("JPEG")] JPG = 3, OutputType_JPG = 3,
        [Description("PNG")] PNG = 4, OutputType_PNG = 4,
        [Description("PDF")] OutputType_PDF = 5, PDF = 5,
        [Description("PDF/A")] OutputType_PDFA = 6,
        [Description("PDF image on text")] OutputType_PDFImageOnText = 7,
        [Description("PDF searchable")] OutputType_PDFImageOnTextS = 8,
        [Description("Word document")] OutputType_DOCX = 9, DOCX = 9,
        [Description("PowerPoint presentation")] PPTX = 10, OutputType_PPTX = 10,
        [Description("Excel workbook")] XLSX = 11, OutputType_XLSX = 11,
        [Description("PostScript")] OutputType_PostScript = 12,
        [Description("IOCA blank")] IOCABlank = 13,
        [Description("IOCA gray")] IOCAGray = 14,
        [Description("IOCA bilevel")] IOCABilevel = 15,
    }

    /// <summary>Image compression of the output file. CompressionFormat_Invalid: none chosen.</summary>
    public enum CompressionFormat
    {
        CompressionFormat_Invalid = 0,
        [Description("Uncompressed")] UNCOMPRESSED = 1,
        [Description("CCITT Group 3")] CCITTGROUP3 = 2,
        [Description("CCITT Group 3 2D")] CCITTGROUP3_2D = 3,
        [Description("CCITT Group 4")] CCITTGROUP4 = 4,
        [Description("TIFF 2")] TIFF2 = 5,
        [Description("LZW")] LZW = 6,
        [Description("JPEG")] JPEG = 7,
        [Description("JPEG (TN2)")] JPEG_TN2 = 8,
        [Description("PackBits")] PACKBYTES = 9,
        [Description("Deflate")] DEFLATEINFLATE = 10,
    }
}
