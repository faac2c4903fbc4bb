/*
 * Connects the document, the thumbnail view and the status bar; Initialize subscribes to their
 * events and Exit removes the same handlers. Document changes to the page list, the current page
 * and the selection are pushed into the view. Clicks in the view go back through
 * Commands.GotoPage, and the view's selection goes to the document. The thumbnail size is held
 * here and clamped to 48 to 256 pixels; it changes in steps of 16 by the zoom keys, or is taken
 * from the status bar's zoom box while the thumbnail mode is active. Each real change is passed to
 * the view and announced by RequestUpdateZoomScaleUI.
 */
using System;
using System.Windows.Forms;
using Galtarix.VRS.UI.CommandsManagerFS;
using Galtarix.VRS.UI.Common.BatchViewer;
using Galtarix.VRS.UI.Common.JobBaseManager.Events;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.DocumentManagerFS;
using GaltarixVRS.Common;
using GaltarixVRS.Common.UI;

namespace Galtarix.VRS.UI.ThumbnailManagerFS
{
    /// <summary>
    /// Drives the thumbnail view: it shows the document's pages, makes a clicked page current,
    /// gives the document the selection, follows the status bar's view toggle and zoom box (the
    /// thumbnail size), and acts on the "Thumbnail" keys while the view has the focus. Everything
    /// runs on the UI thread; RequestUpdateZoomScaleUI is raised there when the size changes.
    /// </summary>
    public class BatchThumbnailViewerManager : IKeyboardActor
    {
        public const string ActorName = "Thumbnail";
        /// <summary>
        /// Limits that ThumbnailDisplaySize clamps to; values outside them are not rejected.
        /// </summary>
        public const int MinThumbnailSize = 48;
        public const int MaxThumbnailSize = 256;
        /// <summary>
        /// Pixels added or removed by each zoom key.
        /// </summary>
        private const int ZoomStep = 16;

        private Commands m_commands;
        private DocumentManager m_documentManager;
        private BatchThumbnailViewerUI m_viewer;
        private Form m_owner;
        private GaltarixRibbonStatusBar m_statusBar;
        /// <summary>
        /// Starting thumbnail size, which Initialize gives to the view.
        /// </summary>
        private int m_thumbnailSize = 120;

        /// <summary>The thumbnail size changed: the status bar's zoom box should show it.</summary>
        public event EventHandler RequestUpdateZoomScaleUI;

        public static BatchThumbnailViewerManager CreateInstance()
        {
            // Instances are made only through this factory, because the constructor is private.
            return new BatchThumbnailViewerManager();
        }

        private BatchThumbnailViewerManager()
        {
        }

        public void Initialize(Commands commands, DocumentManager documentManager, BatchThumbnailViewerUI viewer, Form owner,
                               GaltarixRibbonStatusBar statusBar)
        {
            m_commands = commands;
            m_documentManager = documentManager;
            m_viewer = viewer;
            m_owner = owner;
            m_statusBar = statusBar;
            if (m_documentManager != null)
            {
                m_documentManager.PagesListChanged += DocumentManager_PagesListChanged;
                m_documentManager.CurrentPageChanged += DocumentManager_CurrentPageChanged;
                // Selecting and unselecting both re-read the whole selection through one handler.
                m_documentManager.PagesSelected += DocumentManager_SelectionChanged;
                m_documentManager.PagesUnselected += DocumentManager_SelectionChanged;
            }
            if (m_viewer != null)
            {
                // The view starts at the same size as m_thumbnailSize.
                m_viewer.ThumbnailSize = m_thumbnailSize;
                m_viewer.ActivePageChanged += Viewer_ActivePageChanged;
                m_viewer.SelectionChanged += Viewer_SelectionChanged;
                m_viewer.PageDoubleClicked += Viewer_PageDoubleClicked;
                m_viewer.CommandKeyHandler = key => ShortcutKeysManager.GetInstance().ProcessCmdKeys(this, key);
            }
            if (m_statusBar != null)
            {
                m_statusBar.ViewModeChanged += StatusBar_ViewModeChanged;
                m_statusBar.ZoomScaleChanged += StatusBar_ZoomScaleChanged;
                // The view is shown or hidden only when a status bar exists; otherwise its
                // visibility is left as it is.
                ShowView(m_statusBar.ViewMode == ViewModeEnum.Thumbnail);
            }
        }

        /// <summary>The thumbnails' size in pixels (48 to 256).</summary>
        public int ThumbnailDisplaySize
        {
            get { return m_thumbnailSize; }
            set
            {
                // Clamped to the limits, e.g. 250 + 16 = 266 gives 256, and 48 - 16 = 32 gives 48.
                int size = Math.Max(MinThumbnailSize, Math.Min(MaxThumbnailSize, value));
                // An unchanged size, such as a zoom in at 256, touches neither the view nor the
                // event.
                if (size == m_thumbnailSize)
                    return;
                m_thumbnailSize = size;
                if (m_viewer != null)
                    m_viewer.ThumbnailSize = size;
                if (RequestUpdateZoomScaleUI != null)
                    RequestUpdateZoomScaleUI(this, EventArgs.Empty);
            }
        }

