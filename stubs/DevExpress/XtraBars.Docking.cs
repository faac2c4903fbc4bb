// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraBars.Docking: only the event arguments
// of the dock panel handlers the scan console keeps (members only as the product calls them).
using System;
using System.Drawing;

namespace DevExpress.XtraBars.Docking
{
    public class DockPanelCancelEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class SizingEventArgs : DockPanelCancelEventArgs
    {
        public Size NewSize { get; set; }
    }
}
