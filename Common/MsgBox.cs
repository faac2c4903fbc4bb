using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GaltarixVRS.Common
{
    /// <summary>
    /// The product's message boxes: one call per kind of message, each with its icon and buttons.
    /// Messages may carry the simple HTML formatting of the resources (&lt;br/&gt;, &lt;b&gt;):
    /// a break becomes a new line, other tags are dropped.
    /// </summary>
    public static class MsgBox
    {
        private static string Plain(string message)
        {
            return Regex.Replace(Regex.Replace(message, @"<br\s*/?>", "\n"), @"</?\w+\s*/?>", "");
        }

        public static DialogResult ShowError(IWin32Window owner, string message, string caption)
        {
            return MessageBox.Show(owner, Plain(message), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowError(string message, string caption)
        {
            return MessageBox.Show(Plain(message), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>An error with the program's name as its caption.</summary>
        public static DialogResult ShowError(IWin32Window owner, string message)
        {
            return MessageBox.Show(owner, Plain(message), Caption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>An information with the program's name as its caption.</summary>
        public static DialogResult ShowInfo(IWin32Window owner, string message)
        {
            return MessageBox.Show(owner, Plain(message), Caption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>A message with the given icon, buttons and default button, with the program's name as its caption.</summary>
        public static DialogResult ShowMessage(IWin32Window owner, string message, MessageBoxIcon icon,
                                               MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(owner, Plain(message), Caption(), buttons, icon, defaultButton);
        }

        private static string Caption()
        {
            return Application.ProductName;
        }

        public static DialogResult ShowWarning(IWin32Window owner, string message, string caption)
        {
            return MessageBox.Show(owner, Plain(message), caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowInformation(IWin32Window owner, string message, string caption)
        {
            return MessageBox.Show(owner, Plain(message), caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowException(IWin32Window owner, System.Exception exception)
        {
            return MessageBox.Show(owner, exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult AskQuestion(IWin32Window owner, string message, string caption, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(owner, Plain(message), caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
        }

        public static DialogResult AskQuestion(string message, string caption, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(Plain(message), caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
        }
    }
}
