// Stands in for the DevExpress WinForms suite, namespace DevExpress.Utils: appearance objects, format settings,
// super tooltips and the tooltip controller with its hint balloons (members only as the product calls them).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Center }

    public enum VertAlignment { Default, Top, Center, Bottom }

    public enum WordWrap { Default, Wrap, NoWrap }

    /// <summary>
    /// Colours, font and text layout of a control or editor. Setting a colour or the font also switches on
    /// its Use flag. Changed tells the owner to apply the values again.
    /// </summary>
    /// <summary>A list of images, as an image collection holds them.</summary>
    public class Images : System.Collections.ObjectModel.Collection<System.Drawing.Image>
    {
    }

    public class ImageCollection
    {
        public Images Images { get; } = new Images();
    }

    public class AppearanceObject
    {
        private Color backColor;
        private Color foreColor;
        private Font font;

        public AppearanceObject()
        {
            Options = new AppearanceOptions(this);
            TextOptions = new TextOptions(this);
        }

        internal event EventHandler Changed;

        public AppearanceOptions Options { get; }

        public TextOptions TextOptions { get; }

        public Color BackColor
        {
            get => backColor;
            set { backColor = value; Options.UseBackColor = true; }
        }

        public Color ForeColor
        {
            get => foreColor;
            set { foreColor = value; Options.UseForeColor = true; }
        }

        public Font Font
        {
            get => font;
            set { font = value; Options.UseFont = true; }
        }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Gives the control the colours and font whose Use flag is on.</summary>
        internal void ApplyTo(Control control)
        {
            if (Options.UseBackColor)
                control.BackColor = BackColor;
            if (Options.UseForeColor)
                control.ForeColor = ForeColor;
            if (Options.UseFont && Font != null)
                control.Font = Font;
        }
    }

    public class AppearanceOptions
    {
        private readonly AppearanceObject owner;
        private bool useBackColor;
        private bool useForeColor;
        private bool useFont;
        private bool useTextOptions;

        internal AppearanceOptions(AppearanceObject owner)
        {
            this.owner = owner;
        }

        public bool UseBackColor
        {
            get => useBackColor;
            set { useBackColor = value; owner.OnChanged(); }
        }

        public bool UseForeColor
        {
            get => useForeColor;
            set { useForeColor = value; owner.OnChanged(); }
        }

        public bool UseFont
        {
            get => useFont;
            set { useFont = value; owner.OnChanged(); }
        }

        public bool UseTextOptions
        {
            get => useTextOptions;
            set { useTextOptions = value; owner.OnChanged(); }
        }
    }

    public class TextOptions
    {
        private readonly AppearanceObject owner;
        private HorzAlignment hAlignment;
        private VertAlignment vAlignment;
        private WordWrap wordWrap;

        internal TextOptions(AppearanceObject owner)
        {
            this.owner = owner;
        }

        public HorzAlignment HAlignment
        {
            get => hAlignment;
            set { hAlignment = value; owner.OnChanged(); }
        }

        public VertAlignment VAlignment
        {
            get => vAlignment;
            set { vAlignment = value; owner.OnChanged(); }
        }

        public WordWrap WordWrap
        {
            get => wordWrap;
            set { wordWrap = value; owner.OnChanged(); }
        }
    }

    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>An editor's display or edit format; kept, not applied.</summary>
    public class FormatInfo
    {
        public string FormatString { get; set; } = string.Empty;

        public FormatType FormatType { get; set; }
    }

    // ---------------------------------------------------------------------------------------------------------
    // Super tooltips: a list of title lines, text lines and separators, shown as plain text.

    public abstract class BaseToolTipItem
    {
        /// <summary>The line this item adds to the shown text; null adds none.</summary>
        internal abstract string Line { get; }
    }

    public class ToolTipItem : BaseToolTipItem
    {
        public string Text { get; set; }

        /// <summary>Indent in pixels; kept, not drawn (the tip is shown as plain text).</summary>
        public int LeftIndent { get; set; }

        internal override string Line => string.IsNullOrEmpty(Text) ? null : Text;
    }

    public class ToolTipTitleItem : ToolTipItem
    {
    }

    public class ToolTipSeparatorItem : BaseToolTipItem
    {
        internal override string Line => string.Empty;
    }

    public class ToolTipItemCollection : Collection<BaseToolTipItem>
    {
    }

    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();

        /// <summary>One line per item: titles and texts as written, a separator as an empty line.</summary>
        internal string ToText()
        {
            List<string> lines = new List<string>();
            foreach (BaseToolTipItem item in Items)
            {
                if (item.Line != null)
                    lines.Add(item.Line);
            }
            return string.Join(Environment.NewLine, lines).Trim();
        }
    }

    /// <summary>A control whose tooltips can be switched off (ShowToolTips).</summary>
    internal interface IToolTipSwitch
    {
        bool ShowToolTips { get; }
    }

    public enum ToolTipLocation
    {
        Default, BottomLeft, BottomCenter, BottomRight, TopLeft, TopCenter, TopRight,
        LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom
    }

    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning }

    public enum ToolTipType { Default, Standard, SuperTip }

    /// <summary>What ShowHint shows and where; CreateShowArgs gives one with the controller's settings.</summary>
    public class ToolTipControllerShowEventArgs : EventArgs
    {
        /// <summary>True hides the hint after the controller's AutoPopDelay; false keeps it until HideHint.</summary>
        public bool AutoHide { get; set; } = true;

        /// <summary>Where the hint sits against the point given to ShowHint (Default: below and to the right).</summary>
        public ToolTipLocation ToolTipLocation { get; set; }

        public ToolTipIconType IconType { get; set; }

        public ToolTipType ToolTipType { get; set; }

        /// <summary>The text shown.</summary>
        public string ToolTip { get; set; }

        public string Title { get; set; }

        /// <summary>Shown (as text lines) instead of ToolTip when ToolTipType is SuperTip.</summary>
        public SuperToolTip SuperTip { get; set; }

        public bool Rounded { get; set; }

        public bool ShowBeak { get; set; }

        public object SelectedObject { get; set; }

        public Control SelectedControl { get; set; }
    }

    /// <summary>The tooltip a GetActiveObjectInfo handler gives for the object under the mouse.</summary>
    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text)
        {
            Object = obj;
            Text = text;
        }

        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text)
        {
            Title = title;
        }

        public object Object { get; set; }

        public string Text { get; set; }

        public string Title { get; set; }

        public ToolTipType ToolTipType { get; set; }

        public SuperToolTip SuperTip { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Asks for the tooltip of the point ControlMousePosition (client coordinates of SelectedControl).</summary>
    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point controlMousePosition)
        {
            SelectedControl = control;
            SelectedObject = selectedObject;
            Info = info;
            ControlMousePosition = controlMousePosition;
        }

        public Control SelectedControl { get; }

        public object SelectedObject { get; }

        public Point ControlMousePosition { get; }

        /// <summary>Set by the handler to show a tooltip; left null, no tooltip.</summary>
        public ToolTipControlInfo Info { get; set; }
    }

    /// <summary>
    /// Holds each control's super tooltip and shows its text through a WinForms ToolTip, unless the control's
    /// ShowToolTips is off. ShowHint shows a hint balloon (a small top-most window, HintWindow) at a screen
    /// point; HideHint closes it. Controls that use this controller (a RibbonControl's ToolTipController) ask
    /// GetActiveObjectInfo for the tooltip of the point under the mouse.
    /// </summary>
    public class ToolTipController : Component
    {
        private static ToolTipController defaultController;

        // ShowAlways: the tip shows even when its form is not the active one (under Xvfb no form is).
        private readonly ToolTip toolTip = new ToolTip { ShowAlways = true };
        private readonly Dictionary<Control, SuperToolTip> superTips = new Dictionary<Control, SuperToolTip>();
        private readonly Timer hideTimer = new Timer();
        private HintForm hint;

        public ToolTipController()
        {
            hideTimer.Tick += (sender, e) => HideHint();
        }

        public ToolTipController(IContainer container) : this()
        {
            container?.Add(this);
        }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public static ToolTipController DefaultController
        {
            get
            {
                if (defaultController == null)
                    defaultController = new ToolTipController();
                return defaultController;
            }
        }

        /// <summary>Milliseconds an auto-hiding hint stays.</summary>
        public int AutoPopDelay { get; set; } = 5000;

        public bool Rounded { get; set; }

        public bool ShowBeak { get; set; }

        /// <summary>The hint window now shown by ShowHint, or null: its Text is the hint's text (title first).</summary>
        public Form HintWindow => hint != null && !hint.IsDisposed && hint.Visible ? hint : null;

        public void SetSuperTip(Control control, SuperToolTip superTip)
        {
            if (!superTips.ContainsKey(control))
                control.Disposed += (sender, e) => superTips.Remove(control);
            superTips[control] = superTip;
            Refresh(control);
        }

        public SuperToolTip GetSuperTip(Control control)
        {
            SuperToolTip superTip;
            superTips.TryGetValue(control, out superTip);
            return superTip;
        }

        public ToolTipControllerShowEventArgs CreateShowArgs()
        {
            return new ToolTipControllerShowEventArgs { Rounded = Rounded, ShowBeak = ShowBeak };
        }

        /// <summary>Shows the hint (replacing any shown one) against the screen point, as args.ToolTipLocation says.</summary>
        public void ShowHint(ToolTipControllerShowEventArgs args, Point screenPoint)
        {
            HideHint();
            string text = args.ToolTipType == ToolTipType.SuperTip && args.SuperTip != null
                ? args.SuperTip.ToText()
                : args.ToolTip;
            if (string.IsNullOrEmpty(text) && string.IsNullOrEmpty(args.Title))
                return;

            hint = new HintForm(args.Title, text, args.IconType);
            hint.Location = PlaceHint(hint.Size, screenPoint, args.ToolTipLocation);
            hint.Show();
            if (args.AutoHide)
            {
                hideTimer.Interval = Math.Max(1, AutoPopDelay);
                hideTimer.Start();
            }
        }

        public void ShowHint(string toolTip, Point screenPoint)
        {
            ToolTipControllerShowEventArgs args = CreateShowArgs();
            args.ToolTip = toolTip;
            ShowHint(args, screenPoint);
        }

        public void HideHint()
        {
            hideTimer.Stop();
            if (hint != null)
            {
                hint.Close();
                hint.Dispose();
                hint = null;
            }
        }

        /// <summary>Shows the control's super tip again, e.g. after its ShowToolTips changed.</summary>
        internal void Refresh(Control control)
        {
            SuperToolTip superTip = GetSuperTip(control);
            IToolTipSwitch toolTipSwitch = control as IToolTipSwitch;
            bool show = superTip != null && (toolTipSwitch == null || toolTipSwitch.ShowToolTips);
            toolTip.SetToolTip(control, show ? superTip.ToText() : null);
        }

        /// <summary>Raises GetActiveObjectInfo for a point of the control; the handler's Info, or null.</summary>
        internal ToolTipControlInfo RaiseGetActiveObjectInfo(Control control, object selectedObject, Point controlPoint)
        {
            ToolTipControllerGetActiveObjectInfoEventArgs e =
                new ToolTipControllerGetActiveObjectInfoEventArgs(control, selectedObject, null, controlPoint);
            GetActiveObjectInfo?.Invoke(this, e);
            return e.Info;
        }

        /// <summary>Shows a GetActiveObjectInfo answer as a hint at the screen point.</summary>
        internal void ShowInfo(ToolTipControlInfo info, Point screenPoint)
        {
            ToolTipControllerShowEventArgs args = CreateShowArgs();
            args.ToolTip = info.Text;
            args.Title = info.Title;
            args.ToolTipType = info.ToolTipType;
            args.SuperTip = info.SuperTip;
            args.SelectedObject = info.Object;
            ShowHint(args, screenPoint);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                HideHint();
                hideTimer.Dispose();
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        private static Point PlaceHint(Size size, Point point, ToolTipLocation location)
        {
            switch (location)
            {
                case ToolTipLocation.BottomLeft: return new Point(point.X - size.Width, point.Y);
                case ToolTipLocation.BottomCenter: return new Point(point.X - size.Width / 2, point.Y);
                case ToolTipLocation.TopLeft: return new Point(point.X - size.Width, point.Y - size.Height);
                case ToolTipLocation.TopCenter: return new Point(point.X - size.Width / 2, point.Y - size.Height);
                case ToolTipLocation.TopRight: return new Point(point.X, point.Y - size.Height);
                case ToolTipLocation.LeftTop: return new Point(point.X - size.Width, point.Y - size.Height);
                case ToolTipLocation.LeftCenter: return new Point(point.X - size.Width, point.Y - size.Height / 2);
                case ToolTipLocation.LeftBottom: return new Point(point.X - size.Width, point.Y);
                case ToolTipLocation.RightTop: return new Point(point.X, point.Y - size.Height);
                case ToolTipLocation.RightCenter: return new Point(point.X, point.Y - size.Height / 2);
                case ToolTipLocation.RightBottom: return new Point(point.X, point.Y);
                default: return point;
            }
        }

        /// <summary>
        /// The hint balloon: a borderless top-most window that does not take the focus, with the icon, the title
        /// in bold and the text. Its Text is the title and the text, one per line.
        /// </summary>
        private class HintForm : Form
        {
            private const int Pad = 6;
            private readonly string title;
            private readonly string body;
            private readonly Icon icon;

            public HintForm(string title, string body, ToolTipIconType iconType)
            {
                this.title = title ?? string.Empty;
                this.body = body ?? string.Empty;
                icon = IconOf(iconType);
                Name = "ToolTipHint";
                Text = string.IsNullOrEmpty(this.title) ? this.body : this.title + Environment.NewLine + this.body;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                BackColor = SystemColors.Info;
                ForeColor = SystemColors.InfoText;
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
                ClientSize = Measure();
            }

            protected override bool ShowWithoutActivation => true;

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                int x = Pad;
                if (icon != null)
                {
                    e.Graphics.DrawIcon(icon, new Rectangle(Pad, Pad, 16, 16));
                    x += 16 + Pad;
                }
                int y = Pad;
                if (title.Length > 0)
                {
                    using (Font bold = new Font(Font, FontStyle.Bold))
                    {
                        TextRenderer.DrawText(e.Graphics, title, bold, new Point(x, y), ForeColor);
                        y += TextRenderer.MeasureText(title, bold).Height + 2;
                    }
                }
                TextRenderer.DrawText(e.Graphics, body, Font, new Rectangle(x, y, ClientSize.Width - x - Pad, ClientSize.Height - y),
                    ForeColor, TextFormatFlags.WordBreak);
                e.Graphics.DrawRectangle(SystemPens.WindowFrame, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }

            private Size Measure()
            {
                Size text = TextRenderer.MeasureText(body, Font, new Size(320, 0), TextFormatFlags.WordBreak);
                int width = text.Width;
                int height = text.Height;
                if (title.Length > 0)
                {
                    using (Font bold = new Font(Font, FontStyle.Bold))
                    {
                        Size titleSize = TextRenderer.MeasureText(title, bold);
                        width = Math.Max(width, titleSize.Width);
                        height += titleSize.Height + 2;
                    }
                }
                int iconWidth = icon != null ? 16 + Pad : 0;
                return new Size(width + iconWidth + 2 * Pad, Math.Max(height, icon != null ? 16 : 0) + 2 * Pad);
            }

            private static Icon IconOf(ToolTipIconType iconType)
            {
                switch (iconType)
                {
                    case ToolTipIconType.Application: return SystemIcons.Application;
                    case ToolTipIconType.Asterisk: return SystemIcons.Asterisk;
                    case ToolTipIconType.Error: return SystemIcons.Error;
                    case ToolTipIconType.Exclamation: return SystemIcons.Exclamation;
                    case ToolTipIconType.Hand: return SystemIcons.Hand;
                    case ToolTipIconType.Information: return SystemIcons.Information;
                    case ToolTipIconType.Question: return SystemIcons.Question;
                    case ToolTipIconType.Warning: return SystemIcons.Warning;
                    default: return null;
                }
            }
        }
    }
}