        public void Zoom_ZoomIn(bool byKeyboard)
        {
            // One step of 16 pixels; the setter clamps the result at the top end.
            ThumbnailDisplaySize = m_thumbnailSize + ZoomStep;
        }

        public void Zoom_ZoomOut(bool byKeyboard)
        {
            ThumbnailDisplaySize = m_thumbnailSize - ZoomStep;
        }

        public string GetActorName()
        {
            return ActorName;
        }

        public bool HandleKeyboardAction(KeyboardAction action)
        {
            if (m_commands == null)
                return false;
            // Page navigation keys go to Commands first; every action other than the zoom keys
            // returns false.
            if (m_commands.HandlePageKey(action))
                return true;
            switch (action)
            {
                case KeyboardAction.ZoomIn:
                    Zoom_ZoomIn(true);
                    return true;
                case KeyboardAction.ZoomOut:
                    Zoom_ZoomOut(true);
                    return true;
                default:
                    return false;
            }
        }

        private void DocumentManager_PagesListChanged(object sender, PagesListChangedEventArgs e)
        {
            // The whole page list is replaced, and the selection is applied after it so that it
            // refers to the pages just set.
            m_viewer.SetPages(m_documentManager.Pages, m_documentManager.CurrentPage);
            m_viewer.SetSelection(m_documentManager.SelectedPages);
        }

        private void DocumentManager_CurrentPageChanged(object sender, CurrentPageChangedEventArgs e)
        {
            // If the event is raised off the UI thread, it is posted again to the view's thread.
            if (m_viewer.InvokeRequired)
            {
                m_viewer.BeginInvoke(new EventHandler<CurrentPageChangedEventArgs>(DocumentManager_CurrentPageChanged), sender, e);
                return;
            }
            m_viewer.SetActive(m_documentManager.CurrentPage);
        }

        private void DocumentManager_SelectionChanged(object sender, EventArgs e)
        {
            m_viewer.SetSelection(m_documentManager.SelectedPages);
        }

        private void Viewer_ActivePageChanged(object sender, ThumbnailPageEventArgs e)
        {
            // A click on a page goes through Commands.GotoPage instead of changing the document
            // directly; a click without a page is ignored.
            if (e.Page != null && m_commands != null)
                m_commands.GotoPage(e.Page.Number);
        }

        private void Viewer_SelectionChanged(object sender, ThumbnailSelectionEventArgs e)
        {
            // The view's selection is handed to the document through Select.
            if (m_documentManager != null)
                m_documentManager.Select(e.Pages);
        }

        private void Viewer_PageDoubleClicked(object sender, ThumbnailPageEventArgs e)
        {
            if (e.Page != null && m_commands != null)
            {
                // Double-clicking opens the page: it becomes current first, then the single image
                // view is shown.
                m_commands.GotoPage(e.Page.Number);
                m_commands.SwitchToSIV();
            }
        }

        private void StatusBar_ViewModeChanged(object sender, ViewModeChangedEventArgs e)
        {
            ShowView(e.ViewMode == ViewModeEnum.Thumbnail);
        }

        private void ShowView(bool show)
        {
            if (m_viewer == null)
                return;
            m_viewer.Visible = show;
            if (show)
            {
                m_viewer.BringToFront();
                if (m_statusBar != null)
                    m_statusBar.ZoomScaleValue = m_thumbnailSize;
            }
        }

        private void StatusBar_ZoomScaleChanged(object sender, EventArgs e)
        {
            // In thumbnail mode the zoom box value is a pixel size, which the setter clamps, e.g.
            // 500 becomes 256.
            if (m_statusBar.ViewMode == ViewModeEnum.Thumbnail)
                ThumbnailDisplaySize = m_statusBar.ZoomScaleValue;
        }

        public void Exit()
        {
            if (m_documentManager != null)
            {
                m_documentManager.PagesListChanged -= DocumentManager_PagesListChanged;
                m_documentManager.CurrentPageChanged -= DocumentManager_CurrentPageChanged;
                m_documentManager.PagesSelected -= DocumentManager_SelectionChanged;
                m_documentManager.PagesUnselected -= DocumentManager_SelectionChanged;
                m_documentManager = null;
            }
            if (m_viewer != null)
            {
                m_viewer.ActivePageChanged -= Viewer_ActivePageChanged;
                m_viewer.SelectionChanged -= Viewer_SelectionChanged;
                m_viewer.PageDoubleClicked -= Viewer_PageDoubleClicked;
                m_viewer.CommandKeyHandler = null;
            }
            // With these handlers removed, the status bar's view toggle and zoom box no longer
            // affect the thumbnails.
            if (m_statusBar != null)
            {
                m_statusBar.ViewModeChanged -= StatusBar_ViewModeChanged;
                m_statusBar.ZoomScaleChanged -= StatusBar_ZoomScaleChanged;
            }
        }
    }
}
