using System;
using System.Drawing;
using System.Drawing.Printing;
using Galtarix.VRS.UI.Common.DocumentManager;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.MainFormFS;

namespace Galtarix.VRS.UI.CommandsManagerFS
{
    /// <summary>
    /// Prints the document's pages, one page image per sheet of paper scaled to the printable
    /// area. Its print document's controller tells the console of each page (StartPaging) and of
    /// the end (EndPrinting); CancelPrinting stops before the next page.
    /// </summary>
    public class PrintManager : IDisposable
    {
        private DocumentBase m_document;
        private int m_nextPage;
        private volatile bool m_cancel;

        public PrintManager()
        {
            PrintDocument = new DocumentPrintDocument();
            PrintDocument.PrintController = new PrintControllerWithStatusBar();
            PrintDocument.BeginPrint += PrintDocument_BeginPrint;
            PrintDocument.PrintPage += PrintDocument_PrintPage;
        }

        public DocumentPrintDocument PrintDocument { get; private set; }

        /// <summary>The document to print (it must exist before the print manager is used).</summary>
        public void Initialize(DocumentBase document)
        {
            m_document = document;
            PrintDocument.DocumentName = "FastScan document";
        }

        public bool IsPrinting { get; private set; }

        /// <summary>Prints every page on the default printer (the caller shows any error).</summary>
        public void Print()
        {
            if (m_document == null || m_document.PageCount == 0)
                return;
            IsPrinting = true;
            try
            {
                PrintDocument.Print();
            }
            finally
            {
                IsPrinting = false;
            }
        }

        /// <summary>Stops printing before the next page.</summary>
        public void CancelPrinting()
        {
            m_cancel = true;
            LogManager.GetInstance().Log(this, "Printing cancelled", LogLevel.Info);
        }

        private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            m_nextPage = 0;
            m_cancel = false;
        }

        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (m_cancel || m_document == null || m_nextPage >= m_document.PageCount)
            {
                e.Cancel = m_cancel;
                e.HasMorePages = false;
                return;
            }
            PageBase page = m_document.Pages[m_nextPage++];
            using (Bitmap image = page.LoadImage())
            {
                Rectangle area = e.MarginBounds;
                double scale = Math.Min((double)area.Width / image.Width, (double)area.Height / image.Height);
                int width = (int)(image.Width * scale), height = (int)(image.Height * scale);
                e.Graphics.DrawImage(image, area.Left + (area.Width - width) / 2, area.Top + (area.Height - height) / 2, width, height);
            }
            e.HasMorePages = !m_cancel && m_nextPage < m_document.PageCount;
        }

        public void Dispose()
        {
            PrintDocument.BeginPrint -= PrintDocument_BeginPrint;
            PrintDocument.PrintPage -= PrintDocument_PrintPage;
            PrintDocument.Dispose();
        }
    }

    /// <summary>The print document whose controller is the console's PrintControllerWithStatusBar.</summary>
    public class DocumentPrintDocument : PrintDocument
    {
        public new PrintControllerWithStatusBar PrintController
        {
            get { return base.PrintController as PrintControllerWithStatusBar; }
            set { base.PrintController = value; }
        }
    }
}
