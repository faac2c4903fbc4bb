using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;

namespace GaltarixVRS.Common
{
    /// <summary>The parts of a bar item's super tooltip.</summary>
    public enum SupertipType
    {
        Generic,
        Disabled
    }

    /// <summary>
    /// Gives controls and bar items the product's super tooltips.
    /// </summary>
    public static class TooltipHelper
    {
        private static readonly ConditionalWeakTable<BarItem, Dictionary<SupertipType, string>> s_barItemTips =
            new ConditionalWeakTable<BarItem, Dictionary<SupertipType, string>>();

        /// <summary>
        /// Shows the text as the control's super tooltip.
        /// </summary>
        public static void SetSuperTip(Control control, string text)
        {
            ToolTipController.DefaultController.SetSuperTip(control, SuperTip(new[] { text }));
        }

        /// <summary>
        /// Sets one part of the bar item's super tooltip; the item shows its parts in the order of
        /// SupertipType, those with no text left out.
        /// </summary>
        public static void SetSupertip(BarItem item, SupertipType type, string text)
        {
            Dictionary<SupertipType, string> parts = s_barItemTips.GetOrCreateValue(item);
            parts[type] = text;
            List<string> lines = new List<string>();
            foreach (SupertipType part in System.Enum.GetValues(typeof(SupertipType)))
                if (parts.ContainsKey(part) && !string.IsNullOrEmpty(parts[part]))
                    lines.Add(parts[part]);
            item.SuperTip = SuperTip(lines);
        }

        private static SuperToolTip SuperTip(IEnumerable<string> lines)
        {
            SuperToolTip superTip = new SuperToolTip();
            foreach (string line in lines)
            {
                ToolTipItem item = new ToolTipItem();
                item.Text = line;
                superTip.Items.Add(item);
            }
            return superTip;
        }
    }
}
