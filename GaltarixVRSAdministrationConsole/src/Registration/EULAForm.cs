/*
 * Builds a window with a read-only text box that shows the embedded agreement text, and a Close
 * button that dismisses it.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Galtarix.VRS.Administration.Console.Registration.Properties;

namespace Galtarix.VRS.Administration.Console.Registration
{
    /// <summary>
    /// Shows the software licence agreement (EULA.txt, embedded beside this class).
    /// </summary>
    public class EULAForm : Form
    {
        public EULAForm()
        {
            Text = Resources.Galtarix_VRS_Software_License_Agreement;
            ClientSize = new Size(600, 480);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            // The resource is looked up by this class's namespace plus "EULA.txt"; line feeds
            // become CR LF because a multiline TextBox breaks lines only at CR LF.
            using (Stream stream = typeof(EULAForm).Assembly.GetManifestResourceStream(typeof(EULAForm), "EULA.txt"))
            using (StreamReader reader = new StreamReader(stream))
                text.Text = reader.ReadToEnd().Replace("\n", "\r\n");
            text.Select(0, 0);

            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom, Height = 30 };
            close.Click += delegate { Close(); };
            CancelButton = close;

            // The button is added after the text box, so it is docked first, and the filling text
            // box takes only the space above it.
            Controls.Add(text);
            Controls.Add(close);
        }
    }
}
