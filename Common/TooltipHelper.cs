using System.Windows.Forms;
using DevExpress.Utils;

namespace GaltarixVRS.Common
{
    /// <summary>
    /// Gives controls the product's super tooltips.
    /// </summary>
    public static class TooltipHelper
    {
        /// <summary>
        /// Shows the text as the control's super tooltip.
        /// </summary>
        public static void SetSuperTip(Control control, string text)
        {
            SuperToolTip superTip = new SuperToolTip();
            ToolTipItem item = new ToolTipItem();
            item.Text = text;
            superTip.Items.Add(item);
            ToolTipController.DefaultController.SetSuperTip(control, superTip);
        }
    }
}
