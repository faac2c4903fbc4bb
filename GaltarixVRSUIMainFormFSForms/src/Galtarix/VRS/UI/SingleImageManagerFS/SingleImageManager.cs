/*
 * Connects the document, the status bar and the single page view. Initialize subscribes to their
 * events and Exit removes the same handlers, so Initialize must run before any of them fire and
 * Exit before the objects are dropped. When the current page changes, ShowCurrentPage loads that
 * page's image and hands it to the view, which owns it from then on; m_shownPage records the page
 * number, so a change to the page list reloads only when the current page differs. Zoom changes
 * flow between the view, Commands and the status bar's zoom box, but only while the single image
 * mode is active. Command keys pressed in the view are routed to the shortcut manager along with
 * this actor.
 */
using System;
using System.Windows.Forms;
using Galtarix.VRS.UI.CommandsManagerFS;
using Galtarix.VRS.UI.Common.JobBaseManager.Events;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.DocumentManagerFS;
using GaltarixVRS.Common;
using GaltarixVRS.Common.UI;

namespace Galtarix.VRS.UI.SingleImageManagerFS
{
    /// <summary>
    /// Drives the single image view: it shows the document's current page, follows the status
    /// bar's view toggle, fit, actual size, zoom rectangle, pan and zoom box, and acts on the
    /// "SIV" keys (first, previous, next and last page, zoom in and out) while the view has the
    /// focus. Everything runs on the UI thread (the document raises its events there).
    /// </summary>
    public class SingleImageManager : IKeyboardActor
    {
        /// <summary>
        /// The name under which the shortcut manager knows this actor.
        /// </summary>
        public const string ActorName = "SIV";

        private Commands m_commands;
        private DocumentManager m_documentManager;
        private GaltarixVSFSSIV m_viewer;
        private GaltarixRibbonStatusBar m_statusBar;
        /// <summary>
        /// Number of the page last loaded, or -1 when none is shown.
        /// </summary>
        private int m_shownPage = -1;

        public void Initialize(Commands commands, DocumentManager documentManager, GaltarixVSFSSIV viewer,
                               GaltarixRibbonStatusBar statusBar, object imageManager)
        {
            m_commands = commands;
            m_documentManager = documentManager;
            m_viewer = viewer;
            m_statusBar = statusBar;
            // Any collaborator may be null; its events are then simply not wired.
            if (m_documentManager != null)
            {
                m_documentManager.CurrentPageChanged += DocumentManager_CurrentPageChanged;
                m_documentManager.PagesListChanged += DocumentManager_PagesListChanged;
            }
            if (m_statusBar != null)
            {
                m_statusBar.ViewModeChanged += StatusBar_ViewModeChanged;
                m_statusBar.ControlClicked += StatusBar_ControlClicked;
                m_statusBar.ZoomScaleChanged += StatusBar_ZoomScaleChanged;
            }
            if (m_viewer != null)
            {
                m_viewer.ImageViewer.ZoomChanged += Viewer_ZoomChanged;
                // Command keys pressed in the view go to the shortcut manager together with this
                // actor.
                m_viewer.ImageViewer.CommandKeyHandler = key => ShortcutKeysManager.GetInstance().ProcessCmdKeys(this, key);
                // Without a status bar the view is always shown.
                ShowView(m_statusBar == null || m_statusBar.ViewMode == ViewModeEnum.SingleImage);
            }
        }

        public string GetActorName()
        {
            return ActorName;
        }

