// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraBars: the bar manager, bar items and
// their links, and the popup menu (members only as the product calls them). A PopupMenu is shown as a real
// WinForms ContextMenuStrip built from its links; toolbars themselves are not drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; }

        /// <summary>The link that was clicked; null when the item was clicked through PerformClick().</summary>
        public BarItemLink Link { get; }
    }

    public class BarManagerCategory
    {
        public BarManagerCategory(string name, Guid guid)
        {
            Name = name;
            Guid = guid;
        }

        public string Name { get; set; }

        public Guid Guid { get; set; }
    }

    public class BarManagerCategoryCollection : Collection<BarManagerCategory>
    {
        public void AddRange(BarManagerCategory[] categories)
        {
            foreach (BarManagerCategory category in categories)
                Add(category);
        }
    }

    // ---------------------------------------------------------------------------------------------------------
    // The manager: owns the items (Items) and gives each a unique Id.

    /// <summary>The items of one BarManager. Adding an item sets its Manager (and an Id if it has none).</summary>
    public class BarItemCollection : Collection<BarItem>
    {
        private readonly BarManager manager;

        internal BarItemCollection(BarManager manager)
        {
            this.manager = manager;
        }

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
                Add(item);
        }

        protected override void InsertItem(int index, BarItem item)
        {
            if (Contains(item))
                return;
            item.Manager?.Items.Remove(item);
            base.InsertItem(index, item);
            item.SetManager(manager);
            if (item.Id < 0)
                item.Id = manager.MaxItemId;
            manager.MaxItemId = Math.Max(manager.MaxItemId, item.Id + 1);
        }

        protected override void RemoveItem(int index)
        {
            BarItem item = this[index];
            base.RemoveItem(index);
            item.SetManager(null);
        }

        protected override void ClearItems()
        {
            List<BarItem> old = new List<BarItem>(this);
            base.ClearItems();
            foreach (BarItem item in old)
                item.SetManager(null);
        }

        protected override void SetItem(int index, BarItem item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }
    }

    public class BarDockControlCollection : Collection<BarDockControl>
    {
        private readonly BarManager manager;

        internal BarDockControlCollection(BarManager manager)
        {
            this.manager = manager;
        }

        protected override void InsertItem(int index, BarDockControl dockControl)
        {
            base.InsertItem(index, dockControl);
            dockControl.Manager = manager;
        }
    }

    /// <summary>
    /// Holds the bar items of a form. Customization switches are recorded; there is nothing to customize.
    /// BeginUpdate/EndUpdate (and BeginInit/EndInit) nest; OnUpdated runs when the outermost one ends.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private int updateCount;

        public BarManager()
        {
            Items = new BarItemCollection(this);
            DockControls = new BarDockControlCollection(this);
        }

        public BarManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        public bool AllowCustomization { get; set; } = true;

        public bool AllowMoveBarOnToolbar { get; set; } = true;

        public bool AllowQuickCustomization { get; set; } = true;

        public bool AllowShowToolbarsPopup { get; set; } = true;

        public BarManagerCategoryCollection Categories { get; } = new BarManagerCategoryCollection();

        public BarDockControlCollection DockControls { get; }

        /// <summary>The form (or container control) the bars belong to.</summary>
        public Control Form { get; set; }

        public BarItemCollection Items { get; }

        /// <summary>The Id the next item without one gets; kept above every item's Id.</summary>
        public int MaxItemId { get; set; }

        public bool IsUpdating => updateCount > 0;

        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount == 0)
                return;
            updateCount--;
            if (updateCount == 0)
                OnUpdated();
        }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }

        /// <summary>Runs when the outermost update ends; a manager that draws bars lays them out here.</summary>
        protected virtual void OnUpdated()
        {
        }
    }

    /// <summary>The place where docked toolbars would sit; it stays empty (toolbars are not drawn).</summary>
    public class BarDockControl : Control
    {
        public BarDockControl()
        {
            TabStop = false;
            SetStyle(ControlStyles.Selectable, false);
        }

        public BarManager Manager { get; set; }
    }

    // ---------------------------------------------------------------------------------------------------------
    // Items and links. An item is one command; a link is one place where it appears (a menu, a sub-menu, later
    // a ribbon group). One item can have several links; Links lists them.

    public class BarItemImageOptions
    {
        public Image Image { get; set; }

        public Image LargeImage { get; set; }
    }

    /// <summary>
    /// A command. PerformClick (or a click on one of its links) raises ItemClick, after any change the item
    /// makes on a click (a BarCheckItem changes its check first). Changing Caption, Enabled, Visibility or
    /// SuperTip raises the assembly-internal Changed, for anything that draws the item.
    /// </summary>
    public class BarItem : Component
    {
        private readonly List<BarItemLink> links = new List<BarItemLink>();
        private BarManager manager;
        private string caption = string.Empty;
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;
        private SuperToolTip superTip;

        public BarItem()
        {
            Links = new ReadOnlyCollection<BarItemLink>(links);
        }

        public event ItemClickEventHandler ItemClick;

        internal event EventHandler Changed;

        public string Caption
        {
            get => caption;
            set { caption = value ?? string.Empty; OnChanged(); }
        }

        public Guid CategoryGuid { get; set; }

        /// <summary>Unique within the manager; -1 until set or given by BarManager.Items.</summary>
        public int Id { get; set; } = -1;

        public string Name { get; set; }

        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; OnChanged(); }
        }

        /// <summary>Never (and OnlyInCustomizing) keeps the item out of menus.</summary>
        public BarItemVisibility Visibility
        {
            get => visibility;
            set { visibility = value; OnChanged(); }
        }

        /// <summary>In menus its text is the entry's tooltip.</summary>
        public SuperToolTip SuperTip
        {
            get => superTip;
            set { superTip = value; OnChanged(); }
        }

        /// <summary>The manager whose Items hold this item; setting it moves the item to that manager.</summary>
        public BarManager Manager
        {
            get => manager;
            set
            {
                if (value == manager)
                    return;
                manager?.Items.Remove(this);
                value?.Items.Add(this);
            }
        }

        /// <summary>Every link to this item, in every link collection.</summary>
        public ReadOnlyCollection<BarItemLink> Links { get; }

        /// <summary>True when menus show the item (Visibility Always or OnlyInRuntime).</summary>
        internal bool IsShownAtRuntime =>
            Visibility == BarItemVisibility.Always || Visibility == BarItemVisibility.OnlyInRuntime;

        /// <summary>Clicks the item as the user does: the item's own click change, then ItemClick.</summary>
        public void PerformClick()
        {
            PerformClick(null);
        }

        /// <summary>Clicks the item through one of its links (null for none).</summary>
        public void PerformClick(BarItemLink link)
        {
            OnClick(link);
        }

        /// <summary>A click; derived items change their state first, then call this to raise ItemClick.</summary>
        protected virtual void OnClick(BarItemLink link)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
        }

        /// <summary>Makes the link that a link collection holds for this item; other item kinds may make their own.</summary>
        protected internal virtual BarItemLink CreateLink()
        {
            return new BarItemLink(this);
        }

        protected virtual void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal void SetManager(BarManager value)
        {
            manager = value;
        }

        internal void AddLink(BarItemLink link)
        {
            links.Add(link);
        }

        internal void RemoveLink(BarItemLink link)
        {
            links.Remove(link);
        }

        public override string ToString()
        {
            return Caption;
        }
    }

    public class BarItemLink
    {
        protected internal BarItemLink(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }

        /// <summary>A separator before this link.</summary>
        public bool BeginGroup { get; set; }

        public string Caption => Item.Caption;

        public override string ToString()
        {
            return Caption;
        }
    }

    /// <summary>
    /// The links of a menu, sub-menu or (later) ribbon group. Add(item) makes a link to the item; the item need
    /// not be in any manager's Items. CollectionChanged tells whoever draws the links.
    /// </summary>
    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        public event CollectionChangeEventHandler CollectionChanged;

        public BarItemLink Add(BarItem item)
        {
            return Add(item, false);
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = item.CreateLink();
            link.BeginGroup = beginGroup;
            Add(link);
            return link;
        }

        protected override void InsertItem(int index, BarItemLink link)
        {
            base.InsertItem(index, link);
            link.Item.AddLink(link);
            OnCollectionChanged(CollectionChangeAction.Add, link);
        }

        protected override void RemoveItem(int index)
        {
            BarItemLink link = this[index];
            base.RemoveItem(index);
            link.Item.RemoveLink(link);
            OnCollectionChanged(CollectionChangeAction.Remove, link);
        }

        protected override void ClearItems()
        {
            foreach (BarItemLink link in this)
                link.Item.RemoveLink(link);
            base.ClearItems();
            OnCollectionChanged(CollectionChangeAction.Refresh, null);
        }

        protected override void SetItem(int index, BarItemLink link)
        {
            RemoveItem(index);
            InsertItem(index, link);
        }

        protected virtual void OnCollectionChanged(CollectionChangeAction action, object element)
        {
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(action, element));
        }
    }

    /// <summary>One designer-written link: the item and whether a separator comes before it.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; }

        public bool BeginGroup { get; }
    }

    /// <summary>The designer's list of links; each one added also becomes a link in the owner's ItemLinks.</summary>
    public class LinksInfo : Collection<LinkPersistInfo>
    {
        private readonly BarItemLinkCollection itemLinks;

        internal LinksInfo(BarItemLinkCollection itemLinks)
        {
            this.itemLinks = itemLinks;
        }

        public void AddRange(LinkPersistInfo[] infos)
        {
            foreach (LinkPersistInfo info in infos)
                Add(info);
        }

        protected override void InsertItem(int index, LinkPersistInfo info)
        {
            base.InsertItem(index, info);
            itemLinks.Add(info.Item, info.BeginGroup);
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    /// <summary>
    /// An item with a check mark. CheckedChanged is raised on every change of Checked, set from code or by a
    /// click, and never when the value stays the same.
    /// GroupIndex > 0 makes a radio group among the items of the same BarManager: checking one item unchecks
    /// the others of its group (each raising its own CheckedChanged, before this item's). A click on a radio
    /// item checks it (a checked one stays checked); a click on any other item toggles it. ItemClick follows
    /// the change.
    /// </summary>
    public class BarCheckItem : BarItem
    {
        private bool isChecked;

        public BarCheckItem()
        {
        }

        /// <summary>Makes the item and adds it to manager.Items.</summary>
        public BarCheckItem(BarManager manager)
        {
            manager?.Items.Add(this);
        }

        public event ItemClickEventHandler CheckedChanged;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (value == isChecked)
                    return;
                isChecked = value;
                if (isChecked && GroupIndex > 0)
                    UncheckGroup();
                OnCheckedChanged();
            }
        }

        /// <summary>The same value as Checked (for data binding).</summary>
        public bool BindableChecked
        {
            get => Checked;
            set => Checked = value;
        }

        /// <summary>False keeps the menu open after a click on the item.</summary>
        public bool CloseSubMenuOnClick { get; set; } = true;

        /// <summary>0 = no group; the same positive value = one radio group within the manager.</summary>
        public int GroupIndex { get; set; }

        protected override void OnClick(BarItemLink link)
        {
            if (GroupIndex > 0)
                Checked = true;
            else
                Checked = !Checked;
            base.OnClick(link);
        }

        protected virtual void OnCheckedChanged()
        {
            OnChanged();
            CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
        }

        private void UncheckGroup()
        {
            if (Manager == null)
                return;
            // A copy: a CheckedChanged handler may change the manager's items.
            foreach (BarItem item in new List<BarItem>(Manager.Items))
            {
                BarCheckItem other = item as BarCheckItem;
                if (other != null && other != this && other.GroupIndex == GroupIndex)
                    other.Checked = false;
            }
        }
    }

    /// <summary>An item that opens a sub-menu of its ItemLinks.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        public LinksInfo LinksPersistInfo { get; }
    }

    // ---------------------------------------------------------------------------------------------------------
    // The popup menu.

    public class MenuAppearance
    {
        /// <summary>The caption header: Font (bold when not given) and TextOptions.HAlignment.</summary>
        public AppearanceObject MenuCaption { get; } = new AppearanceObject();
    }

    /// <summary>
    /// A context menu of ItemLinks. ShowPopup raises BeforePopup (Cancel stops it), then builds a fresh
    /// ContextMenuStrip (Strip) from the current links and shows it: the caption header when ShowCaption, one
    /// entry per link whose item is shown at runtime (a separator before a BeginGroup link), sub-items as
    /// drop-downs, check marks, disabled items disabled, the SuperTip text as tooltip. Clicking an entry calls
    /// its item's PerformClick; the menu then closes, unless the item is a BarCheckItem whose
    /// CloseSubMenuOnClick is false (the entries then show the new checks). CloseUp follows the closing.
    /// </summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu()
        {
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public PopupMenu(IContainer container) : this()
        {
            container?.Add(this);
        }

        public event CancelEventHandler BeforePopup;

        public event EventHandler CloseUp;

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        public LinksInfo LinksPersistInfo { get; }

        public BarManager Manager { get; set; }

        public MenuAppearance MenuAppearance { get; } = new MenuAppearance();

        public string MenuCaption { get; set; } = string.Empty;

        public bool ShowCaption { get; set; }

        public string Name { get; set; }

        /// <summary>The strip last shown (null before the first ShowPopup): what the user sees.</summary>
        public ContextMenuStrip Strip { get; private set; }

        public bool Visible => Strip != null && Strip.Visible;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Shows the menu with its top-left corner at the screen point.</summary>
        public void ShowPopup(Point screenPoint)
        {
            CancelEventArgs args = new CancelEventArgs();
            BeforePopup?.Invoke(this, args);
            if (args.Cancel)
                return;

            HidePopup();
            Strip?.Dispose();
            Strip = BuildStrip();
            Strip.Show(screenPoint);
        }

        public void HidePopup()
        {
            if (Strip != null && Strip.Visible)
                Strip.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Strip?.Dispose();
            base.Dispose(disposing);
        }

        private ContextMenuStrip BuildStrip()
        {
            ContextMenuStrip strip = new ContextMenuStrip { ShowItemToolTips = true, Name = Name };
            if (ShowCaption)
            {
                strip.Items.Add(CreateCaption());
                strip.Items.Add(new ToolStripSeparator());
            }
            strip.Items.AddRange(CreateEntries(ItemLinks));
            strip.Closed += (sender, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            return strip;
        }

        private ToolStripItem CreateCaption()
        {
            AppearanceObject appearance = MenuAppearance.MenuCaption;
            CaptionEntry caption = new CaptionEntry { Name = "MenuCaption", Text = MenuCaption };
            caption.Font = appearance.Options.UseFont && appearance.Font != null
                ? appearance.Font
                : new Font(caption.Font, FontStyle.Bold);
            bool centred = appearance.Options.UseTextOptions && appearance.TextOptions.HAlignment == HorzAlignment.Center;
            caption.TextAlign = centred ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            return caption;
        }

        private ToolStripItem[] CreateEntries(BarItemLinkCollection links)
        {
            List<ToolStripItem> entries = new List<ToolStripItem>();
            foreach (BarItemLink link in links)
            {
                if (!link.Item.IsShownAtRuntime)
                    continue;
                if (link.BeginGroup && entries.Count > 0)
                    entries.Add(new ToolStripSeparator());
                entries.Add(CreateEntry(link));
            }
            return entries.ToArray();
        }

        /// <summary>The menu entry of one link: a LinkEntry, or for a sub-item one holding the sub-menu.</summary>
        protected virtual ToolStripItem CreateEntry(BarItemLink link)
        {
            LinkEntry entry = new LinkEntry(this, link);
            BarSubItem subItem = link.Item as BarSubItem;
            if (subItem != null)
                entry.DropDownItems.AddRange(CreateEntries(subItem.ItemLinks));
            return entry;
        }

        private void ClickEntry(BarItemLink link)
        {
            link.Item.PerformClick(link);
            if (Strip != null && !Strip.IsDisposed && Strip.Visible)
                UpdateEntries(Strip.Items);
        }

        private static void UpdateEntries(ToolStripItemCollection entries)
        {
            foreach (ToolStripItem entry in entries)
            {
                LinkEntry linkEntry = entry as LinkEntry;
                if (linkEntry == null)
                    continue;
                linkEntry.UpdateFromItem();
                UpdateEntries(linkEntry.DropDownItems);
            }
        }

        /// <summary>
        /// The caption header: a band across the menu with the caption, centred or left as TextAlign says
        /// (drawn here: Mono draws a label in a menu left-aligned after the image margin).
        /// </summary>
        private class CaptionEntry : ToolStripLabel
        {
            protected override void OnPaint(PaintEventArgs e)
            {
                Rectangle band = new Rectangle(Point.Empty, Size);
                e.Graphics.FillRectangle(SystemBrushes.ControlLight, band);
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine
                    | (TextAlign == ContentAlignment.MiddleCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
                TextRenderer.DrawText(e.Graphics, Text, Font, Rectangle.Inflate(band, -4, 0), ForeColor, flags);
            }
        }

        /// <summary>
        /// The menu entry of one link (Tag = the link), showing the item's caption, image, check, enabled
        /// state and SuperTip text. A click calls the item's PerformClick. The base click closes the whole menu
        /// first (on Mono before Click is raised), so it is skipped for a BarCheckItem whose
        /// CloseSubMenuOnClick is false: that menu stays open and its entries are updated.
        /// </summary>
        private class LinkEntry : ToolStripMenuItem
        {
            private readonly PopupMenu menu;

            public LinkEntry(PopupMenu menu, BarItemLink link)
            {
                this.menu = menu;
                Tag = link;
                Name = link.Item.Name;
                Image = link.Item.ImageOptions.Image;
                UpdateFromItem();
            }

            private BarItem Item => ((BarItemLink)Tag).Item;

            public void UpdateFromItem()
            {
                Text = Item.Caption;
                Enabled = Item.Enabled;
                Checked = Item is BarCheckItem && ((BarCheckItem)Item).Checked;
                ToolTipText = Item.SuperTip?.ToText();
            }

            protected override void OnClick(EventArgs e)
            {
                if (!Enabled)
                    return;
                if (Item is BarSubItem)
                {
                    base.OnClick(e);
                    return;
                }
                BarCheckItem checkItem = Item as BarCheckItem;
                if (checkItem == null || checkItem.CloseSubMenuOnClick)
                    base.OnClick(e);
                menu.ClickEntry((BarItemLink)Tag);
            }
        }
    }
}
