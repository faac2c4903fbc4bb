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
    public class XtraUserControl : UserControl
    {
    }

    public class LabelControl : Label
    {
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
    /// colours and font of Properties.Appearance and its centred horizontal alignment.
    /// </summary>
    public class TextEdit : TextBox, IToolTipSwitch
    {
        private bool showToolTips = true;

        public TextEdit()
        {
            Properties.Changed += (sender, e) => ApplyProperties();
        }

        public RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();

        /// <summary>Off hides the control's super tip.</summary>
        public bool ShowToolTips
        {
            get => showToolTips;
            set { showToolTips = value; ToolTipController.DefaultController.Refresh(this); }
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
    /// A bar that draws itself: Position 0..100 (clamped) fills from the left with a gradient from
    /// Properties.StartColor to EndColor, over Properties.Appearance.BackColor, inside a sunken border.
    /// </summary>
    public class ProgressBarControl : Control
    {
        private int position;

        public ProgressBarControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            Properties.Changed += (sender, e) => Invalidate();
        }

        public RepositoryItemProgressBar Properties { get; } = new RepositoryItemProgressBar();

        public int Position
        {
            get => position;
            set { position = Math.Max(0, Math.Min(100, value)); Invalidate(); }
        }

        /// <summary>Set and read through ToolTipController.DefaultController.</summary>
        public SuperToolTip SuperTip
        {
            get => ToolTipController.DefaultController.GetSuperTip(this);
            set => ToolTipController.DefaultController.SetSuperTip(this, value);
        }

        protected override Size DefaultSize => new Size(100, 18);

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
            int barWidth = inside.Width * Position / 100;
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
    }
}
