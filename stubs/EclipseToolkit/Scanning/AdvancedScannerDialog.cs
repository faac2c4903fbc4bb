// Stand-in for a scanner driver's advanced settings dialog (what the scan console opens through
// VscScanManager.ShowAdvancedScannerDialog): a small modal form with the device's name, its device
// list entry, its hopper and its capabilities, with OK and Cancel. The simulated device has no
// settings beyond those the console sets, so nothing here changes it.
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.ScannerSetting;

namespace Galtarix.Eclipse.Toolkit.Scanning
{
    public sealed class AdvancedScannerDialog : Form
    {
        public AdvancedScannerDialog(SimulatedScanner scanner)
        {
            if (scanner == null)
                throw new ArgumentNullException("scanner");
            Text = scanner.Name + " - Advanced Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 360);

            NameLabel = new Label
            {
                Name = "labelScannerName",
                Text = scanner.Name,
                Font = new Font(Font, FontStyle.Bold),
                Location = new Point(12, 12),
                Size = new Size(456, 20),
            };
            DetailsBox = new TextBox
            {
                Name = "textBoxCapabilities",
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Location = new Point(12, 38),
                Size = new Size(456, 276),
                Lines = Describe(scanner),
            };
            var ok = new Button { Name = "buttonOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(312, 324), Size = new Size(75, 25) };
            var cancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(393, 324), Size = new Size(75, 25) };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { NameLabel, DetailsBox, ok, cancel });
            ActiveControl = ok;   // not the text box, which would open with all its text selected
        }

        public Label NameLabel { get; private set; }

        public TextBox DetailsBox { get; private set; }

        private static string[] Describe(SimulatedScanner scanner)
        {
            ScannerInfo info = scanner.Info;
            ScannerCapabilities caps = scanner.Capabilities;
            var text = new StringBuilder();
            text.AppendLine("Manufacturer: " + info.Manufacturer);
            text.AppendLine("Driver: " + info.Driver + (info.Installed ? " (installed)" : " (not installed)"));
            text.AppendLine("VRS certified: " + (info.Certified ? "yes" : "no") + ", VRS support type " + info.VrsSupportType);
            text.AppendLine("Hopper: " + scanner.HopperFolder + " (" + scanner.HopperFiles().Count + " sheet files)");
            text.AppendLine();
            text.AppendLine("Colour modes: " + string.Join(", ", caps.ColorModes.Select(m => ToolkitManager.GetEnumString(m))));
            text.AppendLine("Resolutions (dpi): " + string.Join(", ", caps.Resolutions));
            foreach (Feeder feeder in caps.Feeders)
            {
                SizeF max = caps.MaxArea(feeder);
                text.AppendLine();
                text.AppendLine(ToolkitManager.GetEnumString(feeder) + string.Format(" (up to {0:0.##} x {1:0.##} in)", max.Width, max.Height));
                text.AppendLine("  Sides: " + string.Join(", ", caps.SidesFor(feeder).Select(s => ToolkitManager.GetEnumString(s))));
                text.AppendLine("  Long paper: " + (caps.LongPaperFor(feeder)
                    ? string.Format("yes (up to {0} in)", ScannerCapabilities.LongPaperMaxLength) : "no"));
                text.AppendLine("  Paper: " + string.Join(", ", caps.PapersFor(feeder).Select(p =>
                    p.Size == PaperSize.None ? "sheet size" : p.Size + (p.Orientation == PaperOrientation.Landscape ? " landscape" : ""))));
            }
            return text.ToString().Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
        }
    }
}
