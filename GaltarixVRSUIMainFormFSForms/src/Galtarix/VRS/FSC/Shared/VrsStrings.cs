/*
 * Builds the English texts the console shows. These are file type labels, a too-long-path warning
 * and a replace prompt. They come from one lazily made instance, and every property returns a
 * fixed string.
 */
namespace Galtarix.VRS.FSC.Shared
{
    /// <summary>The shared VRS texts the console shows (English).</summary>
    public class VrsStrings
    {
        private static VrsStrings s_instance;

        public static VrsStrings GetInstance()
        {
            // The instance is made on the first call and the same one is returned afterwards; the
            // private constructor leaves GetInstance as the only way to get one.
            return s_instance ?? (s_instance = new VrsStrings());
        }

        private VrsStrings()
        {
        }

        /// <summary>
        /// Each file type text pairs a display name with its wildcard in parentheses, for example
        /// "PDF Document (*.pdf)".
        /// </summary>
        public string File_Type_PDF { get { return "PDF Document (*.pdf)"; } }

        public string File_Type_TIF { get { return "TIFF Image (*.tif)"; } }

        public string File_Type_JPG_JPEG { get { return "JPEG Image (*.jpg)"; } }

        public string File_Type_PNG { get { return "PNG Image (*.png)"; } }

        public string File_Type_BMP { get { return "Bitmap Image (*.bmp)"; } }

        public string File_Type_DOCX { get { return "Word Document (*.docx)"; } }

        public string File_Type_PPTX { get { return "PowerPoint Presentation (*.pptx)"; } }

        public string File_Type_XLSX { get { return "Excel Workbook (*.xlsx)"; } }

        public string FilePathTooLongTitle { get { return "File Path Too Long"; } }

        public string FilePathTooLong
        {
            get { return "The file name with its folder is longer than 255 characters. Choose a shorter name or another folder."; }
        }

        /// <summary>{0}: the file that exists.</summary>
        public string ProcessExistedFile
        {
            // The \n puts the question on its own line below the file name that fills {0}.
            get { return "The file {0} already exists.\nDo you want to replace it?"; }
        }
    }
}
