using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;

namespace GaltarixVRS.Common.UI
{
    /// <summary>A status bar control was clicked (a fit, actual size, zoom rectangle or pan button).</summary>
    public class StatusBarControlClickedEventArgs : EventArgs
    {
        public StatusBarControlClickedEventArgs(DorvolinRibbonStatusBarControlEnum control, bool down)
        {
            Control = control;
            Down = down;
        }

        public DorvolinRibbonStatusBarControlEnum Control { get; private set; }

        /// <summary>For the toggle buttons (zoom rectangle, pan): whether the button is now down.</summary>
        public bool Down { get; private set; }
    }

    /// <summary>
    /// The console's status bar. Besides the links the window adds (page buttons, page box,
    /// scanner name, status text, save progress), it has its own items at its right end: the
    /// single image / thumbnail view toggle, fit to page, fit vertically, fit horizontally, actual
    /// size, zoom rectangle, pan, the zoom scale (percent of the page, or the thumbnail size) and
    /// the page indicator ("Page 2 of 5"). Its events come on the UI thread.
    /// </summary>
    public class GaltarixRibbonStatusBar : RibbonStatusBar
    {
        private const int ViewGroupIndex = 9101;
        private const int FitGroupIndex = 9102;

        private readonly Dictionary<DorvolinRibbonStatusBarControlEnum, BarItem> m_items =
            new Dictionary<DorvolinRibbonStatusBarControlEnum, BarItem>();
        private readonly BarButtonItem m_singleImage;
        private readonly BarButtonItem m_thumbnail;
        private readonly BarEditItem m_zoomScale;
        private readonly RepositoryItemSpinEdit m_zoomScaleEdit;
        private readonly BarStaticItem m_pageIndicator;
        private readonly BarButtonItem m_save;
        private ViewModeEnum m_viewMode = ViewModeEnum.Thumbnail;
        private bool m_settingZoom;
        private bool m_ownItemsAdded;

        /// <summary>The view mode changed (by its toggle, or by setting ViewMode).</summary>
        public event EventHandler<ViewModeChangedEventArgs> ViewModeChanged;

        /// <summary>The user finished choosing a zoom scale in the zoom box.</summary>
        public event EventHandler EndZoomingByMouse;

        /// <summary>A fit, actual size, zoom rectangle or pan button was clicked.</summary>
        public event EventHandler<StatusBarControlClickedEventArgs> ControlClicked;

        /// <summary>The user chose a zoom scale (percent in the single image view, thumbnail size in the thumbnail view).</summary>
        public event EventHandler ZoomScaleChanged;

        public GaltarixRibbonStatusBar()
        {
            m_singleImage = Button("barButtonItem_Statusbar_SingleImageView", "Page", DorvolinRibbonStatusBarControlEnum.SingleImageView, ViewGroupIndex);
            m_thumbnail = Button("barButtonItem_Statusbar_ThumbnailView", "Thumbs", DorvolinRibbonStatusBarControlEnum.ThumbnailView, ViewGroupIndex);
            m_thumbnail.Down = true;
            Button("barButtonItem_Statusbar_FitToPage", "Fit", DorvolinRibbonStatusBarControlEnum.FitToPage, FitGroupIndex).Down = true;
            Button("barButtonItem_Statusbar_FitToVertical", "Height", DorvolinRibbonStatusBarControlEnum.FitToVertical, FitGroupIndex);
            Button("barButtonItem_Statusbar_FitToHorizontal", "Width", DorvolinRibbonStatusBarControlEnum.FitToHorizontal, FitGroupIndex);
            Button("barButtonItem_Statusbar_ActualSize", "1:1", DorvolinRibbonStatusBarControlEnum.ActualSize, FitGroupIndex);
            BarButtonItem zoomRectangle = Button("barButtonItem_Statusbar_ZoomRectangle", "Area", DorvolinRibbonStatusBarControlEnum.ZoomRectangle, 0);
            zoomRectangle.ButtonStyle = BarButtonStyle.Check;
            BarButtonItem pan = Button("barButtonItem_Statusbar_Pan", "Pan", DorvolinRibbonStatusBarControlEnum.Pan, 0);
            pan.ButtonStyle = BarButtonStyle.Check;

            m_zoomScaleEdit = new RepositoryItemSpinEdit { MinValue = 5, MaxValue = 800, Increment = 10, IsFloatValue = false };
            m_zoomScale = new BarEditItem { Name = "barEditItem_Statusbar_ZoomScale", Caption = string.Empty, Edit = m_zoomScaleEdit, EditWidth = 56, EditValue = 100 };
            m_zoomScale.Alignment = BarItemLinkAlignment.Right;
            m_zoomScale.EditValueChanged += ZoomScale_EditValueChanged;
            m_items[DorvolinRibbonStatusBarControlEnum.ZoomScale] = m_zoomScale;

            m_pageIndicator = new BarStaticItem { Name = "barStaticItem_Statusbar_PageIndicator", Caption = string.Empty, MinWidth = 80 };
            m_pageIndicator.Alignment = BarItemLinkAlignment.Right;
            m_items[DorvolinRibbonStatusBarControlEnum.PageIndicator] = m_pageIndicator;

            // The status bar's save control is the ribbon's Save; it is not shown here.
            m_save = new BarButtonItem { Name = "barButtonItem_Statusbar_Save", Caption = "Save", Visibility = BarItemVisibility.Never };
            m_items[DorvolinRibbonStatusBarControlEnum.Save] = m_save;

            AddOwnItems();
        }

