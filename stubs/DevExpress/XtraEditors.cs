// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraEditors: the editors and containers
// (members only as the product calls them). Each derives from the nearest WinForms control, so it is drawn
// and usable as that control; an editor's settings live in its `Properties` and apply as they are set.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>How the highlighted entry of an open combo box list is drawn; kept, not drawn differently.</summary>
    public enum HighlightStyle { Default, Standard, Skinned }

    /// <summary>
    /// An editor that a BarEditItem shows in place (TextEdit, ComboBoxEdit, ImageComboBoxEdit, SpinEdit,
    /// ProgressBarControl). ShowValue shows a value set from code without raising any event; ValueCommitted
    /// follows a value the user committed, after the repository item's EditValueChanging let it through.
    /// </summary>
    internal interface IBarEditor
    {
        object EditValue { get; }

        void ShowValue(object value);

        event EventHandler ValueCommitted;
    }

    /// <summary>Compares editor values: equal objects, or numbers of any type with the same value.</summary>
    internal static class EditValues
    {
        public static bool Same(object a, object b)
        {
            if (Equals(a, b))
                return true;
            decimal x, y;
            return TryNumber(a, out x) && TryNumber(b, out y) && x == y;
        }

        public static bool TryNumber(object value, out decimal number)
        {
            number = 0;
            if (value == null || value is string || value is bool || value is char || value is Enum)
                return false;
            IConvertible convertible = value as IConvertible;
            if (convertible == null)
                return false;
            try
            {
                number = convertible.ToDecimal(null);
                return true;
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is OverflowException || ex is FormatException)
            {
                return false;
            }
        }
    }

    /// <summary>A form whose Appearance colours apply when their Use flag is on.</summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance.Changed += (sender, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>
        /// F1 asks the form for help, as the focused control's unhandled help request reaches its form under
        /// Windows (Mono gives it to that control alone).
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                OnHelpRequested(new HelpEventArgs(MousePosition));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    public class XtraUserControl : UserControl
    {
    }

    /// <summary>
    /// A label. Appearance colours and font apply when their Use flag is on; with UseTextOptions its
    /// HAlignment and VAlignment place the text.
    /// </summary>
    public class LabelControl : Label
    {
        public LabelControl()
        {
            Appearance.Changed += (sender, e) => ApplyAppearance();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>As in the suite, an appearance colour that has been set wins over the control's own.</summary>
        public override Color ForeColor
        {
            get { return Appearance.Options.UseForeColor ? Appearance.ForeColor : base.ForeColor; }
            set { base.ForeColor = value; }
        }

        private void ApplyAppearance()
        {
            Appearance.ApplyTo(this);
            if (!Appearance.Options.UseTextOptions)
                return;
            TextOptions options = Appearance.TextOptions;
            int column = options.HAlignment == HorzAlignment.Center ? 1 : 0;
            int row = options.VAlignment == VertAlignment.Center ? 1 : options.VAlignment == VertAlignment.Bottom ? 2 : 0;
            ContentAlignment[,] alignments =
            {
                { ContentAlignment.TopLeft, ContentAlignment.TopCenter },
                { ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter },
                { ContentAlignment.BottomLeft, ContentAlignment.BottomCenter },
            };
            TextAlign = alignments[row, column];
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A group box; its Text is the caption.</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance.Changed += (sender, e) => Appearance.ApplyTo(this);
        }

        /// <summary>Colours and font apply to the button; text options are kept.</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>
    /// A text box. Properties.ReadOnly, MaxLength (0 = no limit) and CharacterCasing apply to it, as do the
    /// colours and font of Properties.Appearance and its centred horizontal alignment. Typing raises
    /// Properties.EditValueChanging (Cancel undoes the keystroke); Enter, validation or leaving the box
    /// commits the text (Properties.EditValueChanged). Enter, Leave, key and mouse events are passed on to
    /// Properties with this editor as sender.
    /// </summary>
    public class TextEdit : TextBox, IToolTipSwitch, IBarEditor
    {
        private readonly RepositoryItemTextEdit properties;
        private bool showToolTips = true;
        private int silent;
        private string acceptedText = string.Empty;
        private bool typed;

        public TextEdit() : this(new RepositoryItemTextEdit())
        {
        }

        /// <summary>An editor using shared settings (a BarEditItem's repository item).</summary>
        internal TextEdit(RepositoryItemTextEdit properties)
        {
            this.properties = properties;
            properties.Changed += Properties_Changed;
            ApplyProperties();
        }

        public event EventHandler ValueCommitted;

        public RepositoryItemTextEdit Properties => properties;

        /// <summary>Off hides the control's super tip.</summary>
        public bool ShowToolTips
        {
            get => showToolTips;
            set { showToolTips = value; ToolTipController.DefaultController.Refresh(this); }
        }

        object IBarEditor.EditValue => Text;

        void IBarEditor.ShowValue(object value)
        {
            silent++;
            try
            {
                Text = value?.ToString() ?? string.Empty;
                acceptedText = Text;
                typed = false;
            }
            finally
            {
                silent--;
            }
        }

        /// <summary>Raises Properties.Validating; unless cancelled, commits the text. True when not cancelled.</summary>
        public bool DoValidate()
        {
            CancelEventArgs e = new CancelEventArgs();
            OnValidating(e);
            return !e.Cancel;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (silent > 0 || Text == acceptedText)
                return;
            if (properties.RaiseEditValueChanging(this, acceptedText, Text))
            {
                acceptedText = Text;
                typed = true;
                return;
            }
            silent++;
            try
            {
                Text = acceptedText;
                SelectionStart = Text.Length;
            }
            finally
            {
                silent--;
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            properties.RaiseValidating(this, e);
            if (!e.Cancel)
                Commit();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            properties.RaiseEnter(this, e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            properties.RaiseLeave(this, e);
            Commit();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            properties.RaiseKeyDown(this, e);
            if (e.KeyCode == Keys.Enter && !e.Handled)
                DoValidate();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            properties.RaiseKeyPress(this, e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            properties.RaiseKeyUp(this, e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            properties.RaiseMouseDown(this, e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            properties.RaiseMouseUp(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                properties.Changed -= Properties_Changed;
            base.Dispose(disposing);
        }

        /// <summary>Commits text typed since the value was last shown or committed.</summary>
        private void Commit()
        {
            if (!typed)
                return;
            typed = false;
            properties.RaiseEditValueChanged(this);
            ValueCommitted?.Invoke(this, EventArgs.Empty);
        }

        private void Properties_Changed(object sender, EventArgs e)
        {
            ApplyProperties();
        }

        private void ApplyProperties()
        {
            ReadOnly = Properties.ReadOnly;
            MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            CharacterCasing = Properties.CharacterCasing;

            AppearanceObject appearance = Properties.Appearance;
            appearance.ApplyTo(this);
            bool centred = appearance.Options.UseTextOptions && appearance.TextOptions.HAlignment == HorzAlignment.Center;
            TextAlign = centred ? HorizontalAlignment.Center : HorizontalAlignment.Left;
        }
    }

    /// <summary>
    /// A check box whose text is Properties.Caption. A user click raises Click while Checked still holds the
    /// old state. With no Click handler attached the box then toggles (raising CheckedChanged); with one
    /// attached, the handler decides and sets Checked itself if it wants a change.
    /// </summary>
    public class CheckEdit : CheckBox, IToolTipSwitch
    {
        private bool showToolTips = true;

        public CheckEdit()
        {
            AutoCheck = false;
            Properties.Changed += (sender, e) => ApplyProperties();
        }

        /// <summary>Raised on a user click, before any toggle. Hides Control.Click so that it can be counted.</summary>
        public new event EventHandler Click;

        public RepositoryItemCheckEdit Properties { get; } = new RepositoryItemCheckEdit();

        /// <summary>Off hides the control's super tip.</summary>
        public bool ShowToolTips
        {
            get => showToolTips;
            set { showToolTips = value; ToolTipController.DefaultController.Refresh(this); }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Click != null)
                Click(this, e);
            else
                Checked = !Checked;
        }

        private void ApplyProperties()
        {
            Text = Properties.Caption;
            Properties.Appearance.ApplyTo(this);
        }
    }

    /// <summary>
    /// A bar that draws itself: Position, clamped to Properties.Minimum..Maximum (0..100 unless set), fills
    /// from the left with a gradient from Properties.StartColor to EndColor, over
    /// Properties.Appearance.BackColor, inside a sunken border. In a BarEditItem the item's EditValue is the
    /// position.
    /// </summary>
    public class ProgressBarControl : Control, IBarEditor
    {
        private readonly RepositoryItemProgressBar properties;
        private int position;

        public ProgressBarControl() : this(new RepositoryItemProgressBar())
        {
        }

        /// <summary>A bar using shared settings (a BarEditItem's repository item).</summary>
        internal ProgressBarControl(RepositoryItemProgressBar properties)
        {
            this.properties = properties;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            properties.Changed += Properties_Changed;
        }

        /// <summary>A progress bar is never edited by the user, so it never commits a value.</summary>
        event EventHandler IBarEditor.ValueCommitted
        {
            add { }
            remove { }
        }

        public RepositoryItemProgressBar Properties => properties;

        public int Position
        {
            get => position;
            set { position = Math.Max(properties.Minimum, Math.Min(properties.Maximum, value)); Invalidate(); }
        }

        /// <summary>Set and read through ToolTipController.DefaultController.</summary>
        public SuperToolTip SuperTip
        {
            get => ToolTipController.DefaultController.GetSuperTip(this);
            set => ToolTipController.DefaultController.SetSuperTip(this, value);
        }

        protected override Size DefaultSize => new Size(100, 18);

        object IBarEditor.EditValue => Position;

        void IBarEditor.ShowValue(object value)
        {
            decimal number;
            Position = EditValues.TryNumber(value, out number) ? (int)Math.Round(number) : properties.Minimum;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                properties.Changed -= Properties_Changed;
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            Rectangle bounds = ClientRectangle;

            AppearanceObject appearance = Properties.Appearance;
            Color back = appearance.Options.UseBackColor ? appearance.BackColor : SystemColors.Window;
            using (Brush brush = new SolidBrush(back))
                graphics.FillRectangle(brush, bounds);

            Rectangle inside = Rectangle.Inflate(bounds, -2, -2);
            int range = properties.Maximum - properties.Minimum;
            int filled = Position - properties.Minimum;
            int barWidth = range > 0 ? (int)((long)inside.Width * filled / range) : (filled >= 0 && Position > 0 ? inside.Width : 0);
            if (barWidth > 0 && inside.Height > 0)
            {
                Rectangle bar = new Rectangle(inside.X, inside.Y, barWidth, inside.Height);
                // A colour with no opacity (Empty, or the designer's Transparent) counts as not given.
                Color start = Properties.StartColor.A == 0 ? SystemColors.Highlight : Properties.StartColor;
                Color end = Properties.EndColor.A == 0 ? start : Properties.EndColor;
                using (Brush brush = new LinearGradientBrush(bar, start, end, LinearGradientMode.Horizontal))
                    graphics.FillRectangle(brush, bar);
            }

            ControlPaint.DrawBorder3D(graphics, bounds, Border3DStyle.Sunken);
        }

        private void Properties_Changed(object sender, EventArgs e)
        {
            Position = position;
        }
    }
}
