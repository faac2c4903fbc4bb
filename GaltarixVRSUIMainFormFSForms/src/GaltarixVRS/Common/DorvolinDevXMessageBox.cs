/*
 * Wraps MessageBox.Show: the constructor fixes the text, title, wanted results and icon, and each
 * Show call maps the set of wanted DialogResult values to the nearest MessageBoxButtons layout and
 * the icon to MessageBoxIcon.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace GaltarixVRS.Common
{
    /// <summary>
    /// A message box with a chosen set of buttons (OK; OK and Cancel; Yes and No; Yes, No and
    /// Cancel; Retry and Cancel; Abort, Retry and Ignore) and icon.
    /// </summary>
    public class DorvolinDevXMessageBox
    {
        private readonly string m_text;
        private readonly string m_title;
        private readonly DialogResult[] m_buttons;
        private readonly MsgBoxIconType m_icon;

        public DorvolinDevXMessageBox(string text, string title, DialogResult[] buttons, MsgBoxIconType icon)
        {
            m_text = text ?? string.Empty;
            m_title = title ?? string.Empty;
            // A null or empty list becomes OK alone, so Buttons() always has a value to test.
            m_buttons = (buttons == null || buttons.Length == 0) ? new[] { DialogResult.OK } : buttons;
            m_icon = icon;
        }

        public DialogResult Show(IWin32Window owner)
        {
            return MessageBox.Show(owner, m_text, m_title, Buttons(), Icon());
        }

        public DialogResult Show()
        {
            return MessageBox.Show(m_text, m_title, Buttons(), Icon());
        }

        private MessageBoxButtons Buttons()
        {
            bool yes = m_buttons.Contains(DialogResult.Yes), no = m_buttons.Contains(DialogResult.No);
            bool cancel = m_buttons.Contains(DialogResult.Cancel), retry = m_buttons.Contains(DialogResult.Retry);
            // Abort is checked first and wins over every other value, so {Abort, Yes} still gives
            // AbortRetryIgnore.
            if (m_buttons.Contains(DialogResult.Abort))
                return MessageBoxButtons.AbortRetryIgnore;
            // Any Yes or No picks a yes/no layout, and Retry is then ignored; {No, Cancel} gives
            // YesNoCancel.
            if (yes || no)
                return cancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo;
            if (retry)
                return MessageBoxButtons.RetryCancel;
            // Any value left unmatched, such as {Ignore}, gives plain OK, while {Cancel} alone
            // gives OKCancel.
            return cancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;
        }

        private MessageBoxIcon Icon()
        {
            switch (m_icon)
            {
                case MsgBoxIconType.MsgBoxIconType_Info: return MessageBoxIcon.Information;
                case MsgBoxIconType.MsgBoxIconType_Warning: return MessageBoxIcon.Warning;
                case MsgBoxIconType.MsgBoxIconType_Error: return MessageBoxIcon.Error;
                case MsgBoxIconType.MsgBoxIconType_Question: return MessageBoxIcon.Question;
                // MsgBoxIconType_None and any out-of-range value show no icon.
                default: return MessageBoxIcon.None;
            }
        }
    }
}
