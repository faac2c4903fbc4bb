using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Galtarix.VRS.UI.MainFormFS
{
    /// <summary>
    /// Prints without a dialog and tells of each page (StartPaging, page number 1-based) and of
    /// the end (EndPrinting, the number of pages printed). The events are raised on the printing
    /// thread.
    /// </summary>
    public class PrintControllerWithStatusBar : StandardPrintController
    {
        private int m_page;

        public event EventHandler<GaltarixVRS.Common.PrintImageEventArgs> StartPaging;
        public event EventHandler<GaltarixVRS.Common.PrintImageEventArgs> EndPrinting;

        public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
        {
            m_page = 0;
            base.OnStartPrint(document, e);
        }

        public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
        {
            m_page++;
            EventHandler<GaltarixVRS.Common.PrintImageEventArgs> handler = StartPaging;
            if (handler != null)
                handler(this, new GaltarixVRS.Common.PrintImageEventArgs(m_page));
            return base.OnStartPage(document, e);
        }

        public override void OnEndPrint(PrintDocument document, PrintEventArgs e)
        {
            base.OnEndPrint(document, e);
            EventHandler<GaltarixVRS.Common.PrintImageEventArgs> handler = EndPrinting;
            if (handler != null)
                handler(this, new GaltarixVRS.Common.PrintImageEventArgs(m_page));
        }
    }
}
