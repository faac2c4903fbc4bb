// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraEditors.Repository: the editors'
// settings objects, each editor's `Properties`, which a BarEditItem also uses (as `Edit`) to make the editor it
// shows in a ribbon, status bar or menu (members only as the product calls them).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Settings of one editor. Changed tells the editor to apply them again; every setter raises it.
    /// BeginInit/EndInit (called by the designer code) need no work: values apply as they are set.
    /// The events are raised by every editor using these settings (a standalone editor, or each in-place
    /// editor a BarEditItem shows), with that editor as sender.
    /// </summary>
    public abstract class RepositoryItem : ISupportInitialize
    {
        private BorderStyles borderStyle;

        /// <summary>The editor's value is about to change (typing, a pick from the list, a spin); Cancel undoes it.</summary>
        public event ChangingEventHandler EditValueChanging;

        /// <summary>The editor committed a new value (a pick from the list, Enter, leaving the editor).</summary>
        public event EventHandler EditValueChanged;

        public event EventHandler Enter;

        public event EventHandler Leave;

        public event KeyEventHandler KeyDown;

        public event KeyPressEventHandler KeyPress;

        public event KeyEventHandler KeyUp;

        public event MouseEventHandler MouseDown;

        public event MouseEventHandler MouseUp;

        /// <summary>Raised when the editor validates (DoValidate, Enter, leaving it); Cancel keeps the typed text uncommitted.</summary>
        public event CancelEventHandler Validating;

        public string Name { get; set; }

        public object Tag { get; set; }

        protected RepositoryItem()
        {
            Appearance = NewAppearance();
            AppearanceFocused = NewAppearance();
            AppearanceReadOnly = NewAppearance();
        }

        internal event EventHandler Changed;

        public AppearanceObject Appearance { get; }

        /// <summary>Kept, not applied.</summary>
        public AppearanceObject AppearanceFocused { get; }

        /// <summary>Kept, not applied.</summary>
        public AppearanceObject AppearanceReadOnly { get; }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public BorderStyles BorderStyle
        {
            get => borderStyle;
            set { borderStyle = value; OnChanged(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Makes the in-place editor a BarEditItem shows for these settings; null when there is none.</summary>
        internal virtual Control CreateEditor()
        {
            return null;
        }

        /// <summary>Raises EditValueChanging; true when no handler cancelled the change.</summary>
        internal bool RaiseEditValueChanging(object editor, object oldValue, object newValue)
        {
            ChangingEventArgs e = new ChangingEventArgs(oldValue, newValue);
            EditValueChanging?.Invoke(editor, e);
            return !e.Cancel;
        }

        internal void RaiseEditValueChanged(object editor)
        {
            EditValueChanged?.Invoke(editor, EventArgs.Empty);
        }

        internal void RaiseEnter(object editor, EventArgs e)
        {
            Enter?.Invoke(editor, e);
        }

        internal void RaiseLeave(object editor, EventArgs e)
        {
            Leave?.Invoke(editor, e);
        }

        internal void RaiseKeyDown(object editor, KeyEventArgs e)
        {
            KeyDown?.Invoke(editor, e);
        }

        internal void RaiseKeyPress(object editor, KeyPressEventArgs e)
        {
            KeyPress?.Invoke(editor, e);
        }

        internal void RaiseKeyUp(object editor, KeyEventArgs e)
        {
            KeyUp?.Invoke(editor, e);
        }

        internal void RaiseMouseDown(object editor, MouseEventArgs e)
        {
            MouseDown?.Invoke(editor, e);
        }

        internal void RaiseMouseUp(object editor, MouseEventArgs e)
        {
            MouseUp?.Invoke(editor, e);
        }

        internal void RaiseValidating(object editor, CancelEventArgs e)
        {
            Validating?.Invoke(editor, e);
        }

        private AppearanceObject NewAppearance()
        {
            AppearanceObject appearance = new AppearanceObject();
            appearance.Changed += (sender, e) => OnChanged();
            return appearance;
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool readOnly;
        private int maxLength;
        private CharacterCasing characterCasing;

        public bool ReadOnly
        {
            get => readOnly;
            set { readOnly = value; OnChanged(); }
        }

        /// <summary>0 means no limit.</summary>
        public int MaxLength
        {
            get => maxLength;
            set { maxLength = value; OnChanged(); }
        }

        public CharacterCasing CharacterCasing
        {
            get => characterCasing;
            set { characterCasing = value; OnChanged(); }
        }

        /// <summary>Kept, not applied (the text is edited as typed).</summary>
        public FormatInfo EditFormat { get; } = new FormatInfo();

        /// <summary>Kept, not applied.</summary>
        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        internal override Control CreateEditor()
        {
            return new TextEdit(this);
        }
    }

    /// <summary>A text editor with buttons: the combo boxes and the spin editor build on it.</summary>
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;

        /// <summary>Kept; the WinForms control draws its own button.</summary>
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        /// <summary>Standard lets the user type; DisableTextEditor and HideTextEditor allow only picks from the list.</summary>
        public TextEditStyles TextEditStyle
        {
            get => textEditStyle;
            set { textEditStyle = value; OnChanged(); }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection items;
        private HighlightStyle highlightedItemStyle;
        private int dropDownRows = 7;

        public RepositoryItemComboBox()
        {
            items = CreateItemCollection();
        }

        /// <summary>The choices; editors showing them follow every change (once per BeginUpdate/EndUpdate).</summary>
        public ComboBoxItemCollection Items => items;

        /// <summary>Kept, not drawn differently.</summary>
        public HighlightStyle HighlightedItemStyle
        {
            get => highlightedItemStyle;
            set { highlightedItemStyle = value; OnChanged(); }
        }

        /// <summary>How many choices the open list shows before it scrolls.</summary>
        public int DropDownRows
        {
            get => dropDownRows;
            set { dropDownRows = value; OnChanged(); }
        }

        internal virtual ComboBoxItemCollection CreateItemCollection()
        {
            return new ComboBoxItemCollection();
        }

        internal override Control CreateEditor()
        {
            return new ComboBoxEdit(this);
        }
    }

    /// <summary>A combo box of ImageComboBoxItem: the editor's value is the picked item's Value. No typing by default.</summary>
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox()
        {
            TextEditStyle = TextEditStyles.DisableTextEditor;
        }

        public new ImageComboBoxItemCollection Items => (ImageComboBoxItemCollection)base.Items;

        /// <summary>The images the items' ImageIndex refers to; kept, not drawn.</summary>
        public object SmallImages { get; set; }

        internal override ComboBoxItemCollection CreateItemCollection()
        {
            return new ImageComboBoxItemCollection();
        }

        internal override Control CreateEditor()
        {
            return new ImageComboBoxEdit(this);
        }
    }

    /// <summary>A number editor with up/down buttons. MinValue = MaxValue = 0 means no limits.</summary>
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal minValue;
        private decimal maxValue;
        private decimal increment = 1;
        private bool isFloatValue = true;

        public decimal MinValue
        {
            get => minValue;
            set { minValue = value; OnChanged(); }
        }

        public decimal MaxValue
        {
            get => maxValue;
            set { maxValue = value; OnChanged(); }
        }

        public decimal Increment
        {
            get => increment;
            set { increment = value; OnChanged(); }
        }

        /// <summary>False rounds the value to whole numbers.</summary>
        public bool IsFloatValue
        {
            get => isFloatValue;
            set { isFloatValue = value; OnChanged(); }
        }

        internal override Control CreateEditor()
        {
            return new SpinEdit(this);
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = string.Empty;
        private CheckStyles checkStyle;

        /// <summary>The text beside the box.</summary>
        public string Caption
        {
            get => caption;
            set { caption = value ?? string.Empty; OnChanged(); }
        }

        public CheckStyles CheckStyle
        {
            get => checkStyle;
            set { checkStyle = value; OnChanged(); }
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private Color startColor;
        private Color endColor;
        private ProgressViewStyle progressViewStyle;
        private int step = 10;
        private int minimum;
        private int maximum = 100;

        /// <summary>Colour at the bar's left end; Empty gives the system highlight colour.</summary>
        public Color StartColor
        {
            get => startColor;
            set { startColor = value; OnChanged(); }
        }

        /// <summary>Colour at the bar's right end; Empty gives StartColor.</summary>
        public Color EndColor
        {
            get => endColor;
            set { endColor = value; OnChanged(); }
        }

        public ProgressViewStyle ProgressViewStyle
        {
            get => progressViewStyle;
            set { progressViewStyle = value; OnChanged(); }
        }

        /// <summary>Kept, not used: the product sets the position directly.</summary>
        public int Step
        {
            get => step;
            set { step = value; OnChanged(); }
        }

        /// <summary>The position shown as an empty bar.</summary>
        public int Minimum
        {
            get => minimum;
            set { minimum = value; OnChanged(); }
        }

        /// <summary>The position shown as a full bar.</summary>
        public int Maximum
        {
            get => maximum;
            set { maximum = value; OnChanged(); }
        }

        internal override Control CreateEditor()
        {
            return new ProgressBarControl(this);
        }
    }

    /// <summary>The repository items a RibbonControl holds for its BarEditItems.</summary>
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items)
                Add(item);
        }
    }
}
