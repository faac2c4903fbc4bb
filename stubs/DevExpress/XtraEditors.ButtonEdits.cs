// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraEditors: the button editors, i.e. the
// combo boxes and the spin editor (members only as the product calls them). Each derives from the nearest
// WinForms control; its settings live in `Properties`, which a BarEditItem shares with the editors it shows.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A combo box over Properties.Items (kept in step with every change of that list). With
    /// Properties.TextEditStyle Standard the user may type; otherwise only picks from the list.
    /// The value (EditValue) is the picked item itself (its boxed type kept), or the typed text.
    /// A pick raises Properties.EditValueChanging (Cancel undoes it) and commits at once; typing raises
    /// EditValueChanging per keystroke and commits on Enter, DoValidate or leaving the box, when
    /// Properties.Validating does not cancel. A commit raises Properties.EditValueChanged.
    /// Enter, Leave, key and mouse events are passed on to Properties with this editor as sender.
    /// </summary>
    public class ComboBoxEdit : ComboBox, IBarEditor
    {
        private readonly RepositoryItemComboBox properties;
        private int silent;
        private object acceptedValue;
        private bool typed;

        public ComboBoxEdit() : this(new RepositoryItemComboBox())
        {
        }

        /// <summary>An editor using shared settings (a BarEditItem's repository item).</summary>
        internal ComboBoxEdit(RepositoryItemComboBox properties)
        {
            this.properties = properties;
            properties.Changed += Properties_Changed;
            properties.Items.Changed += Items_Changed;
            ApplyProperties();
            FillList();
        }

        public event EventHandler ValueCommitted;

        public RepositoryItemComboBox Properties => properties;

        /// <summary>The picked item (as stored in Items), the typed text, or null when there is neither.</summary>
        public object EditValue
        {
            get
            {
                if (SelectedIndex >= 0 && Text == GetItemText(SelectedItem))
                    return ValueOf(SelectedItem);
                if (DropDownStyle == ComboBoxStyle.DropDownList)
                    return null;
                return Text;
            }
            set
            {
                ShowValue(value);
            }
        }

        void IBarEditor.ShowValue(object value)
        {
            ShowValue(value);
        }

        public bool IsPopupOpen => DroppedDown;

        public void ShowPopup()
        {
            DroppedDown = true;
        }

        public void ClosePopup()
        {
            DroppedDown = false;
        }

        /// <summary>Raises Properties.Validating; unless cancelled, commits typed text. True when not cancelled.</summary>
        public bool DoValidate()
        {
            CancelEventArgs e = new CancelEventArgs();
            OnValidating(e);
            return !e.Cancel;
        }

        /// <summary>Shows a value without raising any event: selects the item equal to it, or shows its text.</summary>
        private void ShowValue(object value)
        {
            silent++;
            try
            {
                int index = FindIndex(value);
                if (index >= 0)
                {
                    SelectedIndex = index;
                }
                else
                {
                    SelectedIndex = -1;
                    if (DropDownStyle != ComboBoxStyle.DropDownList)
                        Text = value?.ToString() ?? string.Empty;
                }
                acceptedValue = value;
                typed = false;
            }
            finally
            {
                silent--;
            }
        }

        /// <summary>The value a list entry stands for (an image combo box gives its item's Value).</summary>
        internal virtual object ValueOf(object listItem)
        {
            return listItem;
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            PickSelectedItem();
        }

        /// <summary>The user's keys also move the selection (Mono raises no SelectionChangeCommitted for them).</summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            PickSelectedItem();
        }

        /// <summary>The user picked the selected item: EditValueChanging, then (unless cancelled) a commit.</summary>
        private void PickSelectedItem()
        {
            if (silent > 0 || SelectedIndex < 0)
                return;
            object newValue = ValueOf(SelectedItem);
            if (EditValues.Same(newValue, acceptedValue) && !typed)
                return;
            if (!properties.RaiseEditValueChanging(this, acceptedValue, newValue))
            {
                ShowValue(acceptedValue);
                return;
            }
            acceptedValue = newValue;
            typed = true;
            Commit();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (silent > 0 || DropDownStyle == ComboBoxStyle.DropDownList)
                return;
            if (Text == (acceptedValue?.ToString() ?? string.Empty))
                return;
            if (properties.RaiseEditValueChanging(this, acceptedValue, Text))
            {
                acceptedValue = Text;
                typed = true;
                return;
            }
            silent++;
            try
            {
                Text = acceptedValue?.ToString() ?? string.Empty;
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
            {
                properties.Changed -= Properties_Changed;
                properties.Items.Changed -= Items_Changed;
            }
            base.Dispose(disposing);
        }

        /// <summary>Commits the value picked or typed since it was last shown or committed.</summary>
        private void Commit()
        {
            if (!typed)
                return;
            typed = false;
            properties.RaiseEditValueChanged(this);
            ValueCommitted?.Invoke(this, EventArgs.Empty);
        }

        private int FindIndex(object value)
        {
            if (value == null)
                return -1;
            string text = value as string;
            for (int i = 0; i < Items.Count; i++)
            {
                if (EditValues.Same(ValueOf(Items[i]), value))
                    return i;
                if (text != null && text.Length > 0 && GetItemText(Items[i]) == text)
                    return i;
            }
            return -1;
        }

        private void Properties_Changed(object sender, EventArgs e)
        {
            object value = acceptedValue;
            ApplyProperties();
            ShowValue(value);
        }

        private void Items_Changed(object sender, EventArgs e)
        {
            FillList();
        }

        private void ApplyProperties()
        {
            ComboBoxStyle style = properties.TextEditStyle == TextEditStyles.Standard
                ? ComboBoxStyle.DropDown
                : ComboBoxStyle.DropDownList;
            silent++;
            try
            {
                if (DropDownStyle != style)
                    DropDownStyle = style;
                MaxDropDownItems = Math.Max(1, Math.Min(100, properties.DropDownRows));
                if (properties.MaxLength > 0 && style == ComboBoxStyle.DropDown)
                    MaxLength = properties.MaxLength;
            }
            finally
            {
                silent--;
            }
            properties.Appearance.ApplyTo(this);
        }

        /// <summary>Copies Properties.Items into the list, keeping the value shown.</summary>
        private void FillList()
        {
            object value = acceptedValue;
            silent++;
            try
            {
                BeginUpdate();
                Items.Clear();
                foreach (object item in properties.Items)
                    Items.Add(item);
                EndUpdate();
            }
            finally
            {
                silent--;
            }
            ShowValue(value);
        }
    }

    /// <summary>A combo box of ImageComboBoxItem: the list shows each Description, the value is the picked Value.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public ImageComboBoxEdit() : this(new RepositoryItemImageComboBox())
        {
        }

        internal ImageComboBoxEdit(RepositoryItemImageComboBox properties) : base(properties)
        {
        }

        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;

        internal override object ValueOf(object listItem)
        {
            ImageComboBoxItem item = listItem as ImageComboBoxItem;
            return item != null ? item.Value : listItem;
        }
    }

    /// <summary>
    /// A number box with up/down buttons, limited to Properties.MinValue..MaxValue (no limits when both are
    /// 0). EditValue is a decimal. A spin or a typed number confirmed with Enter or by leaving the box raises
    /// Properties.EditValueChanging (Cancel restores the old number) and then commits
    /// (Properties.EditValueChanged). Each keystroke raises EditValueChanging with the typed number (or the
    /// text when it is not a number); Cancel undoes the keystroke.
    /// Enter, Leave, key and mouse events are passed on to Properties with this editor as sender.
    /// </summary>
    public class SpinEdit : NumericUpDown, IBarEditor
    {
        private const decimal NoLimit = 1000000000m;

        private readonly RepositoryItemSpinEdit properties;
        private int silent;
        private decimal acceptedValue;
        private string acceptedText;

        public SpinEdit() : this(new RepositoryItemSpinEdit())
        {
        }

        /// <summary>An editor using shared settings (a BarEditItem's repository item).</summary>
        internal SpinEdit(RepositoryItemSpinEdit properties)
        {
            this.properties = properties;
            properties.Changed += Properties_Changed;
            ApplyProperties();
            acceptedValue = Value;
            acceptedText = Text;
        }

        public event EventHandler ValueCommitted;

        public RepositoryItemSpinEdit Properties => properties;

        public object EditValue
        {
            get { return Value; }
            set { ShowValue(value); }
        }

        void IBarEditor.ShowValue(object value)
        {
            ShowValue(value);
        }

        /// <summary>Shows a number without raising any event (clamped to the limits; not a number counts as 0).</summary>
        private void ShowValue(object value)
        {
            decimal number;
            if (!EditValues.TryNumber(value, out number) && !decimal.TryParse(value as string, out number))
                number = 0;
            silent++;
            try
            {
                Value = Math.Max(Minimum, Math.Min(Maximum, number));
                acceptedValue = Value;
                acceptedText = Text;
            }
            finally
            {
                silent--;
            }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            if (silent > 0 || Value == acceptedValue)
                return;
            if (!properties.RaiseEditValueChanging(this, acceptedValue, Value))
            {
                ShowValue(acceptedValue);
                return;
            }
            acceptedValue = Value;
            acceptedText = Text;
            properties.RaiseEditValueChanged(this);
            ValueCommitted?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (silent > 0 || Text == acceptedText)
                return;
            decimal typedNumber;
            object newValue = decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out typedNumber)
                ? (object)typedNumber
                : Text;
            if (typedNumber == acceptedValue && newValue is decimal)
                return;
            if (properties.RaiseEditValueChanging(this, acceptedValue, newValue))
            {
                acceptedText = Text;
                return;
            }
            silent++;
            try
            {
                Text = acceptedText;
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
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            properties.RaiseKeyDown(this, e);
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

        private void Properties_Changed(object sender, EventArgs e)
        {
            ApplyProperties();
        }

        private void ApplyProperties()
        {
            bool unlimited = properties.MinValue == 0 && properties.MaxValue == 0;
            decimal value = Value;
            silent++;
            try
            {
                // Widest first, so that setting the real limits never meets a crossed pair.
                Minimum = -NoLimit;
                Maximum = NoLimit;
                Maximum = unlimited ? NoLimit : Math.Max(properties.MinValue, properties.MaxValue);
                Minimum = unlimited ? -NoLimit : properties.MinValue;
                Increment = properties.Increment > 0 ? properties.Increment : 1;
                DecimalPlaces = 0;
                Value = Math.Max(Minimum, Math.Min(Maximum, value));
                acceptedValue = Value;
                acceptedText = Text;
            }
            finally
            {
                silent--;
            }
            properties.Appearance.ApplyTo(this);
        }
    }
}
