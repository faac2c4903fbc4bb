using System;
using System.Text.RegularExpressions;
using Galtarix.Eclipse.Toolkit.Storage;

namespace GaltarixVRS.Common
{
    /// <summary>
    /// The joins between the ribbon and the toolkit: a file type gallery item's Tag ("pdf", "tif",
    /// "jpg", "png", "bmp", ...) and its OutputType; a compression bar item's Name
    /// (barButtonItem_Home_File_Type_&lt;format&gt;, the designer's names) and its CompressionFormat;
    /// and the forms of the error messages the console shows.
    /// </summary>
    public static class UtilityHelper
    {
        private const string CompressionItemPrefix = "barButtonItem_Home_File_Type_";

        private static readonly string[] s_compressionItemSuffixes =
        {
            "Uncompressed", "CCITTGroup3", "CCITTGroup3_2D", "CCITTGroup4", "TIFF2", "LZW", "JPEG", "JPEGTN2",
            "PackBytes", "DeflateInflate"
        };

        private static readonly CompressionFormat[] s_compressionFormats =
        {
            CompressionFormat.UNCOMPRESSED, CompressionFormat.CCITTGROUP3, CompressionFormat.CCITTGROUP3_2D,
            CompressionFormat.CCITTGROUP4, CompressionFormat.TIFF2, CompressionFormat.LZW, CompressionFormat.JPEG,
            CompressionFormat.JPEG_TN2, CompressionFormat.PACKBYTES, CompressionFormat.DEFLATEINFLATE
        };

        /// <summary>
        /// The output type of a gallery tag or file extension (with or without its dot, any case):
        /// pdf, tif/tiff, jpg/jpeg, png, bmp, docx, pptx, xlsx, ps; pdfa and pdfs (searchable PDF).
        /// Anything else is OutputType_Invalid.
        /// </summary>
        public static OutputType GetOutputType(string tag)
        {
            string text = (tag ?? string.Empty).Trim().TrimStart('.').ToLowerInvariant();
            switch (text)
            {
                case "pdf": return OutputType.OutputType_PDF;
                case "pdfa": return OutputType.OutputType_PDFA;
                case "pdfs": return OutputType.OutputType_PDFImageOnTextS;
                case "tif":
                case "tiff": return OutputType.TIF;
                case "jpg":
                case "jpeg": return OutputType.JPG;
                case "png": return OutputType.PNG;
                case "bmp": return OutputType.BMP;
                case "docx": return OutputType.OutputType_DOCX;
                case "pptx": return OutputType.PPTX;
                case "xlsx": return OutputType.XLSX;
                case "ps": return OutputType.OutputType_PostScript;
                default: return OutputType.OutputType_Invalid;
            }
        }

        /// <summary>The file extension (with its dot) of an output type; ".pdf" for the PDF kinds.</summary>
        public static string GetExtension(OutputType type)
        {
            switch (type)
            {
                case OutputType.TIF: return ".tif";
                case OutputType.JPG: return ".jpg";
                case OutputType.PNG: return ".png";
                case OutputType.BMP: return ".bmp";
                case OutputType.OutputType_DOCX: return ".docx";
                case OutputType.PPTX: return ".pptx";
                case OutputType.XLSX: return ".xlsx";
                case OutputType.OutputType_PostScript: return ".ps";
                default: return ".pdf";
            }
        }

        /// <summary>The compression format of a compression bar item, by its Name; Invalid for any other name.</summary>
        public static CompressionFormat GetCompressionFormat(string barItemName)
        {
            if (barItemName != null && barItemName.StartsWith(CompressionItemPrefix, StringComparison.Ordinal))
            {
                string suffix = barItemName.Substring(CompressionItemPrefix.Length);
                for (int i = 0; i < s_compressionItemSuffixes.Length; i++)
                    if (string.Equals(suffix, s_compressionItemSuffixes[i], StringComparison.OrdinalIgnoreCase))
                        return s_compressionFormats[i];
            }
            return CompressionFormat.CompressionFormat_Invalid;
        }

        /// <summary>The Name of the compression bar item of a format; "" for Invalid.</summary>
        public static string GetCompressionFormatItemUIName(CompressionFormat format)
        {
            int index = Array.IndexOf(s_compressionFormats, format);
            return index < 0 ? string.Empty : CompressionItemPrefix + s_compressionItemSuffixes[index];
        }

        /// <summary>
        /// The message of an error as the console shows it: the message's own text, its HTML breaks
        /// as new lines, other tags dropped; a generic text when the error has none.
        /// </summary>
        public static string BuildMessageBasedOnRule(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
                return "An unexpected error occurred.";
            string text = Regex.Replace(message, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</?\w+\s*/?>", string.Empty);
            return text.Trim();
        }

        /// <summary>
        /// The message without its leading error number: "-37 - Paper jam" and "Error -37: Paper jam"
        /// give "Paper jam"; a message without a number is returned as it is.
        /// </summary>
        public static string BuildMessageWithoutErrorNumber(string message)
        {
            string text = BuildMessageBasedOnRule(message);
            Match match = Regex.Match(text, @"^\s*(?:error\s*)?\(?[-+]?\d+\)?\s*(?:-|:)\s*(?<rest>.+)$",
                                      RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return match.Success ? match.Groups["rest"].Value.Trim() : text;
        }
    }
}
