// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraBars: the bar manager, bar items and
// their links, and the popup menu (members only as the product calls them). A PopupMenu is shown as a real
// WinForms ContextMenuStrip built from its links (see XtraBars.Menus.cs); docked toolbars are not drawn, the
// ribbon and its status bar draw the links they hold (XtraBars.Ribbon*.cs).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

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

        /// <summary>The item with that Id, or null.</summary>
        public BarItem FindById(int id)
        {
            foreach (BarItem item in this)
            {
                if (item.Id == id)
                    return item;
            }
            return null;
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
    /// ItemClick follows the ItemClick of every item in Items (and of items clicked through a link
    /// collection this manager owns).
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private int updateCount;

        public event ItemClickEventHandler ItemClick;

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

        internal void RaiseItemClick(ItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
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

    /// <summary>The item's small (16x16) and large (32x32) images; a change redraws the item's links.</summary>
    public class BarItemImageOptions
    {
        private Image image;
        private Image largeImage;

        internal event EventHandler Changed;

        public Image Image
        {
            get => image;
            set { image = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public Image LargeImage
        {
            get => largeImage;
            set { largeImage = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    /// <summary>
    /// A command. PerformClick (or a click on one of its links) raises ItemClick, after any change the item
    /// makes on a click (a check button changes Down, a BarCheckItem its check, first), and then the ItemClick
    /// of its BarManager (a RibbonControl's manager raises the ribbon's ItemClick). Changing Caption, Enabled,
    /// Visibility, SuperTip, the images or any other shown property raises the assembly-internal Changed, so
    /// every rendered link follows at once.
    /// </summary>
    public class BarItem : Component
    {
        private readonly List<BarItemLink> links = new List<BarItemLink>();
        private BarManager manager;
        private string caption = string.Empty;
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;
        private SuperToolTip superTip;
        private BarShortcut itemShortcut = BarShortcut.Empty;
        private RibbonItemStyles ribbonStyle = RibbonItemStyles.All;
        private BarItemLinkAlignment alignment;

        public BarItem()
        {
            Links = new ReadOnlyCollection<BarItemLink>(links);
            ImageOptions.Changed += (sender, e) => OnChanged();
        }

        public event ItemClickEventHandler ItemClick;

        /// <summary>A double click on one of the item's links (the first click of it is a click as well).</summary>
        public event ItemClickEventHandler ItemDoubleClick;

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

        public object Tag { get; set; }

        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

        /// <summary>The small image (the same as ImageOptions.Image).</summary>
        public Image Glyph
        {
            get => ImageOptions.Image;
            set => ImageOptions.Image = value;
        }

        /// <summary>The large image, shown by large ribbon buttons (the same as ImageOptions.LargeImage).</summary>
        public Image LargeGlyph
        {
            get => ImageOptions.LargeImage;
            set => ImageOptions.LargeImage = value;
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; OnChanged(); }
        }

        /// <summary>Never (and OnlyInCustomizing) keeps the item out of menus, ribbons and status bars.</summary>
        public BarItemVisibility Visibility
        {
            get => visibility;
            set { visibility = value; OnChanged(); }
        }

        /// <summary>In menus its text is the entry's tooltip; in a ribbon or status bar the link's tooltip.</summary>
        public SuperToolTip SuperTip
        {
            get => superTip;
            set { superTip = value; OnChanged(); }
        }

        /// <summary>The key that clicks the item on a RibbonForm; BarShortcut.Empty for none.</summary>
        public BarShortcut ItemShortcut
        {
            get => itemShortcut;
            set { itemShortcut = value ?? BarShortcut.Empty; OnChanged(); }
        }

        /// <summary>How ribbon links show the item: Large is a tall button with the large image, otherwise a small row.</summary>
        public RibbonItemStyles RibbonStyle
        {
            get => ribbonStyle;
            set { ribbonStyle = value; OnChanged(); }
        }

        /// <summary>In a status bar, Right puts the item's link at the right end.</summary>
        public BarItemLinkAlignment Alignment
        {
            get => alignment;
            set { alignment = value; OnChanged(); }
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

        /// <summary>True when menus and bars show the item (Visibility Always or OnlyInRuntime).</summary>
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

        /// <summary>Raises ItemDoubleClick, as a double click on a link does.</summary>
        public void PerformDoubleClick()
        {
            PerformDoubleClick(null);
        }

        internal void PerformDoubleClick(BarItemLink link)
        {
            ItemDoubleClick?.Invoke(this, new ItemClickEventArgs(this, link));
        }

        /// <summary>
        /// A click; derived items change their state first, then call this to raise ItemClick and then the
        /// manager's ItemClick (the item's own manager, or else the one owning the clicked link's collection).
        /// </summary>
        protected virtual void OnClick(BarItemLink link)
        {
            ItemClickEventArgs e = new ItemClickEventArgs(this, link);
            ItemClick?.Invoke(this, e);
            BarManager target = Manager ?? link?.Collection?.OwnerManager;
            target?.RaiseItemClick(e);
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

    public enum BarItemLinkAlignment { Default, Left, Right }

    /// <summary>
    /// One appearance of an item in a link collection (a menu, a ribbon group, the quick access toolbar, a
    /// status bar). ScreenBounds is where it is drawn now: the ribbon or status bar control that draws it, or
    /// its entry in an open menu; Rectangle.Empty while it is not shown.
    /// </summary>
    public class BarItemLink
    {
        protected internal BarItemLink(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }

        public int ItemId => Item.Id;

        /// <summary>A separator before this link.</summary>
        public bool BeginGroup { get; set; }

        /// <summary>The key tip letters of the link; kept, key tips are not shown.</summary>
        public string KeyTip { get; set; } = string.Empty;

        public string Caption => Item.Caption;

        /// <summary>The screen rectangle the link is drawn in; Rectangle.Empty while it is not shown.</summary>
        public Rectangle ScreenBounds
        {
            get
            {
                if (View != null && !View.IsDisposed && View.Visible)
                    return View.RectangleToScreen(View.ClientRectangle);
                ToolStripItem entry = MenuEntry;
                ToolStrip owner = entry?.Owner;
                if (entry != null && !entry.IsDisposed && owner != null && !owner.IsDisposed && owner.Visible && entry.Visible)
                    return owner.RectangleToScreen(entry.Bounds);
                return Rectangle.Empty;
            }
        }

        /// <summary>The collection holding this link.</summary>
        internal BarItemLinkCollection Collection { get; set; }

        /// <summary>The ribbon or status bar control drawing this link now, if any.</summary>
        internal Control View { get; set; }

        /// <summary>The entry of an open menu showing this link, if any.</summary>
        internal ToolStripItem MenuEntry { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }

    /// <summary>
    /// The links of a menu, sub-menu, ribbon group, quick access toolbar or status bar. Add(item) makes a link
    /// to the item; the item need not be in any manager's Items. CollectionChanged (Element = the link; Refresh
    /// with no element after Clear) tells whoever draws the links.
    /// </summary>
    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        public event CollectionChangeEventHandler CollectionChanged;

        /// <summary>Gives the manager whose ItemClick follows clicks on these links (a ribbon's, a menu's).</summary>
        internal Func<BarManager> ManagerSource { get; set; }

        internal BarManager OwnerManager => ManagerSource?.Invoke();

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

        /// <summary>Adds a link with its key tip.</summary>
        public BarItemLink Add(BarItem item, string keyTip)
        {
            BarItemLink link = item.CreateLink();
            link.KeyTip = keyTip ?? string.Empty;
            Add(link);
            return link;
        }

        protected override void InsertItem(int index, BarItemLink link)
        {
            base.InsertItem(index, link);
            link.Collection = this;
            link.Item.AddLink(link);
            OnCollectionChanged(CollectionChangeAction.Add, link);
        }

        protected override void RemoveItem(int index)
        {
            BarItemLink link = this[index];
            base.RemoveItem(index);
            link.Collection = null;
            link.Item.RemoveLink(link);
            OnCollectionChanged(CollectionChangeAction.Remove, link);
        }

        protected override void ClearItems()
        {
            foreach (BarItemLink link in this)
            {
                link.Collection = null;
                link.Item.RemoveLink(link);
            }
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

    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

    /// <summary>
    /// A button. ButtonStyle Check (or CheckDropDown, or GroupIndex > 0) makes it a check button: a click
    /// changes Down before ItemClick is raised. DownChanged is raised on every change of Down, set from code or
    /// by a click, and never when the value stays the same.
    /// GroupIndex > 0 makes a radio group among the BarButtonItems of the same manager (a ribbon's Items):
    /// a click makes the item Down (a Down one stays Down unless AllowAllUp), and an item becoming Down
    /// releases the others of its group (each raising its DownChanged, before this item's).
    /// DropDown and CheckDropDown show an arrow that opens DropDownControl (a PopupMenu, GalleryDropDown or
    /// ApplicationMenu) under the link; ActAsDropDown makes the whole button open it.
    /// </summary>
    public class BarButtonItem : BarItem
    {
        private bool down;
        private BarButtonStyle buttonStyle;
        private PopupMenu dropDownControl;
        private bool actAsDropDown;

        public BarButtonItem()
        {
        }

        /// <summary>Makes the item with that caption and adds it to manager.Items.</summary>
        public BarButtonItem(BarManager manager, string caption)
        {
            Caption = caption;
            manager?.Items.Add(this);
        }

        public event ItemClickEventHandler DownChanged;

        public BarButtonStyle ButtonStyle
        {
            get => buttonStyle;
            set { buttonStyle = value; OnChanged(); }
        }

        public bool Down
        {
            get => down;
            set
            {
                if (value == down)
                    return;
                down = value;
                if (down && GroupIndex > 0)
                    ReleaseGroup();
                OnChanged();
                DownChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }

        /// <summary>0 = no group; the same positive value = one radio group within the manager.</summary>
        public int GroupIndex { get; set; }

        /// <summary>In a radio group, lets a click on the Down item release it.</summary>
        public bool AllowAllUp { get; set; }

        /// <summary>The menu or gallery the arrow opens.</summary>
        public PopupMenu DropDownControl
        {
            get => dropDownControl;
            set { dropDownControl = value; OnChanged(); }
        }

        /// <summary>True: a click anywhere on the button opens the drop-down (no ItemClick).</summary>
        public bool ActAsDropDown
        {
            get => actAsDropDown;
            set { actAsDropDown = value; OnChanged(); }
        }

        /// <summary>True for a check button (Check, CheckDropDown, or in a radio group).</summary>
        internal bool IsCheckButton =>
            ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown || GroupIndex > 0;

        /// <summary>True when the button shows an arrow for its drop-down.</summary>
        internal bool HasDropDown =>
            ButtonStyle == BarButtonStyle.DropDown || ButtonStyle == BarButtonStyle.CheckDropDown;

        protected override void OnClick(BarItemLink link)
        {
            if (IsCheckButton)
                Down = GroupIndex > 0 && !AllowAllUp ? true : !Down;
            base.OnClick(link);
        }

        private void ReleaseGroup()
        {
            if (Manager == null)
                return;
            // A copy: a DownChanged handler may change the manager's items.
            foreach (BarItem item in new List<BarItem>(Manager.Items))
            {
                BarButtonItem other = item as BarButtonItem;
                if (other != null && other != this && other.GroupIndex == GroupIndex)
                    other.Down = false;
            }
        }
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

    /// <summary>
    /// An item that opens a sub-menu of its ItemLinks: in a menu a drop-down entry, in a ribbon or status bar
    /// a button whose menu (Strip) opens under it.
    /// </summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            LinksPersistInfo = new LinksInfo(ItemLinks);
            ItemLinks.ManagerSource = () => Manager;
        }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        public LinksInfo LinksPersistInfo { get; }

        /// <summary>The menu last opened from a ribbon or status bar link of this item; null before the first.</summary>
        public ContextMenuStrip Strip { get; private set; }

        /// <summary>Opens the sub-menu with its top-left corner at the screen point.</summary>
        internal void ShowMenu(Point screenPoint)
        {
            LinkMenu.DisposeStrip(Strip);
            Strip = LinkMenu.NewStrip(Name);
            Strip.Items.AddRange(LinkMenu.CreateEntries(ItemLinks));
            Strip.Show(screenPoint);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                LinkMenu.DisposeStrip(Strip);
            base.Dispose(disposing);
        }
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
    /// drop-downs, check marks (BarCheckItem.Checked, a check button's Down), disabled items disabled, the
    /// SuperTip text as tooltip, edit items as their editor and static items as text (see LinkMenu). The
    /// entries follow every change of their items while the menu lives. Clicking an entry calls its item's
    /// PerformClick (so the ItemClick of the item's manager, a ribbon's too, follows); the menu then closes,
    /// unless the item is a BarCheckItem whose CloseSubMenuOnClick is false. CloseUp follows the closing.
    /// Ribbon (or Manager) is the owner whose ItemClick follows clicks on links to items it does not hold.
    /// </summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu()
        {
            LinksPersistInfo = new LinksInfo(ItemLinks);
            ItemLinks.ManagerSource = () => Ribbon?.Manager ?? Manager;
        }

        public PopupMenu(IContainer container) : this()
        {
            container?.Add(this);
        }

        public PopupMenu(BarManager manager) : this()
        {
            Manager = manager;
        }

        public event CancelEventHandler BeforePopup;

        public event EventHandler CloseUp;

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        public LinksInfo LinksPersistInfo { get; }

        public BarManager Manager { get; set; }

        /// <summary>The ribbon the menu belongs to.</summary>
        public RibbonControl Ribbon { get; set; }

        public MenuAppearance MenuAppearance { get; } = new MenuAppearance();

        public string MenuCaption { get; set; } = string.Empty;

        public bool ShowCaption { get; set; }

        public string Name { get; set; }

        /// <summary>The strip last shown (null before the first ShowPopup): what the user sees.</summary>
        public ContextMenuStrip Strip { get; private set; }

        public bool Visible => Strip != null && !Strip.IsDisposed && Strip.Visible;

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
            LinkMenu.DisposeStrip(Strip);
            Strip = CreateStrip();
            Strip.Closed += (sender, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            Strip.Show(screenPoint);
        }

        public void HidePopup()
        {
            if (Visible)
                Strip.Close();
        }

        /// <summary>Builds the strip ShowPopup shows: the caption header, then the links' entries.</summary>
        internal virtual ContextMenuStrip CreateStrip()
        {
            ContextMenuStrip strip = LinkMenu.NewStrip(Name);
            if (ShowCaption)
            {
                strip.Items.Add(LinkMenu.CreateCaption(MenuCaption, MenuAppearance.MenuCaption));
                strip.Items.Add(new ToolStripSeparator());
            }
            strip.Items.AddRange(LinkMenu.CreateEntries(ItemLinks));
            return strip;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                LinkMenu.DisposeStrip(Strip);
            base.Dispose(disposing);
        }
    }
}
