// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraEditors.Controls: the editors' enums,
// item collections, editor buttons and the value-changing event (members only as the product calls them).
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>Editor border; both values give a sunken 3-D border.</summary>
    public enum BorderStyles { Default, Style3D }

    public enum ProgressViewStyle { Solid }

    public enum CheckStyles { Standard }

    /// <summary>How the text part of a button editor (combo box, spin edit) takes typing.</summary>
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    /// <summary>The kind of an editor button; kept, the button itself is the WinForms control's own.</summary>
    public enum ButtonPredefines
    {
        Glyph, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Delete, Ellipsis, Combo, DropDown,
        SpinUp, SpinDown, SpinRight, SpinLeft, Search, Clear
    }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Combo)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }

        public bool Visible { get; set; } = true;
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton button in buttons)
                Add(button);
        }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    /// <summary>An editor's value is about to change to NewValue; Cancel keeps the old one.</summary>
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }
    }

    /// <summary>
    /// The choices of a combo box editor, as objects (the list shows each one's ToString()). Changed tells the
    /// editors showing the list; between BeginUpdate and EndUpdate it is raised once, at the end.
    /// </summary>
    public class ComboBoxItemCollection : Collection<object>
    {
        private int updateCount;
        private bool changedWhileUpdating;

        internal event EventHandler Changed;

        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount == 0)
                return;
            updateCount--;
            if (updateCount == 0 && changedWhileUpdating)
            {
                changedWhileUpdating = false;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Adds every element of the collection (a List&lt;int&gt;, an object[], ...).</summary>
        public void AddRange(ICollection items)
        {
            BeginUpdate();
            try
            {
                foreach (object item in items)
                    Add(item);
            }
            finally
            {
                EndUpdate();
            }
        }

        protected override void InsertItem(int index, object item)
        {
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void SetItem(int index, object item)
        {
            base.SetItem(index, item);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }

        private void OnChanged()
        {
            if (updateCount > 0)
                changedWhileUpdating = true;
            else
                Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>One choice of an image combo box: the editor's value is Value, the list shows Description.</summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem()
        {
        }

        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }

        public object Value { get; set; }

        /// <summary>Index into the repository item's SmallImages; kept, not drawn.</summary>
        public int ImageIndex { get; set; } = -1;

        public override string ToString()
        {
            return Description ?? Value?.ToString() ?? string.Empty;
        }
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int index] => (ImageComboBoxItem)base[index];
    }
}
