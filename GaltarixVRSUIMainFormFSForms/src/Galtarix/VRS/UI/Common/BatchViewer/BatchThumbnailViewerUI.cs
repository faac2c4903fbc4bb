/*
 * Shows the pages as large-icon thumbnails in a ListView. Each item's Tag holds its PageBase, and
 * its image index points into a shared image list. SetPages rebuilds items, images and the page
 * list from scratch, then calls SetActive. SetActive and SetSelection change the list from code
 * while m_updating is set, so List_ItemSelectionChanged forwards nothing for them. User actions
 * come back as events: releasing the mouse over an item raises ActivePageChanged, a selection
 * change raises SelectionChanged with every selected page, and a double click raises
 * PageDoubleClicked for the focused item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using Galtarix.VRS.UI.Common.DocumentManager;

namespace Galtarix.VRS.UI.Common.BatchViewer
{
    /// <summary>The thumbnail viewer's tooltips.</summary>
    public class GaltarixToolTipController : ToolTipController
    {
    }

    /// <summary>The thumbnail viewer's vertical scroll bar.</summary>
    public class GaltarixVScrollBar : VScrollBar
    {
    }

    /// <summary>
    /// The thumbnails of the document's pages, in a list: a click makes a page the active
    /// (current) one, Ctrl and Shift clicks select several; a double click shows the page alone.
    /// Its events come on the UI thread.
    /// </summary>
    public class BatchThumbnailViewerUI : UserControl
    {
        /// <summary>
        /// Item i shows image i of m_images and holds m_pages[i] in its Tag. SetPages builds all
        /// three together, and SetActive relies on m_pages.IndexOf giving the item's index.
        /// </summary>
        private readonly ListView m_list = new ListView();
        private readonly ImageList m_images = new ImageList();
        private readonly List<PageBase> m_pages = new List<PageBase>();
        private GaltarixToolTipController m_toolTipController;
        private GaltarixVScrollBar m_scrollBar;
        private int m_thumbnailSize = 120;
        /// <summary>
        /// True while code is changing the list, so the ItemSelectionChanged events those changes
        /// raise are not passed on as SelectionChanged.
        /// </summary>
        private bool m_updating;

        /// <summary>The user made a page active (a click).</summary>
        public event EventHandler<ThumbnailPageEventArgs> ActivePageChanged;

        /// <summary>The user changed the selection (all selected pages now).</summary>
        public event EventHandler<ThumbnailSelectionEventArgs> SelectionChanged;

        /// <summary>The user double-clicked a page.</summary>
        public event EventHandler<ThumbnailPageEventArgs> PageDoubleClicked;

        public BatchThumbnailViewerUI()
        {
            m_images.ColorDepth = ColorDepth.Depth32Bit;
            // One size applies to every image in an ImageList, so all thumbnails share this square
            // size.
            m_images.ImageSize = new Size(m_thumbnailSize, m_thumbnailSize);
            m_list.Dock = DockStyle.Fill;
            m_list.View = View.LargeIcon;
            m_list.LargeImageList = m_images;
            m_list.MultiSelect = true;
            // With HideSelection false, selected thumbnails stay highlighted after the list loses
            // focus.
            m_list.HideSelection = false;
            m_list.Name = "listViewThumbnails";
            m_list.BackColor = SystemColors.AppWorkspace;
            m_list.ItemSelectionChanged += List_ItemSelectionChanged;
            m_list.MouseUp += List_MouseUp;
            m_list.DoubleClick += List_DoubleClick;
            Controls.Add(m_list);
            ScrollToActive = true;
        }

        public void Initialize(GaltarixToolTipController toolTipController, object imageCache, object contextMenu, object options,
                               GaltarixVScrollBar scrollBar)
        {
            m_toolTipController = toolTipController;
            m_scrollBar = scrollBar;
        }

        /// <summary>Scroll the active page into view when it changes.</summary>
        public bool ScrollToActive { get; set; }

        /// <summary>One document only (no document headers).</summary>
        public bool SingleDocument { get; set; }

        /// <summary>Gets the command keys while the list has the focus first (true: the key is used up).</summary>
        public Func<Keys, bool> CommandKeyHandler { get; set; }

        public int ThumbnailSize
        {
            get { return m_thumbnailSize; }
            set
            {
                // Clamped to 32..256, for example 300 becomes 256 and 10 becomes 32. A value that
                // clamps to the current size returns early and rebuilds nothing.
                int size = Math.Max(32, Math.Min(256, value));
                if (size == m_thumbnailSize)
                    return;
                m_thumbnailSize = size;
                // A copy is passed because SetPages clears m_pages before adding the pages it was
                // given; passing m_pages itself would leave the list empty. The active page is
                // kept.
                SetPages(m_pages.ToList(), ActivePage);
            }
        }

        public IList<PageBase> Pages
        {
            // A read-only view of the live list, so it reflects later SetPages calls.
            get { return m_pages.AsReadOnly(); }
        }

        public PageBase ActivePage { get; private set; }

        public IList<PageBase> SelectedPages
        {
            // Built fresh on each call from the items selected now.
            get { return m_list.SelectedItems.Cast<ListViewItem>().Select(i => (PageBase)i.Tag).ToList(); }
        }

        /// <summary>Shows these pages, the active one marked.</summary>
        public void SetPages(IList<PageBase> pages, PageBase active)
        {
            m_updating = true;
            try
            {
                // BeginUpdate holds redrawing while every item is replaced; the finally block
                // makes sure EndUpdate runs even if adding fails.
                m_list.BeginUpdate();
                m_list.Items.Clear();
                m_images.Images.Clear();
                // Set again after clearing so that a changed ThumbnailSize applies to the new
                // images.
                m_images.ImageSize = new Size(m_thumbnailSize, m_thumbnailSize);
                m_pages.Clear();
                m_pages.AddRange(pages);
                for (int i = 0; i < m_pages.Count; i++)
                {
                    PageBase page = m_pages[i];
                    Image thumbnail;
                    try
                    {
                        // GetThumbnail keeps one thumbnail per page for the last size asked. If
                        // loading fails, a blank bitmap of the same size is used, so image indices
                        // still line up with item indices.
                        thumbnail = page.GetThumbnail(m_thumbnailSize);
                    }
                    catch (Exception)
                    {
                        thumbnail = new Bitmap(m_thumbnailSize, m_thumbnailSize);
                    }
                    m_images.Images.Add(thumbnail);
                    // The text is the page number and the name follows it, for example page 3
                    // gives "page3".
                    ListViewItem item = new ListViewItem(page.Number.ToString(), i) { Tag = page, Name = "page" + page.Number };
                    m_list.Items.Add(item);
                }
            }
            finally
            {
                m_list.EndUpdate();
                m_updating = false;
            }
            // Called after m_updating is cleared; SetActive sets and clears the flag itself.
            SetActive(active);
        }

        /// <summary>Marks the active page (and scrolls to it).</summary>
        public void SetActive(PageBase page)
        {
            // ActivePage is set even when the page is null or not in the list; in that case no
            // item is focused or scrolled to.
            ActivePage = page;
            m_updating = true;
            try
            {
                foreach (ListViewItem item in m_list.Items)
                    item.Font = item.Tag == page ? new Font(m_list.Font, FontStyle.Bold) : m_list.Font;
                int index = page == null ? -1 : m_pages.IndexOf(page);
                if (index >= 0)
                {
                    // Moving the focus here also decides which page a later double click reports.
                    m_list.FocusedItem = m_list.Items[index];
                    if (ScrollToActive)
                        m_list.EnsureVisible(index);
                }
            }
            finally
            {
                m_updating = false;
            }
        }

        /// <summary>Selects these pages (no SelectionChanged).</summary>
        public void SetSelection(IEnumerable<PageBase> pages)
        {
            // A null argument clears the selection. Duplicate pages make no difference in the set.
            HashSet<PageBase> selected = new HashSet<PageBase>(pages ?? Enumerable.Empty<PageBase>());
            m_updating = true;
            try
            {
                foreach (ListViewItem item in m_list.Items)
                    item.Selected = selected.Contains((PageBase)item.Tag);
            }
            finally
            {
                m_updating = false;
            }
        }

        private void List_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (m_updating)
                return;
            if (SelectionChanged != null)
                SelectionChanged(this, new ThumbnailSelectionEventArgs(SelectedPages));
        }

        private void List_MouseUp(object sender, MouseEventArgs e)
        {
            // Any mouse button, as long as the pointer is over an item; releasing over empty space
            // raises nothing. ActivePage is not changed here, only by SetActive or SetPages.
            ListViewItem item = m_list.GetItemAt(e.X, e.Y);
            if (item != null && ActivePageChanged != null)
                ActivePageChanged(this, new ThumbnailPageEventArgs((PageBase)item.Tag));
        }

        private void List_DoubleClick(object sender, EventArgs e)
        {
            // Reports the focused item, not the one under the pointer.
            ListViewItem item = m_list.FocusedItem;
            if (item != null && PageDoubleClicked != null)
                PageDoubleClicked(this, new ThumbnailPageEventArgs((PageBase)item.Tag));
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // A true return from the handler consumes the key before the base processing sees it.
            Func<Keys, bool> handler = CommandKeyHandler;
            if (handler != null && handler(keyData))
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// This hides Control.Focus rather than overriding it, so a call made through a Control
        /// reference focuses the user control and not the list.
        /// </summary>
        public new bool Focus()
        {
            return m_list.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            // m_images is not a child control, so it is disposed here; m_list is in Controls and
            // is disposed by the base.
            if (disposing)
                m_images.Dispose();
            base.Dispose(disposing);
        }
    }

    public class ThumbnailPageEventArgs : EventArgs
    {
        public ThumbnailPageEventArgs(PageBase page)
        {
            Page = page;
        }

        public PageBase Page { get; private set; }
    }

    public class ThumbnailSelectionEventArgs : EventArgs
    {
        public ThumbnailSelectionEventArgs(IList<PageBase> pages)
        {
            Pages = pages;
        }

        public IList<PageBase> Pages { get; private set; }
    }
}
