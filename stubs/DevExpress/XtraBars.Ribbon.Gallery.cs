// Stands in for the DevExpress WinForms suite, namespaces DevExpress.XtraBars.Ribbon and
// DevExpress.XtraBars.Ribbon.Gallery: galleries, their groups and items, and the gallery drop-down (members only
// as the product calls them). An open gallery is a real WinForms menu listing its items by group.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon.Gallery;

namespace DevExpress.XtraBars.Ribbon.Gallery
{
    /// <summary>
    /// What a click on a gallery item does to the checks: None nothing, SingleCheck toggles the item,
    /// SingleRadio checks it, Multiple toggles it. Checking an item from code unchecks the others of the
    /// gallery unless the mode is Multiple.
    /// </summary>
    public enum ItemCheckMode { None, SingleCheck, SingleRadio, Multiple }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum ShowScrollBar { Hide, Show, Auto }

    public enum GallerySizeMode { None, Vertical, Both }

    /// <summary>One gallery item. Checked is exclusive within its gallery (see ItemCheckMode).</summary>
    public class GalleryItem
    {
        private string caption = string.Empty;
        private string description = string.Empty;
        private Image image;
        private Image hoverImage;
        private bool isChecked;
        private bool visible = true;
        private bool enabled = true;

        public GalleryItem()
        {
        }

        public GalleryItem(Image image, string caption, string description)
        {
            this.image = image;
            Caption = caption;
            Description = description;
        }

        /// <summary>Tells an open gallery list to show the item again.</summary>
        internal event EventHandler Changed;

        public string Caption
        {
            get => caption;
            set { caption = value ?? string.Empty; OnChanged(); }
        }

        public string Description
        {
            get => description;
            set { description = value ?? string.Empty; OnChanged(); }
        }

        public string Hint { get; set; }

        public Image Image
        {
            get => image;
            set { image = value; OnChanged(); }
        }

        /// <summary>Kept; the list shows Image (or HoverImage when there is no Image).</summary>
        public Image HoverImage
        {
            get => hoverImage;
            set { hoverImage = value; OnChanged(); }
        }

        public object Tag { get; set; }

