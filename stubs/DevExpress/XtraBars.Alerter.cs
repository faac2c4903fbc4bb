// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraBars.Alerter: the alert (toast) control
// (members only as the product calls them). Each alert is a small top-most window at the bottom right of the
// screen that does not take the focus and closes itself after AutoFormDelay.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Alerter
{
    public delegate void AlertButtonClickEventHandler(object sender, AlertButtonClickEventArgs e);

    public delegate void AlertFormEventHandler(object sender, AlertFormEventArgs e);

    public class AlertButtonImageOptions
    {
        public Image Image { get; set; }
    }

    /// <summary>A button on every alert of its AlertControl: its image (or, without one, its Hint) and Hint as tooltip.</summary>
    public class AlertButton
    {
        public string Name { get; set; }

        public string Hint { get; set; }

        public AlertButtonImageOptions ImageOptions { get; } = new AlertButtonImageOptions();

        public override string ToString()
        {
            return Name;
        }
    }

    public class AlertButtonCollection : Collection<AlertButton>
    {
    }

    /// <summary>What one alert shows, as passed to Show (tags and all).</summary>
    public class AlertInfo
    {
        public AlertInfo(string caption, string text)
        {
            Caption = caption;
            Text = text;
        }

        public string Caption { get; set; }

        public string Text { get; set; }

        public string HotTrackedText { get; set; }

        public Image Image { get; set; }
    }

    public class AlertFormEventArgs : EventArgs
    {
        public AlertFormEventArgs(AlertForm alertForm)
        {
            AlertForm = alertForm;
        }

        public AlertForm AlertForm { get; }
    }

    public class AlertButtonClickEventArgs : EventArgs
    {
        public AlertButtonClickEventArgs(AlertButton button, AlertInfo info, AlertForm alertForm)
        {
            Button = button;
            Info = info;
            AlertForm = alertForm;
        }

        public AlertButton Button { get; }

        public string ButtonName => Button.Name;

        public AlertInfo Info { get; }

        public AlertForm AlertForm { get; }
    }

    /// <summary>
    /// Shows alerts. Show makes an AlertForm, raises BeforeFormShow (the handler may resize it), then shows it
    /// at the bottom right of the owner's screen, above any alerts still open (AlertFormList). A click on one
    /// of its buttons raises ButtonClick; the form closes itself after AutoFormDelay milliseconds.
    /// </summary>
    public class AlertControl : Component
    {
        private readonly List<AlertForm> forms = new List<AlertForm>();

        public AlertControl()
        {
            AlertFormList = forms.AsReadOnly();
        }

        public AlertControl(IContainer container) : this()
        {
            container?.Add(this);
        }

        public event AlertButtonClickEventHandler ButtonClick;

        public event AlertFormEventHandler BeforeFormShow;

        /// <summary>Milliseconds an alert stays open; 0 or less keeps it open until closed.</summary>
        public int AutoFormDelay { get; set; } = 7000;

        /// <summary>Caption and text may hold simple tags: &lt;b&gt; makes the line bold, &lt;br&gt; breaks it, others are dropped.</summary>
        public bool AllowHtmlText { get; set; }

        public AlertButtonCollection Buttons { get; } = new AlertButtonCollection();

        /// <summary>The alerts open now, oldest first.</summary>
        public ReadOnlyCollection<AlertForm> AlertFormList { get; }

        public void Show(Form owner, string caption, string text, string hotTrackedText, Image image)
        {
            AlertInfo info = new AlertInfo(caption, text) { HotTrackedText = hotTrackedText, Image = image };
            AlertForm form = new AlertForm(this, info);
            BeforeFormShow?.Invoke(this, new AlertFormEventArgs(form));

            Screen screen = owner != null ? Screen.FromControl(owner) : Screen.PrimaryScreen;
            Rectangle area = screen.WorkingArea;
            int bottom = area.Bottom;
            foreach (AlertForm open in forms)
                bottom = Math.Min(bottom, open.Top);
            form.Location = new Point(area.Right - form.Width - 4, bottom - form.Height - 4);

            forms.Add(form);
            form.FormClosed += (sender, e) => forms.Remove(form);
            form.Show();
        }

        internal void RaiseButtonClick(AlertForm form, AlertButton button)
        {
            ButtonClick?.Invoke(this, new AlertButtonClickEventArgs(button, form.Info, form));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (AlertForm form in new List<AlertForm>(forms))
                    form.Close();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// One alert: image on the left, the caption and a close button on top, the text, and a row of the
    /// control's buttons (each a WinForms Button named after its AlertButton). It does not take the focus.
    /// </summary>
    public class AlertForm : Form
    {
        private readonly AlertControl control;
        private readonly Timer closeTimer = new Timer();
        private readonly ToolTip toolTip = new ToolTip { ShowAlways = true };

        public AlertForm(AlertControl control, AlertInfo info)
        {
            this.control = control;
            Info = info;

            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = SystemColors.Window;
            Padding = new Padding(6);
            Size = new Size(300, 100);

            // Docked last to first: the picture takes the left edge, then caption row, button row, text.
            Label text = new Label { Name = "Text", Dock = DockStyle.Fill, Padding = new Padding(2, 4, 2, 0) };
            SetText(text, info.Text, false);
            FlowLayoutPanel buttonRow = new FlowLayoutPanel
            {
                Name = "Buttons", Dock = DockStyle.Bottom, Height = 30, FlowDirection = FlowDirection.RightToLeft
            };
            foreach (AlertButton alertButton in control.Buttons)
            {
                Button button = CreateButton(alertButton);
                buttonRow.Controls.Add(button);
                buttonRow.Height = Math.Max(buttonRow.Height, button.Height + 6);
            }
            Panel captionRow = new Panel { Name = "CaptionRow", Dock = DockStyle.Top, Height = 20 };
            Label caption = new Label { Name = "Caption", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            SetText(caption, info.Caption, true);
            Label close = new Label
            {
                Name = "Close", Text = "\u00d7", Dock = DockStyle.Right, Width = 20,
                TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand
            };
            close.Click += (sender, e) => Close();
            captionRow.Controls.Add(caption);
            captionRow.Controls.Add(close);
            PictureBox picture = new PictureBox { Name = "Image", Dock = DockStyle.Left, Width = 42, Image = info.Image };

            Controls.Add(text);
            Controls.Add(buttonRow);
            Controls.Add(captionRow);
            Controls.Add(picture);

            closeTimer.Interval = Math.Max(1, control.AutoFormDelay);
            closeTimer.Tick += (sender, e) => Close();
        }

        public AlertInfo Info { get; }

        public AlertControl AlertControl => control;

        /// <summary>Presses the button whose AlertButton has this Name, as a click does; false when there is none.</summary>
        public bool PerformButtonClick(string name)
        {
            foreach (AlertButton button in control.Buttons)
            {
                if (button.Name == name)
                {
                    control.RaiseButtonClick(this, button);
                    return true;
                }
            }
            return false;
        }

        protected override bool ShowWithoutActivation => true;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (control.AutoFormDelay > 0)
                closeTimer.Start();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                closeTimer.Dispose();
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        private Button CreateButton(AlertButton alertButton)
        {
            Image image = alertButton.ImageOptions.Image;
            Button button = new Button { Name = alertButton.Name, TabStop = false, Image = image };
            if (image != null)
                button.Size = new Size(image.Width + 10, image.Height + 10);
            else
            {
                button.Text = string.IsNullOrEmpty(alertButton.Hint) ? alertButton.Name : alertButton.Hint;
                button.AutoSize = true;
            }
            toolTip.SetToolTip(button, alertButton.Hint);
            button.Click += (sender, e) => control.RaiseButtonClick(this, alertButton);
            return button;
        }

        /// <summary>Shows the text; with AllowHtmlText its tags are applied (bold) and removed.</summary>
        private void SetText(Label label, string value, bool isCaption)
        {
            value = value ?? string.Empty;
            bool bold = isCaption;
            if (control.AllowHtmlText)
            {
                bold = Regex.IsMatch(value, "<b>", RegexOptions.IgnoreCase);
                value = Regex.Replace(value, "<br\\s*/?>", Environment.NewLine, RegexOptions.IgnoreCase);
                value = Regex.Replace(value, "<[^>]*>", string.Empty);
            }
            label.Text = value;
            if (bold)
                label.Font = new Font(Font, FontStyle.Bold);
        }
    }
}
