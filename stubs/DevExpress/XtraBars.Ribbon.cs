// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraBars.Ribbon: the ribbon form, the
// ribbon with its pages, groups, quick access toolbar and application menu, and the ribbon status bar (members
// only as the product calls them, plus what the designer writes). The ribbon and the status bar are real
// controls that draw their item links and take clicks (drawing and layout: XtraBars.Ribbon.Views.cs).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>How a ribbon group shows an item's link: Large is a tall button with the large image; the others a small row.</summary>
    [Flags]
    public enum RibbonItemStyles
    {
        Default = 0,
        Large = 1,
        SmallWithText = 2,
        SmallWithoutText = 4,
        All = Large | SmallWithText | SmallWithoutText,
    }

    /// <summary>Where the quick access toolbar is: Default and Above over the page tabs, Below under the pages.</summary>
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }

    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);

    /// <summary>
    /// A right click in the ribbon: HitInfo says what is under the mouse; CustomizationMenu is the menu about to
    /// show. Its ItemLinks are [0] "Add to Quick Access Toolbar" (shown when the item is not on the toolbar),
    /// [1] "Remove from Quick Access Toolbar" (shown when it is), [2] the toolbar's location, [3] "Minimize the
    /// Ribbon". A handler may change the items (e.g. Enabled); ShowCustomizationMenu = false shows no menu.
    /// </summary>
    public class RibbonCustomizationMenuEventArgs : EventArgs
    {
        public RibbonCustomizationMenuEventArgs(RibbonHitInfo hitInfo, PopupMenu customizationMenu)
        {
            HitInfo = hitInfo;
            CustomizationMenu = customizationMenu;
        }

        public RibbonHitInfo HitInfo { get; }

        public PopupMenu CustomizationMenu { get; }

        public bool ShowCustomizationMenu { get; set; } = true;
    }

    /// <summary>The manager of a ribbon's items (RibbonControl.Items); its ItemClick becomes the ribbon's.</summary>
    public class RibbonBarManager : BarManager
    {
        internal RibbonBarManager(RibbonControl ribbon)
        {
            Ribbon = ribbon;
        }

        public RibbonControl Ribbon { get; }
    }

    /// <summary>A form with a ribbon at the top (Ribbon) and a ribbon status bar at the bottom (StatusBar).</summary>
    public class RibbonForm : XtraForm
    {
        private RibbonControl ribbon;
        private RibbonStatusBar statusBar;
        private bool showInTaskbar = true;

        /// <summary>
        /// Applied to the window only before its handle exists: Mono rebuilds the handle when the value changes later
        /// (during Load that breaks closing the form), and an X11 desktop without a taskbar does not need it.
        /// </summary>
        public new bool ShowInTaskbar
        {
            get => showInTaskbar;
            set
            {
                showInTaskbar = value;
                if (!IsHandleCreated)
                    base.ShowInTaskbar = value;
            }
        }

        /// <summary>Setting it docks the ribbon at the top of the form (adding it to Controls if needed).</summary>
        public RibbonControl Ribbon
        {
            get => ribbon;
            set
            {
                ribbon = value;
                if (value != null)
                    DockOnForm(value, DockStyle.Top);
            }
        }

        /// <summary>Setting it docks the status bar at the bottom of the form (adding it to Controls if needed).</summary>
        public RibbonStatusBar StatusBar
        {
            get => statusBar;
            set
            {
                statusBar = value;
                if (value != null)
                    DockOnForm(value, DockStyle.Bottom);
            }
        }

        /// <summary>
        /// An enabled, shown ribbon item whose ItemShortcut is the key is clicked (ribbon ItemClick follows).
        /// While the user types in a text box, combo box or number box, keys without Ctrl or Alt (other than
        /// F1-F24) stay with that editor.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (ribbon != null && !IsEditorKey(keyData) && ribbon.ProcessShortcut(keyData))
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private bool IsEditorKey(Keys keyData)
        {
            if ((keyData & (Keys.Control | Keys.Alt)) != 0)
                return false;
            Keys key = keyData & Keys.KeyCode;
            if (key >= Keys.F1 && key <= Keys.F24)
                return false;
            Control focused = ActiveControl;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
                focused = ((ContainerControl)focused).ActiveControl;
            for (Control control = focused; control != null; control = control.Parent)
            {
                if (control is TextBoxBase || control is ComboBox || control is UpDownBase)
                    return true;
            }
            return false;
        }

        private void DockOnForm(Control control, DockStyle dock)
        {
            control.Dock = dock;
            if (!Controls.Contains(control))
                Controls.Add(control);
            // Docked first, so it takes the edge before any filling control.
            control.SendToBack();
        }
    }

    /// <summary>
    /// The ribbon: a row of page tabs (with the application button at the left and a minimize button at the
    /// right), the selected page's groups under it, and the quick access toolbar above or below. Each group is a
    /// captioned box of its item links: buttons (large or small, check buttons drawn pressed while Down, an
    /// arrow for drop-downs), editors for edit items, text for static items. Everything follows its model at
    /// once (captions, Enabled, Visibility, Down, EditValue, SuperTip as tooltip, groups' Visible/Enabled).
    ///
    /// ItemClick follows the click of every item in Items, wherever it is clicked: a group, the toolbar, the
    /// application menu, a popup menu or gallery of the ribbon, the status bar, a shortcut key (RibbonForm)
    /// or PerformClick. A check button has changed Down before. A right click raises ShowCustomizationMenu
    /// and then shows its menu (add to / remove from the toolbar, toolbar location, minimize).
    /// Designer-style: Items.AddRange, Pages.AddRange, page.Groups.AddRange, group.ItemLinks.Add,
    /// Toolbar.ItemLinks.Add, RepositoryItems.AddRange, ApplicationButtonDropDownControl, StatusBar, between
    /// BeginInit and EndInit.
    /// </summary>
    public partial class RibbonControl : Control, ISupportInitialize
    {
        private readonly RibbonBarManager manager;
        private RibbonPage selectedPage;
        private RibbonQuickAccessToolbarLocation toolbarLocation;
        private bool minimized;
        private RibbonStatusBar statusBar;
        private object applicationButtonDropDownControl;
        private string applicationButtonText = "File";
        private int initCount;

        public RibbonControl()
        {
            manager = new RibbonBarManager(this);
            manager.ItemClick += Manager_ItemClick;
            Pages = new RibbonPageCollection(this);
            Toolbar = new RibbonQuickAccessToolbar(this);
            Dock = DockStyle.Top;
            CreateChrome();
        }

        /// <summary>Any item of Items was clicked (sender = this ribbon).</summary>
        public event ItemClickEventHandler ItemClick;

        /// <summary>A right click in the ribbon, before the customization menu shows.</summary>
        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;

        public event EventHandler SelectedPageChanged;

        public event EventHandler MinimizedChanged;

        /// <summary>The manager holding the ribbon's items.</summary>
        public RibbonBarManager Manager => manager;

        /// <summary>The ribbon's items (Ids, FindById); the items of its groups, toolbar, menus and status bar.</summary>
        public BarItemCollection Items => manager.Items;

        public int MaxItemId
        {
            get => manager.MaxItemId;
            set => manager.MaxItemId = value;
        }

        public RibbonPageCollection Pages { get; }

        /// <summary>The page whose groups are shown; the first visible page until another is chosen.</summary>
        public RibbonPage SelectedPage
        {
            get => selectedPage;
            set
            {
                if (value == selectedPage || (value != null && !Pages.Contains(value)))
                    return;
                selectedPage = value;
                OnStructureChanged();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public RibbonQuickAccessToolbar Toolbar { get; }

        public RibbonQuickAccessToolbarLocation ToolbarLocation
        {
            get => toolbarLocation;
            set { toolbarLocation = value; PerformLayout(); }
        }

        /// <summary>True shows only the page tabs; clicking a tab then shows its page until an item is clicked.</summary>
        public bool Minimized
        {
            get => minimized;
            set
            {
                if (value == minimized)
                    return;
                minimized = value;
                peeking = false;
                PerformLayout();
                Invalidate(true);
                MinimizedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>What the application button opens (an ApplicationMenu or any PopupMenu).</summary>
        public object ApplicationButtonDropDownControl
        {
            get => applicationButtonDropDownControl;
            set
            {
                applicationButtonDropDownControl = value;
                PopupMenu menu = value as PopupMenu;
                if (menu != null && menu.Ribbon == null)
                    menu.Ribbon = this;
            }
        }

        /// <summary>The application button's text ("File" unless set).</summary>
        public string ApplicationButtonText
        {
            get => applicationButtonText;
            set { applicationButtonText = value; appButton.Text = string.IsNullOrEmpty(value) ? "File" : value; }
        }

        /// <summary>Drawn on the application button instead of its text when set.</summary>
        public Image ApplicationIcon
        {
            get => appButton.Image;
            set { appButton.Image = value; appButton.Invalidate(); }
        }

        /// <summary>The repository items of the ribbon's edit items (kept; each BarEditItem uses its Edit).</summary>
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        /// <summary>The status bar of the ribbon's form; its links' clicks are the ribbon's item clicks too.</summary>
        public RibbonStatusBar StatusBar
        {
            get => statusBar;
            set
            {
                if (value == statusBar)
                    return;
                statusBar = value;
                if (value != null && value.Ribbon != this)
                    value.Ribbon = this;
            }
        }

        /// <summary>Asked (GetActiveObjectInfo) for the tooltip of the ribbon point under the mouse, when set.</summary>
        public ToolTipController ToolTipController { get; set; }

        /// <summary>Kept; the toolbar has no customize button.</summary>
        public bool ShowToolbarCustomizeItem { get; set; }

        /// <summary>Kept; every page is shown as a tab.</summary>
        public bool ShowPageHeadersMode { get; set; }

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount == 0)
                return;
            initCount--;
            if (initCount == 0)
                OnStructureChanged();
        }

        /// <summary>What is at the point (client coordinates of the ribbon), from the drawn layout.</summary>
        public RibbonHitInfo CalcHitInfo(Point point)
        {
            return HitTest(point);
        }

        /// <summary>Clicks the enabled, shown item whose ItemShortcut is the key; false when there is none.</summary>
        internal bool ProcessShortcut(Keys keyData)
        {
            if (keyData == Keys.None)
                return false;
            foreach (BarItem item in new List<BarItem>(Items))
            {
                if (item.ItemShortcut.Key == keyData && item.Enabled && item.IsShownAtRuntime)
                {
                    item.PerformClick(item.Links.Count > 0 ? item.Links[0] : null);
                    return true;
                }
            }
            return false;
        }

        /// <summary>Pages, groups or links changed: rebuild what is drawn (after EndInit when initializing).</summary>
        internal void OnStructureChanged()
        {
            if (initCount > 0)
                return;
            if (selectedPage != null && !Pages.Contains(selectedPage))
                selectedPage = null;
            if (selectedPage == null)
            {
                foreach (RibbonPage page in Pages)
                {
                    if (page.Visible)
                    {
                        selectedPage = page;
                        break;
                    }
                }
            }
            RebuildViews();
        }

        /// <summary>A group's Text, Visible or Enabled changed.</summary>
        internal void OnGroupChanged(RibbonPageGroup group)
        {
            if (initCount > 0)
                return;
            UpdateGroupView(group);
        }

        internal void OnToolbarChanged()
        {
            if (initCount > 0)
                return;
            RebuildToolbar();
        }

        private void Manager_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (peeking)
            {
                peeking = false;
                PerformLayout();
            }
            ItemClick?.Invoke(this, e);
        }
    }

    public class RibbonPageCollection : Collection<RibbonPage>
    {
        private readonly RibbonControl ribbon;

        internal RibbonPageCollection(RibbonControl ribbon)
        {
            this.ribbon = ribbon;
        }

        public void AddRange(RibbonPage[] pages)
        {
            foreach (RibbonPage page in pages)
                Add(page);
        }

        protected override void InsertItem(int index, RibbonPage page)
        {
            base.InsertItem(index, page);
            page.Ribbon = ribbon;
            ribbon.OnStructureChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Ribbon = null;
            base.RemoveItem(index);
            ribbon.OnStructureChanged();
        }

        protected override void ClearItems()
        {
            foreach (RibbonPage page in this)
                page.Ribbon = null;
            base.ClearItems();
            ribbon.OnStructureChanged();
        }

        protected override void SetItem(int index, RibbonPage page)
        {
            this[index].Ribbon = null;
            base.SetItem(index, page);
            page.Ribbon = ribbon;
            ribbon.OnStructureChanged();
        }
    }

    /// <summary>A ribbon page: a tab (Text) and its groups. PageIndex is its place in the ribbon's Pages.</summary>
    public class RibbonPage : Component
    {
        private string text = string.Empty;
        private bool visible = true;

        public RibbonPage()
        {
            Groups = new RibbonPageGroupCollection(this);
        }

        public RibbonPage(string text) : this()
        {
            Text = text;
        }

        public string Name { get; set; }

        public string Text
        {
            get => text;
            set { text = value ?? string.Empty; Ribbon?.OnStructureChanged(); }
        }

        public bool Visible
        {
            get => visible;
            set { visible = value; Ribbon?.OnStructureChanged(); }
        }

        public string KeyTip { get; set; } = string.Empty;

        public object Tag { get; set; }

        public RibbonPageGroupCollection Groups { get; }

        /// <summary>The ribbon whose Pages hold this page; null while it is in none.</summary>
        public RibbonControl Ribbon { get; internal set; }

        /// <summary>The page's index in the ribbon's Pages (-1 while it is in none).</summary>
        public int PageIndex => Ribbon != null ? Ribbon.Pages.IndexOf(this) : -1;

        public override string ToString()
        {
            return Text;
        }
    }

    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        private readonly RibbonPage page;

        internal RibbonPageGroupCollection(RibbonPage page)
        {
            this.page = page;
        }

        public void AddRange(RibbonPageGroup[] groups)
        {
            foreach (RibbonPageGroup group in groups)
                Add(group);
        }

        protected override void InsertItem(int index, RibbonPageGroup group)
        {
            base.InsertItem(index, group);
            group.Page = page;
            page.Ribbon?.OnStructureChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Page = null;
            base.RemoveItem(index);
            page.Ribbon?.OnStructureChanged();
        }

        protected override void ClearItems()
        {
            foreach (RibbonPageGroup group in this)
                group.Page = null;
            base.ClearItems();
            page.Ribbon?.OnStructureChanged();
        }

        protected override void SetItem(int index, RibbonPageGroup group)
        {
            this[index].Page = null;
            base.SetItem(index, group);
            group.Page = page;
            page.Ribbon?.OnStructureChanged();
        }
    }

    /// <summary>A captioned group (Text) of item links on a page. Visible hides it; Enabled false disables its links.</summary>
    public class RibbonPageGroup : Component
    {
        private string text = string.Empty;
        private bool visible = true;
        private bool enabled = true;

        public RibbonPageGroup()
        {
            ItemLinks.ManagerSource = () => Page?.Ribbon?.Manager;
            ItemLinks.CollectionChanged += (sender, e) => Page?.Ribbon?.OnStructureChanged();
        }

        public RibbonPageGroup(string text) : this()
        {
            Text = text;
        }

        public string Name { get; set; }

        public string Text
        {
            get => text;
            set { text = value ?? string.Empty; Page?.Ribbon?.OnGroupChanged(this); }
        }

        public bool Visible
        {
            get => visible;
            set { visible = value; Page?.Ribbon?.OnGroupChanged(this); }
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; Page?.Ribbon?.OnGroupChanged(this); }
        }

        /// <summary>Kept; groups draw no caption button.</summary>
        public bool ShowCaptionButton { get; set; } = true;

        /// <summary>Kept; captions are drawn in full.</summary>
        public bool AllowTextClipping { get; set; } = true;

        public string KeyTip { get; set; } = string.Empty;

        public object Tag { get; set; }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        /// <summary>The page whose Groups hold this group; null while it is in none.</summary>
        public RibbonPage Page { get; internal set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>The quick access toolbar: its links are drawn as small buttons; CollectionChanged follows every add and remove.</summary>
    public class RibbonQuickAccessToolbar
    {
        internal RibbonQuickAccessToolbar(RibbonControl ribbon)
        {
            Ribbon = ribbon;
            ItemLinks.ManagerSource = () => ribbon.Manager;
            ItemLinks.CollectionChanged += (sender, e) => ribbon.OnToolbarChanged();
        }

        public RibbonControl Ribbon { get; }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    /// <summary>The application button's menu: its ItemLinks as a menu under the button.</summary>
    public class ApplicationMenu : PopupMenu
    {
        public ApplicationMenu()
        {
        }

        public ApplicationMenu(IContainer container) : base(container)
        {
        }

        /// <summary>Kept; the menu has no right pane.</summary>
        public bool ShowRightPane { get; set; }
    }

    /// <summary>
    /// The status bar at the bottom of a RibbonForm: its ItemLinks from left to right (links of items with
    /// Alignment Right at the right end), drawn like the ribbon's small links: buttons, editors for edit
    /// items, text for static items (a Spring static item takes the room left). Clicks on its links are the
    /// ribbon's item clicks too (Ribbon).
    /// </summary>
    public partial class RibbonStatusBar : Control
    {
        private RibbonControl ribbon;

        public RibbonStatusBar()
        {
            ItemLinks.ManagerSource = () => ribbon?.Manager;
            ItemLinks.CollectionChanged += (sender, e) => RebuildViews();
            Dock = DockStyle.Bottom;
            InitializeView();
        }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        public RibbonControl Ribbon
        {
            get => ribbon;
            set
            {
                if (value == ribbon)
                    return;
                ribbon = value;
                if (value != null && value.StatusBar != this)
                    value.StatusBar = this;
            }
        }
    }
}
