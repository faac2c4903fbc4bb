using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;

namespace GaltarixVRS.Common
{
    /// <summary>
    /// The parts of a bar item's super tooltip, shown in this order: the main text (Generic and
    /// Main are one part), why the item or its value is disabled (Disabled and DisabledMessage are
    /// one part), why the item is unavailable in the program's current state (ItemDisable), and a
    /// closing line (Tail).
    /// </summary>
    public enum SupertipType
    {
        Generic = 0,
        Main = Generic,
        Disabled = 1,
        DisabledMessage = Disabled,
        ItemDisable = 2,
        Tail = 3
    }

    /// <summary>
    /// Gives controls and bar items the product's super tooltips.
    /// </summary>
    public static class TooltipHelper
    {
        private static readonly ConditionalWeakTable<BarItem, Dictionary<SupertipType, string>> s_barItemTips =
            new ConditionalWeakTable<BarItem, Dictionary<SupertipType, string>>();

        private static readonly SupertipType[] s_partOrder =
        {
            SupertipType.Main, SupertipType.Disabled, SupertipType.ItemDisable, SupertipType.Tail
        };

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
            foreach (SupertipType part in s_partOrder)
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