        /// <summary>The items of the status bar's own controls, in the order they are shown.</summary>
        public IEnumerable<BarItem> OwnItems
        {
            get
            {
                yield return m_items[DorvolinRibbonStatusBarControlEnum.SingleImageView];
                yield return m_items[DorvolinRibbonStatusBarControlEnum.ThumbnailView];
                yield return m_items[DorvolinRibbonStatusBarControlEnum.FitToPage];
                yield return m_items[DorvolinRibbonStatusBarControlEnum.FitToVertical];
                yield return m_items[DorvolinRibbonStatusBarControlEnum.FitToHorizontal];
                yield return m_items[DorvolinRibbonStatusBarControlEnum.ActualSize];
                yield return m_items[DorvolinRibbonStatusBarControlEnum.ZoomRectangle];
                yield return m_items[DorvolinRibbonStatusBarControlEnum.Pan];
                yield return m_zoomScale;
                yield return m_pageIndicator;
            }
        }

        private void AddOwnItems()
        {
            if (m_ownItemsAdded)
                return;
            m_ownItemsAdded = true;
            foreach (BarItem item in OwnItems)
                ItemLinks.Add(item);
        }

        private BarButtonItem Button(string name, string caption, DorvolinRibbonStatusBarControlEnum control, int groupIndex)
        {
            BarButtonItem item = new BarButtonItem { Name = name, Caption = caption, GroupIndex = groupIndex };
            item.Alignment = BarItemLinkAlignment.Right;
            item.ItemClick += (s, e) => OnOwnButtonClick(control, item);
            m_items[control] = item;
            return item;
        }

        /// <summary>The single image or the thumbnail view; setting it updates the toggle and raises ViewModeChanged.</summary>
        public ViewModeEnum ViewMode
        {
            get { return m_viewMode; }
            set
            {
                if (m_viewMode == value)
                    return;
                ViewModeEnum old = m_viewMode;
                m_viewMode = value;
                m_singleImage.Down = value == ViewModeEnum.SingleImage;
                m_thumbnail.Down = value == ViewModeEnum.Thumbnail;
                EventHandler<ViewModeChangedEventArgs> handler = ViewModeChanged;
                if (handler != null)
                    handler(this, new ViewModeChangedEventArgs(old, value));
            }
        }

        /// <summary>The zoom box's value (set from code raises no ZoomScaleChanged).</summary>
        public int ZoomScaleValue
        {
            get
            {
                try
                {
                    return Convert.ToInt32(m_zoomScale.EditValue);
                }
                catch (Exception)
                {
                    return 100;
                }
            }
            set
            {
                m_settingZoom = true;
                try
                {
                    m_zoomScaleEdit.MaxValue = Math.Max(m_zoomScaleEdit.MaxValue, value);
                    m_zoomScaleEdit.MinValue = Math.Min(m_zoomScaleEdit.MinValue, value);
                    m_zoomScale.EditValue = value;
                }
                finally
                {
                    m_settingZoom = false;
                }
            }
        }

        /// <summary>Enables or disables one of the status bar's controls.</summary>
        public void EnableControl(DorvolinRibbonStatusBarControlEnum control, bool enabled)
        {
            BarItem item;
            if (m_items.TryGetValue(control, out item))
                item.Enabled = enabled;
            if (control == DorvolinRibbonStatusBarControlEnum.FitToPage)
                m_zoomScale.Enabled = enabled || m_viewMode == ViewModeEnum.Thumbnail;
        }

