// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraBars.Ribbon.ViewInfo: the result of a
// ribbon hit test (members only as the product calls them), made from the ribbon's drawn layout.
using System.Drawing;

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    /// <summary>
    /// What a point of the ribbon is on: the application button, the open application menu, a page tab
    /// (PageHeader), an item link (Item; in a group or on the quick access toolbar), a group's caption or body,
    /// the toolbar, the page panel, or nothing.
    /// </summary>
    public enum RibbonHitTest
    {
        None,
        ApplicationButton,
        ApplicationMenu,
        PageHeader,
        PageGroup,
        PageGroupCaption,
        Item,
        Toolbar,
        Panel,
    }

    public class RibbonHitInfo
    {
        public RibbonHitInfo(Point hitPoint)
        {
            HitPoint = hitPoint;
        }

        public Point HitPoint { get; }

        public RibbonHitTest HitTest { get; internal set; }

        /// <summary>The link under the point, or null.</summary>
        public BarItemLink Item { get; internal set; }

        /// <summary>True when the point is on an item link.</summary>
        public bool InItem => HitTest == RibbonHitTest.Item;

        /// <summary>True when the point is on the quick access toolbar (or one of its links).</summary>
        public bool InToolbar { get; internal set; }

        public RibbonPage Page { get; internal set; }

        public RibbonPageGroup PageGroup { get; internal set; }
    }
}
