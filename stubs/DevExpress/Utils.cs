// Stands in for the DevExpress WinForms suite, namespace DevExpress.Utils: appearance objects, super tooltips
// and the tooltip controller (members only as the product calls them).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Center }

    public enum VertAlignment { Default, Center }

    public enum WordWrap { Default, Wrap, NoWrap }

    /// <summary>
    /// Colours, font and text layout of a control or editor. Setting a colour or the font also switches on
    /// its Use flag. Changed tells the owner to apply the values again.
    /// </summary>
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

    /// <summary>
    /// Holds each control's super tooltip and shows its text through a WinForms ToolTip, unless the control's
    /// ShowToolTips is off.
    /// </summary>
    public class ToolTipController : Component
    {
        private static ToolTipController defaultController;

        // ShowAlways: the tip shows even when its form is not the active one (under Xvfb no form is).
        private readonly ToolTip toolTip = new ToolTip { ShowAlways = true };
        private readonly Dictionary<Control, SuperToolTip> superTips = new Dictionary<Control, SuperToolTip>();

        public static ToolTipController DefaultController
        {
            get
            {
                if (defaultController == null)
                    defaultController = new ToolTipController();
                return defaultController;
            }
        }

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

        /// <summary>Shows the control's super tip again, e.g. after its ShowToolTips changed.</summary>
        internal void Refresh(Control control)
        {
            SuperToolTip superTip = GetSuperTip(control);
            IToolTipSwitch toolTipSwitch = control as IToolTipSwitch;
            bool show = superTip != null && (toolTipSwitch == null || toolTipSwitch.ShowToolTips);
            toolTip.SetToolTip(control, show ? superTip.ToText() : null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