        /// <summary>The item of one of the status bar's controls (never null).</summary>
        public BarItem GetBarItem(DorvolinRibbonStatusBarControlEnum control)
        {
            BarItem item;
            return m_items.TryGetValue(control, out item) ? item : m_pageIndicator;
        }

        public void SetBarItemShortcut(DorvolinRibbonStatusBarControlEnum control, Keys key)
        {
            BarItem item;
            if (m_items.TryGetValue(control, out item))
                item.ItemShortcut = new BarShortcutEx(key);
        }

        /// <summary>Presses the fit button of the zoom mode (none for a free or percent zoom).</summary>
        public void ShowZoomMode(ZoomMode zoomMode)
        {
            SetDown(DorvolinRibbonStatusBarControlEnum.FitToPage, zoomMode == ZoomMode.FitToPage);
            SetDown(DorvolinRibbonStatusBarControlEnum.FitToVertical, zoomMode == ZoomMode.FitToHeight);
            SetDown(DorvolinRibbonStatusBarControlEnum.FitToHorizontal, zoomMode == ZoomMode.FitToWidth);
            SetDown(DorvolinRibbonStatusBarControlEnum.ActualSize, zoomMode == ZoomMode.PercentOfSize && ZoomScaleValue == 100);
        }

        /// <summary>Whether the zoom rectangle or the pan button is down.</summary>
        public bool IsDown(DorvolinRibbonStatusBarControlEnum control)
        {
            BarButtonItem item = GetBarItem(control) as BarButtonItem;
            return item != null && item.Down;
        }

        public void SetDown(DorvolinRibbonStatusBarControlEnum control, bool down)
        {
            BarItem item;
            BarButtonItem button;
            if (m_items.TryGetValue(control, out item) && (button = item as BarButtonItem) != null && button.Down != down)
                button.Down = down;
        }

        /// <summary>The page indicator's text: "Page n of m" (empty for no page).</summary>
        public void SetPageIndicator(int pageNumber, int pageCount)
        {
            m_pageIndicator.Caption = pageCount <= 0 || pageNumber <= 0 ? string.Empty
                : string.Format("Page {0} of {1}", pageNumber, pageCount);
        }

        private void OnOwnButtonClick(DorvolinRibbonStatusBarControlEnum control, BarButtonItem item)
        {
            switch (control)
            {
                case DorvolinRibbonStatusBarControlEnum.SingleImageView:
                    ViewMode = ViewModeEnum.SingleImage;
                    break;
                case DorvolinRibbonStatusBarControlEnum.ThumbnailView:
                    ViewMode = ViewModeEnum.Thumbnail;
                    break;
                default:
                    if (control == DorvolinRibbonStatusBarControlEnum.ZoomRectangle && item.Down)
                        SetDown(DorvolinRibbonStatusBarControlEnum.Pan, false);
                    if (control == DorvolinRibbonStatusBarControlEnum.Pan && item.Down)
                        SetDown(DorvolinRibbonStatusBarControlEnum.ZoomRectangle, false);
                    EventHandler<StatusBarControlClickedEventArgs> handler = ControlClicked;
                    if (handler != null)
                        handler(this, new StatusBarControlClickedEventArgs(control, item.Down));
                    break;
            }
        }

        private void ZoomScale_EditValueChanged(object sender, EventArgs e)
        {
            if (m_settingZoom)
                return;
            EventHandler handler = ZoomScaleChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
            EventHandler end = EndZoomingByMouse;
            if (end != null)
                end(this, EventArgs.Empty);
        }
    }

    /// <summary>A drop-down button that can be highlighted (shown as active), e.g. when barcode types are chosen.</summary>
    public class BarHighlightDropdownButton : BarButtonItem
    {
        private bool m_highlighted;

        public bool Highlighted
        {
            get { return m_highlighted; }
            set
            {
                if (m_highlighted == value)
                    return;
                m_highlighted = value;
                OnChanged();
            }
        }
    }

    /// <summary>The product's spin editor (whole numbers).</summary>
    public class RepositoryItemSpinEditEx : RepositoryItemSpinEdit
    {
        public RepositoryItemSpinEditEx()
        {
            IsFloatValue = false;
        }
    }

    /// <summary>The product's image combo box editor.</summary>
    public class RepositoryItemImageComboBoxEx : RepositoryItemImageComboBox
    {
    }

    /// <summary>The product's item shortcut: a key with its modifiers.</summary>
    public class BarShortcutEx : BarShortcut
    {
        public BarShortcutEx(Keys key) : base(key)
        {
        }
    }
}
