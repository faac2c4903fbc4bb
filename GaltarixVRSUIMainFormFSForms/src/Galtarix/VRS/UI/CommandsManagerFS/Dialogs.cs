/*
 * Defines two modal dialogs built entirely in code. ScannerSelectionDialog lists the scanner names
 * it is given and preselects the current one, else the first. After ShowDialog, its caller reads
 * the choice from SelectedScanner. VrsImageSettingsDialog shows a checkbox for ScanSettings'
 * VRSProcessing beside a sample picture loaded from CurrentImagePath. It writes the checkbox back
 * only when OK is clicked. Both close through their buttons' DialogResult and their AcceptButton
 * and CancelButton.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Galtarix.VRS.UI.ScanManagerFS;

namespace Galtarix.VRS.UI.CommandsManagerFS
{
    /// <summary>The list of installed scanners to choose the console's scanner from.</summary>
    public class ScannerSelectionDialog : Form
    {
        private readonly ListBox m_list = new ListBox();

        public ScannerSelectionDialog(IList<string> scanners, string current)
        {
            Text = "Select Scanner";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 260);

            Label label = new Label { Text = "Scanners installed on this computer:", Location = new Point(12, 12), AutoSize = true };
            m_list.SetBounds(12, 36, 356, 172);
            m_list.Name = "listBoxScanners";
            foreach (string scanner in scanners)
                m_list.Items.Add(scanner);
            // FindStringExact gives -1 for a name not in the list. A current scanner that is not
            // installed then falls back to the first entry, or to no selection when the list is
            // empty.
            int index = current == null ? -1 : m_list.FindStringExact(current);
            m_list.SelectedIndex = index >= 0 ? index : (m_list.Items.Count > 0 ? 0 : -1);
            // Double-clicking an entry closes with OK just as the OK button does; with nothing
            // selected the double-click is ignored.
            m_list.DoubleClick += (s, e) => { if (m_list.SelectedIndex >= 0) { DialogResult = DialogResult.OK; Close(); } };

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Name = "buttonOK" };
            ok.SetBounds(212, 220, 75, 26);
            // With an empty list OK is disabled, so the dialog can only be cancelled.
            ok.Enabled = m_list.Items.Count > 0;
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Name = "buttonCancel" };
            cancel.SetBounds(293, 220, 75, 26);
            Controls.AddRange(new Control[] { label, m_list, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The scanner chosen; null when none is.</summary>
        public string SelectedScanner
        {
            get { return m_list.SelectedItem as string; }
            set
            {
                // A null or unlisted name sets index -1, which clears the selection, so the getter
                // then returns null.
                int index = value == null ? -1 : m_list.FindStringExact(value);
                m_list.SelectedIndex = index;
            }
        }
    }

    /// <summary>
    /// The VRS image settings of the scans: VRS processing on or off, with the current page's
    /// image (the one the ribbon remembered) as the sample.
    /// </summary>
    public class VrsImageSettingsDialog : Form
    {
        private readonly ScanSettings m_settings;
        private readonly CheckBox m_processing = new CheckBox();
        private readonly PictureBox m_sample = new PictureBox();

        public VrsImageSettingsDialog(ScanSettings settings)
        {
            m_settings = settings;
            Text = "VRS Image Quality Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 340);

            m_processing.Text = "VRS image processing (adjusts and cleans up every scanned page)";
            m_processing.Name = "checkBoxVrsProcessing";
            m_processing.SetBounds(12, 12, 396, 24);
            // The checkbox starts from the setting's value and can be changed only when both that
            // setting and the settings as a whole are enabled.
            m_processing.Checked = settings.VRSProcessing.Value;
            m_processing.Enabled = settings.VRSProcessing.Enabled && settings.Enabled;

            m_sample.SetBounds(12, 44, 396, 250);
            m_sample.BorderStyle = BorderStyle.FixedSingle;
            m_sample.SizeMode = PictureBoxSizeMode.Zoom;
            m_sample.Name = "pictureBoxSample";
            string path = settings.CurrentImagePath;
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                try
                {
                    // The file is read into memory and the image is copied into a new Bitmap. The
                    // picture box then keeps no stream or file open once these using blocks
                    // dispose them.
                    using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path)))
                    using (Image image = Image.FromStream(stream))
                        m_sample.Image = new Bitmap(image);
                }
                catch (Exception)
                {
                    // An unreadable or non-image file just leaves the sample empty.
                    m_sample.Image = null;
                }
            }

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Name = "buttonOK" };
            ok.SetBounds(252, 304, 75, 26);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Name = "buttonCancel" };
            cancel.SetBounds(333, 304, 75, 26);
            // The setting is written only on OK; Cancel or closing the window leaves it unchanged.
            ok.Click += (s, e) => m_settings.SetSetting(ScanSettingsId.VRSProcessing, m_processing.Checked);
            Controls.AddRange(new Control[] { m_processing, m_sample, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void Dispose(bool disposing)
        {
            // The sample bitmap was made by this dialog, so it is disposed along with it.
            if (disposing && m_sample.Image != null)
                m_sample.Image.Dispose();
            base.Dispose(disposing);
        }
    }
}
