// Stand-in for the Galtarix VRS OCR library's engine contract, as the scan console uses it:
// MainForm.InitializeMainForm(ref IOcrEngine) takes an engine (which may be null), MainForm.RibbonCommands
// ShowFileOptionsEngine opens its settings for the OCR type of the chosen output file type, and
// Commands.SaveAll hands it on for searchable output. Only the interface and the enum: there is
// no OCR engine on this machine, so the console is given none.
using System.Windows.Forms;

namespace Galtarix.Vrs.Ocr
{
    /// <summary>The OCR an output file type needs.</summary>
    public enum OcrType
    {
        /// <summary>No particular OCR (e.g. PDF/A).</summary>
        OcrType_undefined = 0,
        /// <summary>ABBYY base recognition (searchable PDF).</summary>
        OcrType_ABBYY_BaseCR = 1,
        /// <summary>ABBYY full recognition (DOCX).</summary>
        OcrType_ABBYY_FullCR = 2,
        /// <summary>Tesseract recognition (PostScript).</summary>
        OcrType_Tesseract_CR = 3,
    }

    /// <summary>An OCR engine.</summary>
    public interface IOcrEngine
    {
        /// <summary>Shows the engine's settings for that kind of recognition, modal to owner.</summary>
        void ConfigureEngine(IWin32Window owner, OcrType ocrType);
    }
}