        public bool HandleKeyboardAction(KeyboardAction action)
        {
            if (m_commands == null)
                return false;
            // Page navigation keys are offered to Commands first; only the zoom keys are handled
            // here, and every other action returns false.
            if (m_commands.HandlePageKey(action))
                return true;
            switch (action)
            {
                case KeyboardAction.ZoomIn:
                    // Each key press is one Zoom step, which switches the view to a percent zoom.
                    m_viewer.ImageViewer.Zoom(true);
                    return true;
                case KeyboardAction.ZoomOut:
                    m_viewer.ImageViewer.Zoom(false);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Shows the current page (loaded from its file), or nothing.</summary>
        public void ShowCurrentPage()
        {
            if (m_viewer == null || m_documentManager == null)
                return;
            Common.DocumentManager.PageBase page = m_documentManager.CurrentPage;
            // -1 stands for no page, both in m_shownPage and in the status bar's page indicator.
            int number = page == null ? -1 : page.Number;
            if (page == null)
            {
                m_viewer.ImageViewer.Image = null;
            }
            else
            {
                try
                {
                    // The view takes ownership of the loaded image and disposes the previous one.
                    m_viewer.ImageViewer.Image = page.LoadImage();
                }
                catch (Exception ex)
                {
                    // A page that fails to load is logged and the view is cleared, but it still
                    // counts as shown, so a later list change does not retry it while it stays
                    // current.
                    LogManager.GetInstance().Log(this, "The page " + page.Number + " cannot be shown: " + ex.Message, LogLevel.Error);
                    m_viewer.ImageViewer.Image = null;
                }
            }
            m_shownPage = number;
            if (m_statusBar != null)
                m_statusBar.SetPageIndicator(number, m_documentManager.PageCount);
        }

        private void DocumentManager_CurrentPageChanged(object sender, CurrentPageChangedEventArgs e)
        {
            // If the event is raised off the UI thread, it is posted again to the view's thread
            // and handled there later.
            if (m_viewer != null && m_viewer.InvokeRequired)
            {
                m_viewer.BeginInvoke(new EventHandler<CurrentPageChangedEventArgs>(DocumentManager_CurrentPageChanged), sender, e);
                return;
            }
            ShowCurrentPage();
        }

        private void DocumentManager_PagesListChanged(object sender, PagesListChangedEventArgs e)
        {
            // Reloading only when the current page number differs from the shown one avoids
            // reloading the image when other pages change, e.g. with page 3 shown and still
            // current, only the page counter is refreshed.
            if (m_documentManager.CurrentPage == null || m_documentManager.CurrentPageNumber != m_shownPage)
                ShowCurrentPage();
            else if (m_statusBar != null)
                m_statusBar.SetPageIndicator(m_documentManager.CurrentPageNumber, m_documentManager.PageCount);
        }

        private void StatusBar_ViewModeChanged(object sender, ViewModeChangedEventArgs e)
        {
            ShowView(e.ViewMode == ViewModeEnum.SingleImage);
        }

        private void ShowView(bool show)
        {
            m_viewer.Visible = show;
            if (show)
            {
                // When it becomes visible, the view puts its percent into the status bar's zoom
                // box, which the thumbnail manager also fills with its own value.
                m_viewer.BringToFront();
                if (m_statusBar != null)
                    m_statusBar.ZoomScaleValue = m_viewer.ImageViewer.ZoomScale;
            }
        }

        private void StatusBar_ControlClicked(object sender, StatusBarControlClickedEventArgs e)
        {
            SingleImageViewControl viewer = m_viewer.ImageViewer;
            switch (e.Control)
            {
                case DorvolinRibbonStatusBarControlEnum.FitToPage:
                    viewer.ZoomMode = ZoomMode.FitToPage;
                    break;
                case DorvolinRibbonStatusBarControlEnum.FitToVertical:
                    viewer.ZoomMode = ZoomMode.FitToHeight;
                    break;
                case DorvolinRibbonStatusBarControlEnum.FitToHorizontal:
                    viewer.ZoomMode = ZoomMode.FitToWidth;
                    break;
                case DorvolinRibbonStatusBarControlEnum.ActualSize:
                    // Actual size is 100 percent, which also switches the view to a percent zoom.
                    viewer.ZoomScale = 100;
                    break;
                case DorvolinRibbonStatusBarControlEnum.ZoomRectangle:
                    // e.Down is the toggle's new state; releasing it returns the mouse to no
                    // action.
                    viewer.MouseMode = e.Down ? ViewerMouseMode.ZoomRectangle : ViewerMouseMode.None;
                    break;
                case DorvolinRibbonStatusBarControlEnum.Pan:
                    // Pan is switched on only while the view allows it.
                    viewer.MouseMode = e.Down && viewer.OptionsBehavior.AllowPan ? ViewerMouseMode.Pan : ViewerMouseMode.None;
                    break;
            }
            // Commands are refreshed after every click, including mouse-mode toggles and fits to
            // the mode already set, which do not raise ZoomChanged themselves.
            Viewer_ZoomChanged(viewer, EventArgs.Empty);
        }

        private void StatusBar_ZoomScaleChanged(object sender, EventArgs e)
        {
            // The zoom box also carries the thumbnail size, so its value is applied only while the
            // single image view is active.
            if (m_statusBar.ViewMode != ViewModeEnum.SingleImage)
                return;
            int value = m_statusBar.ZoomScaleValue;
            // Out-of-range values are ignored rather than passed to the setter, which would throw,
            // and the current value is skipped to avoid a needless relayout and ZoomChanged.
            if (value >= SingleImageViewControl.MinZoomScale && value <= SingleImageViewControl.MaxZoomScale && value != m_viewer.ImageViewer.ZoomScale)
                m_viewer.ImageViewer.ZoomScale = value;
        }

        private void Viewer_ZoomChanged(object sender, EventArgs e)
        {
            // Commands hear of zoom changes only while the single image view is active.
            if (m_statusBar == null || m_statusBar.ViewMode != ViewModeEnum.SingleImage || m_commands == null)
                return;
            m_commands.UpdateZoomTrack(m_viewer.ImageViewer.ZoomScale);
            m_commands.UpdateZoomMode(m_viewer.ImageViewer.ZoomMode);
        }

        public void Exit()
        {
            if (m_documentManager != null)
            {
                // Clearing the document reference makes later ShowCurrentPage calls return at
                // once.
                m_documentManager.CurrentPageChanged -= DocumentManager_CurrentPageChanged;
                m_documentManager.PagesListChanged -= DocumentManager_PagesListChanged;
                m_documentManager = null;
            }
            if (m_statusBar != null)
            {
                m_statusBar.ViewModeChanged -= StatusBar_ViewModeChanged;
                m_statusBar.ControlClicked -= StatusBar_ControlClicked;
                m_statusBar.ZoomScaleChanged -= StatusBar_ZoomScaleChanged;
            }
            if (m_viewer != null)
            {
                m_viewer.ImageViewer.ZoomChanged -= Viewer_ZoomChanged;
                m_viewer.ImageViewer.CommandKeyHandler = null;
            }
        }
    }
}
