/*
 * Builds a fixed-size dialog with two number boxes from 0 to 100 and OK and Cancel buttons. The
 * caller shows the dialog and reads Warning and Critical afterwards, and the buttons' DialogResult
 * values tell which button closed it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Galtarix.VRS.Administration.Console.DeviceHealth
{
    /// <summary>
    /// Asks for the warning and critical thresholds (0 to 100) of one device health component.
    /// </summary>
    public class ConfigureDeviceHealthThresholds : Form
    {
        private readonly NumericUpDown m_warning = new NumericUpDown();
        private readonly NumericUpDown m_critical = new NumericUpDown();

        /// <summary>
        /// The critical value comes before the warning value in the parameters, while the warning
        /// row is placed first, at the top.
        /// </summary>
        public ConfigureDeviceHealthThresholds(string title, int critical, int warning)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 120);

            AddRow("Warning:", m_warning, warning, 12);
            AddRow("Critical:", m_critical, critical, 44);

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(92, 84), Size = new Size(75, 25) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(173, 84), Size = new Size(75, 25) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Lays out one label and box at the given top; the label sits 3 pixels lower so its text
        /// lines up with the box.
        /// </summary>
        private void AddRow(string label, NumericUpDown box, int value, int top)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), Size = new Size(100, 20) });
            box.Location = new Point(120, top);
            box.Size = new Size(128, 22);
            // Minimum and Maximum are set before Value, and Value is clamped, because
            // NumericUpDown throws when Value is outside its range; 150 becomes 100 and -5 becomes
            // 0.
            box.Minimum = 0;
            box.Maximum = 100;
            box.Value = System.Math.Max(0, System.Math.Min(100, value));
            Controls.Add(box);
        }

        public int Warning
        {
            get { return (int)m_warning.Value; }
        }

        public int Critical
        {
            get { return (int)m_critical.Value; }
        }
    }
}