        public bool Visible
        {
            get => visible;
            set { visible = value; OnChanged(); }
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; OnChanged(); }
        }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (value == isChecked)
                    return;
                isChecked = value;
                if (isChecked)
                    Group?.Gallery?.UncheckOthers(this);
                OnChanged();
            }
        }

        /// <summary>The group holding the item; null while it is in none.</summary>
        internal GalleryItemGroup Group { get; set; }

        public override string ToString()
        {
            return Caption;
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class GalleryItemCollection : Collection<GalleryItem>
    {
        private readonly GalleryItemGroup group;

        internal GalleryItemCollection(GalleryItemGroup group)
        {
            this.group = group;
        }

        public void AddRange(GalleryItem[] items)
        {
            foreach (GalleryItem item in items)
                Add(item);
        }

        protected override void InsertItem(int index, GalleryItem item)
        {
            base.InsertItem(index, item);
            item.Group = group;
        }

        protected override void RemoveItem(int index)
        {
            this[index].Group = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (GalleryItem item in this)
                item.Group = null;
            base.ClearItems();
        }

        protected override void SetItem(int index, GalleryItem item)
        {
            this[index].Group = null;
            base.SetItem(index, item);
            item.Group = group;
        }
    }

    /// <summary>A captioned group of gallery items.</summary>
    public class GalleryItemGroup
    {
        public GalleryItemGroup()
        {
            Items = new GalleryItemCollection(this);
        }

        public string Caption { get; set; } = string.Empty;

        public bool Visible { get; set; } = true;

        public GalleryItemCollection Items { get; }

        internal BaseGallery Gallery { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }

    public class GalleryItemGroupCollection : Collection<GalleryItemGroup>
    {
        private readonly BaseGallery gallery;

        internal GalleryItemGroupCollection(BaseGallery gallery)
        {
            this.gallery = gallery;
        }

        public void AddRange(GalleryItemGroup[] groups)
        {
            foreach (GalleryItemGroup group in groups)
                Add(group);
        }

        protected override void InsertItem(int index, GalleryItemGroup group)
        {
            base.InsertItem(index, group);
            group.Gallery = gallery;
        }

        protected override void RemoveItem(int index)
        {
            this[index].Gallery = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (GalleryItemGroup group in this)
                group.Gallery = null;
            base.ClearItems();
        }

        protected override void SetItem(int index, GalleryItemGroup group)
        {
            this[index].Gallery = null;
            base.SetItem(index, group);
            group.Gallery = gallery;
        }
    }

    /// <summary>
    /// A gallery: groups of items. The layout settings (ShowScrollBar, SizeMode, RowCount, ColumnCount,
    /// ImageSize) are kept; the open gallery lists its items by group, scrolling when it is taller than the
    /// screen. BeginUpdate/EndUpdate nest and need no work.
    /// </summary>
    public class BaseGallery
    {
        private int updateCount;

        public BaseGallery()
        {
            Groups = new GalleryItemGroupCollection(this);
        }

        public GalleryItemGroupCollection Groups { get; }

        public ShowScrollBar ShowScrollBar { get; set; } = ShowScrollBar.Auto;

        public GallerySizeMode SizeMode { get; set; } = GallerySizeMode.None;

        public int RowCount { get; set; }

        public int ColumnCount { get; set; }

        public Size ImageSize { get; set; }

        /// <summary>False lists the items by image only (their captions in the tooltips).</summary>
        public bool ShowItemText { get; set; } = true;

        /// <summary>False leaves out the group captions.</summary>
        public bool ShowGroupCaption { get; set; } = true;

        public ItemCheckMode ItemCheckMode { get; set; }

        public bool IsUpdating => updateCount > 0;

        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount > 0)
                updateCount--;
        }

        /// <summary>The checked items, group by group.</summary>
        public List<GalleryItem> GetCheckedItems()
        {
            List<GalleryItem> items = new List<GalleryItem>();
            foreach (GalleryItemGroup group in Groups)
            {
                foreach (GalleryItem item in group.Items)
                {
                    if (item.Checked)
                        items.Add(item);
                }
            }
            return items;
        }

        /// <summary>An item became checked: unless the gallery allows several, the others become unchecked.</summary>
        internal void UncheckOthers(GalleryItem checkedItem)
        {
            if (ItemCheckMode == ItemCheckMode.Multiple)
                return;
            foreach (GalleryItem item in GetCheckedItems())
            {
                if (item != checkedItem)
                    item.Checked = false;
            }
        }

        /// <summary>What a user's click does to the item's check, by ItemCheckMode.</summary>
        internal void CheckOnClick(GalleryItem item)
        {
            switch (ItemCheckMode)
            {
                case ItemCheckMode.SingleRadio:
                    item.Checked = true;
                    break;
                case ItemCheckMode.SingleCheck:
                case ItemCheckMode.Multiple:
                    item.Checked = !item.Checked;
                    break;
            }
        }
    }

    /// <summary>The gallery of a GalleryDropDown.</summary>
    public class InDropDownGallery : BaseGallery
    {
    }

    /// <summary>The gallery of a RibbonGalleryBarItem.</summary>
    public class InRibbonGallery : BaseGallery
    {
    }

    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);

    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(BaseGallery gallery, GalleryItem item)
        {
            Gallery = gallery;
            Item = item;
        }

        public BaseGallery Gallery { get; }

        public GalleryItem Item { get; }
    }

    /// <summary>
    /// A drop-down gallery (a BarButtonItem's DropDownControl). ShowPopup shows the list of its Gallery's
    /// items (Strip), by group, followed by its ItemLinks as menu entries. A click on a gallery item applies
    /// the gallery's ItemCheckMode and raises GalleryItemClick (sender = this drop-down); the list closes.
    /// </summary>
    public class GalleryDropDown : PopupMenu
    {
        public GalleryDropDown()
        {
        }

        public GalleryDropDown(IContainer container) : base(container)
        {
        }

        public event GalleryItemClickEventHandler GalleryItemClick;

        public InDropDownGallery Gallery { get; } = new InDropDownGallery();

        internal override ContextMenuStrip CreateStrip()
        {
            ContextMenuStrip strip = GalleryMenu.CreateStrip(Gallery, Name, ClickGalleryItem);
            ToolStripItem[] linkEntries = LinkMenu.CreateEntries(ItemLinks);
            if (linkEntries.Length > 0)
            {
                strip.Items.Add(new ToolStripSeparator());
                strip.Items.AddRange(linkEntries);
            }
            return strip;
        }

        private void ClickGalleryItem(GalleryItem item)
        {
            Gallery.CheckOnClick(item);
            GalleryItemClick?.Invoke(this, new GalleryItemClickEventArgs(Gallery, item));
        }
    }

    /// <summary>
    /// Builds the list an open gallery shows: per visible group its caption band (when the gallery shows group
    /// captions), then one entry per visible item with its caption, image, check and description (shown at
    /// the right, and as tooltip). Entries follow their items while the list lives.
    /// </summary>
    internal static class GalleryMenu
    {
        public static ContextMenuStrip CreateStrip(BaseGallery gallery, string name, Action<GalleryItem> click)
        {
            ContextMenuStrip strip = LinkMenu.NewStrip(name);
            bool largeImages = false;
            foreach (GalleryItemGroup group in gallery.Groups)
            {
                if (!group.Visible)
                    continue;
                if (gallery.ShowGroupCaption && group.Caption.Length > 0)
                    strip.Items.Add(LinkMenu.CreateCaption(group.Caption, null));
                foreach (GalleryItem item in group.Items)
                {
                    if (!item.Visible)
                        continue;
                    Image image = item.Image ?? item.HoverImage;
                    largeImages |= image != null && image.Height > 20;
                    strip.Items.Add(new GalleryEntry(item, gallery.ShowItemText, click));
                }
            }
            if (largeImages)
                strip.ImageScalingSize = new Size(32, 32);
            return strip;
        }

        /// <summary>One gallery item in the list (Tag = the item); a click hands the item to the gallery's owner.</summary>
        private class GalleryEntry : ToolStripMenuItem, IMenuEntry
        {
            private readonly bool showText;
            private readonly Action<GalleryItem> click;

            public GalleryEntry(GalleryItem item, bool showText, Action<GalleryItem> click)
            {
                this.showText = showText;
                this.click = click;
                Tag = item;
                Name = item.Caption;
                item.Changed += Item_Changed;
                UpdateFromItem();
            }

            private GalleryItem Item => (GalleryItem)Tag;

            public void Detach()
            {
                Item.Changed -= Item_Changed;
            }

            protected override void OnClick(EventArgs e)
            {
                if (!Enabled)
                    return;
                base.OnClick(e);
                click(Item);
            }

            private void Item_Changed(object sender, EventArgs e)
            {
                UpdateFromItem();
            }

            private void UpdateFromItem()
            {
                Text = showText ? Item.Caption : string.Empty;
                Image = Item.Image ?? Item.HoverImage;
                Checked = Item.Checked;
                Enabled = Item.Enabled;
                Available = Item.Visible;
                ShortcutKeyDisplayString = Item.Description;
                ShowShortcutKeys = Item.Description.Length > 0;
                string tip = string.IsNullOrEmpty(Item.Hint) ? Item.Description : Item.Hint;
                ToolTipText = showText ? tip : Item.Caption;
            }
        }
    }
}
