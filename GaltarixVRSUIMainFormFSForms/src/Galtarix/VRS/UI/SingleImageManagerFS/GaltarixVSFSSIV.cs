/*
 * Displays one page image in a scrollable WinForms control and turns a zoom mode or a percent into
 * one scale factor from image pixels to screen pixels. UpdateLayout computes that factor whenever
 * the page, the mode or the percent changes, and on each resize in the fit modes. It then sets the
 * scroll range to the scaled page and raises ZoomChanged, and OnPaint either centres the page or
 * places it by the scroll position. Left-button drags either scroll the page or draw a rectangle
 * that ZoomToRectangle magnifies. The control owns the image it is given and disposes it when that
 * image is replaced or the control is disposed, and a thin UserControl wraps it and forwards the
 * focus to it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GaltarixVRS.Common;

namespace Galtarix.VRS.UI.SingleImageManagerFS
{
    /// <summary>What the user may do with the mouse in the viewer.</summary>
    public class ViewerOptionsBehavior
    {
        /// <summary>
        /// The Pan mouse mode starts a drag only when this is true; a zoom rectangle does not check
        /// it.
        /// </summary>
        public bool AllowPan { get; set; }
    }

    /// <summary>How the mouse acts on the page: nothing, drag to pan, or drag a rectangle to zoom to.</summary>
    public enum ViewerMouseMode
    {
        None,
        Pan,
        ZoomRectangle
    }

    /// <summary>
    /// Shows one page image, scaled by ZoomMode: the whole page, its width or its height in the
    /// window, or ZoomScale percent of its actual size (at the image's resolution on a 96 dpi
    /// screen), which a zoom rectangle sets too. With the mouse the page can be
    /// panned (dragged) or zoomed to a rectangle; the scroll bars move it too.
    /// </summary>
    public class SingleImageViewControl : ScrollableControl
    {
        /// <summary>
        /// Bounds for ZoomScale in percent: the setter throws outside them, and percents derived
        /// from a scale are clamped to them.
        /// </summary>
        public const int MinZoomScale = 5;
        public const int MaxZoomScale = 800;
        /// <summary>
        /// Factor per Zoom step: from 100 percent one step in gives ceil(125) = 125, and one step
        /// out gives floor(80) = 80.
        /// </summary>
        private const double ZoomStep = 1.25;

        private Image m_image;
        private ZoomMode m_zoomMode = ZoomMode.FitToPage;
        /// <summary>
        /// Screen pixels per image pixel horizontally, recomputed by UpdateLayout or
        /// ZoomToRectangle; the vertical factor is this times DpiRatio.
        /// </summary>
        private double m_scale = 1;
        /// <summary>
        /// Percent of actual size: in the fit modes it is worked back from m_scale, otherwise it
        /// drives m_scale.
        /// </summary>
        private int m_zoomScale = 100;
        private Point m_dragStart;
        /// <summary>
        /// Scroll offset at the drag start as positive numbers, because AutoScrollPosition reads
        /// back negated but is set with positive values.
        /// </summary>
        private Point m_scrollStart;
        /// <summary>
        /// Zoom rectangle in client coordinates, normalized so its size is non-negative whichever
        /// way the mouse is dragged.
        /// </summary>
        private Rectangle m_zoomRectangle;
        private bool m_dragging;

        /// <summary>The zoom mode or scale changed (by the user, or because the page or the window changed).</summary>
        public event EventHandler ZoomChanged;

        /// <summary>The user finished a zoom rectangle.</summary>
        public event EventHandler EndZoomingByMouse;

        public SingleImageViewControl()
        {
            // Double-buffered user painting avoids flicker while panning, ResizeRedraw repaints
            // the centred page on every resize, and Selectable lets the control take the focus so
            // it receives keys.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.AppWorkspace;
            AutoScroll = true;
            OptionsBehavior = new ViewerOptionsBehavior();
            // Until a page arrives, changes to ZoomMode are ignored.
            RestrictUpdateZoomMode = true;
            BandingMode = eBandingMode.Banding;
        }

        public ViewerOptionsBehavior OptionsBehavior { get; private set; }

        /// <summary>While true, the zoom mode cannot change while no page is shown.</summary>
        public bool RestrictUpdateZoomMode { get; set; }

        public eBandingMode BandingMode { get; set; }

        public ViewerMouseMode MouseMode { get; set; }

        /// <summary>Gets the command keys while the viewer has the focus first (true: the key is used up).</summary>
        public Func<Keys, bool> CommandKeyHandler { get; set; }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The handler is copied to a local before the null test; a true result ends key
            // processing here, otherwise the base class's normal shortcut handling runs.
            Func<Keys, bool> handler = CommandKeyHandler;
            if (handler != null && handler(keyData))
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // The modifier bits are masked off, so Shift or Ctrl with an arrow is also an input
            // key and reaches the control's key events instead of moving the focus to another
            // control.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }

        /// <summary>The page shown (the viewer owns it and disposes it when another is set).</summary>
        public Image Image
        {
            get { return m_image; }
            set
            {
                // Setting the same instance again returns before the dispose below, which would
                // otherwise destroy the page being shown.
                if (m_image == value)
                    return;
                // The previous page is disposed here, so a caller must not keep using an image
                // once it has been replaced.
                if (m_image != null)
                    m_image.Dispose();
                m_image = value;
                // A null page empties the scroll range; any other page recomputes the scale for
                // the current mode.
                UpdateLayout(true);
            }
        }

        public ZoomMode ZoomMode
        {
            get { return m_zoomMode; }
            set
            {
                // With no page the request is dropped rather than stored, so the old mode stays in
                // force for the next page.
                if (RestrictUpdateZoomMode && m_image == null)
                    return;
                if (m_zoomMode == value)
                    return;
                m_zoomMode = value;
                UpdateLayout(true);
            }
        }

        /// <summary>The zoom in percent of the actual size; setting it switches to PercentOfSize.</summary>
        public int ZoomScale
        {
            get { return m_zoomScale; }
            set
            {
                // Unlike the derived percents, which are clamped, an out-of-range value here is an
                // error.
                if (value < MinZoomScale || value > MaxZoomScale)
                    throw new ArgumentOutOfRangeException("value", value, "The zoom scale is " + MinZoomScale + " to " + MaxZoomScale + " percent.");
                m_zoomScale = value;
                // Without a page and with the restriction on, the percent is stored but the mode
                // is kept; UpdateLayout then only clears the scroll range.
                if (!(RestrictUpdateZoomMode && m_image == null))
                    m_zoomMode = ZoomMode.PercentOfSize;
                UpdateLayout(true);
            }
        }

        /// <summary>Zooms in or out one step (a percent zoom from then on).</summary>
        public void Zoom(bool zoomIn)
        {
            // Rounding up when zooming in and down when zooming out makes every step change the
            // value even at small percents, e.g. 5 gives ceil(6.25) = 7, and 6 gives floor(4.8) =
            // 4, which is clamped back to 5.
            int next = zoomIn ? (int)Math.Ceiling(m_zoomScale * ZoomStep) : (int)Math.Floor(m_zoomScale / ZoomStep);
            // Clamping first keeps the ZoomScale setter from throwing at either end, e.g. one step
            // in from 800 gives 1000, which is reduced to 800.
            next = Math.Max(MinZoomScale, Math.Min(MaxZoomScale, next));
            bool restrict = RestrictUpdateZoomMode;
            // The restriction is lifted for the assignment so a step always switches to
            // PercentOfSize even without a page, and the finally block restores the caller's
            // setting if the setter throws.
            RestrictUpdateZoomMode = false;
            try
            {
                ZoomScale = next;
            }
            finally
            {
                RestrictUpdateZoomMode = restrict;
            }
        }

        /// <summary>Whether the page is wider than the window (it can be panned sideways).</summary>
        public bool IsHorizontalPanable()
        {
            // Compares the scaled page with the client area and is false when no page is shown.
            return m_image != null && ScaledSize.Width > ClientSize.Width;
        }

        /// <summary>Whether the page is longer than the window.</summary>
        public bool IsVerticalPanable()
        {
            return m_image != null && ScaledSize.Height > ClientSize.Height;
        }

        private Size ScaledSize
        {
            get
            {
                if (m_image == null)
                    return Size.Empty;
                // Each side is at least one pixel, and the height is multiplied by DpiRatio, e.g.
                // a 1000 x 1000 pixel page at 200 by 100 dpi draws as 1000 x 2000 at scale 1,
                // matching its 5 by 10 inch shape.
                return new Size(Math.Max(1, (int)(m_image.Width * m_scale)), Math.Max(1, (int)(m_image.Height * m_scale * DpiRatio)));
            }
        }

        /// <summary>Vertical over horizontal resolution (a page with unequal resolutions keeps its shape).</summary>
        private double DpiRatio
        {
            get
            {
                // A missing or non-positive resolution falls back to 1, so both directions use the
                // same scale.
                if (m_image == null || m_image.VerticalResolution <= 0 || m_image.HorizontalResolution <= 0)
                    return 1;
                return m_image.HorizontalResolution / m_image.VerticalResolution;
            }
        }

        /// <summary>
        /// Derives m_scale from the mode, then keeps m_zoomScale and the scroll range in step with
        /// it; notify controls whether ZoomChanged is raised, and every caller here passes true.
        /// </summary>
        private void UpdateLayout(bool notify)
        {
            if (m_image != null)
            {
                Size area = ClientSize;
                // The height is expressed in horizontal pixels (times DpiRatio), so both fit tests
                // compare like with like.
                double width = m_image.Width, height = m_image.Height * DpiRatio;
                switch (m_zoomMode)
                {
                    case ZoomMode.FitToPage:
                        // The two spare pixels leave room for the one-pixel border OnPaint draws
                        // round the page, e.g. an 802 x 602 window and a 1600 x 1200 page give
                        // min(800/1600, 600/1200) = 0.5; Max(1, ...) keeps the scale positive in a
                        // tiny window.
                        m_scale = Math.Min(Math.Max(1, area.Width - 2) / width, Math.Max(1, area.Height - 2) / height);
                        break;
                    case ZoomMode.FitToWidth:
                        // The vertical scroll bar's width is reserved so the page still fits
                        // across when its height brings up that bar.
                        m_scale = Math.Max(1, area.Width - SystemInformation.VerticalScrollBarWidth - 2) / width;
                        break;
                    case ZoomMode.FitToHeight:
                        // The horizontal scroll bar's height is reserved in the same way, for a
                        // page whose width brings up that bar.
                        m_scale = Math.Max(1, area.Height - SystemInformation.HorizontalScrollBarHeight - 2) / height;
                        break;
                    case ZoomMode.PercentOfSize:
                        double dpi = m_image.HorizontalResolution > 0 ? m_image.HorizontalResolution : 96;
                        // 100 percent means actual size on a 96 dpi screen: a 200 dpi page at 100
                        // percent gets scale 96/200 = 0.48.
                        m_scale = m_zoomScale / 100.0 * 96.0 / dpi;
                        break;
                }
                // In the fit modes the percent is worked back from the scale and clamped, e.g.
                // scale 0.5 at 200 dpi gives round(104.17) = 104.
                if (m_zoomMode != ZoomMode.PercentOfSize)
                {
                    double dpi = m_image.HorizontalResolution > 0 ? m_image.HorizontalResolution : 96;
                    m_zoomScale = Math.Max(MinZoomScale, Math.Min(MaxZoomScale, (int)Math.Round(m_scale * dpi / 96.0 * 100)));
                }
                // The scroll range is the scaled page, so scroll bars appear only where the page
                // exceeds the client area.
                AutoScrollMinSize = ScaledSize;
            }
            else
            {
                AutoScrollMinSize = Size.Empty;
            }
            Invalidate();
            if (notify && ZoomChanged != null)
                ZoomChanged(this, EventArgs.Empty);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Only the fit modes depend on the window size; a percent zoom and FreeRatio keep
            // their scale.
            if (m_zoomMode != ZoomMode.PercentOfSize && m_zoomMode != ZoomMode.FreeRatio)
                UpdateLayout(true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_image == null)
                return;
            Size size = ScaledSize;
            // A page narrower than the window is centred; a wider one starts at
            // AutoScrollPosition, which is zero or negative, so scrolling shifts it.
            // ZoomToRectangle repeats this placement and has to stay in step with it.
            int x = size.Width < ClientSize.Width ? (ClientSize.Width - size.Width) / 2 : AutoScrollPosition.X;
            int y = size.Height < ClientSize.Height ? (ClientSize.Height - size.Height) / 2 : AutoScrollPosition.Y;
            // Bilinear filtering is used when the page is shrunk, and nearest neighbour when it is
            // enlarged or shown at scale 1, which keeps enlarged pixels sharp.
            e.Graphics.InterpolationMode = m_scale < 1 ? InterpolationMode.HighQualityBilinear : InterpolationMode.NearestNeighbor;
            // The white fill shows behind any transparent parts of the page.
            e.Graphics.FillRectangle(Brushes.White, x, y, size.Width, size.Height);
            e.Graphics.DrawImage(m_image, new Rectangle(x, y, size.Width, size.Height));
            // The border lies just outside the page, in the two pixels the fit modes leave spare.
            e.Graphics.DrawRectangle(Pens.DimGray, x - 1, y - 1, size.Width + 1, size.Height + 1);
            // The dashed rectangle is drawn only while a zoom-rectangle drag is under way and the
            // rectangle has some size.
            if (m_dragging && MouseMode == ViewerMouseMode.ZoomRectangle && !m_zoomRectangle.IsEmpty)
                using (Pen pen = new Pen(Color.DodgerBlue) { DashStyle = DashStyle.Dash })
                    e.Graphics.DrawRectangle(pen, m_zoomRectangle);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The focus is taken on any button, so command keys are routed to this control's
            // ProcessCmdKey afterwards.
            Focus();
            if (e.Button != MouseButtons.Left || m_image == null)
                return;
            // && binds tighter than ||, so panning needs AllowPan and a zoom rectangle does not.
            if (MouseMode == ViewerMouseMode.Pan && OptionsBehavior.AllowPan || MouseMode == ViewerMouseMode.ZoomRectangle)
            {
                m_dragging = true;
                m_dragStart = e.Location;
                m_scrollStart = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y);
                m_zoomRectangle = Rectangle.Empty;
                // Capturing the mouse keeps move and up events coming when the pointer leaves the
                // control, so a drag released outside it still ends in OnMouseUp.
                Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!m_dragging)
                return;
            if (MouseMode == ViewerMouseMode.Pan)
            {
                // The scroll offset moves opposite to the mouse, so the page follows it: dragging
                // 30 pixels right from offset 200 sets 170.
                AutoScrollPosition = new Point(m_scrollStart.X - (e.X - m_dragStart.X), m_scrollStart.Y - (e.Y - m_dragStart.Y));
                Invalidate();
            }
            else
            {
                // Built from the two corners with Min and Max, so dragging up or left still gives
                // a positive width and height.
                m_zoomRectangle = Rectangle.FromLTRB(Math.Min(m_dragStart.X, e.X), Math.Min(m_dragStart.Y, e.Y),
                                                     Math.Max(m_dragStart.X, e.X), Math.Max(m_dragStart.Y, e.Y));
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!m_dragging)
                return;
            m_dragging = false;
            Capture = false;
            // A rectangle of 4 pixels or less on either side is taken as a click and ignored.
            if (MouseMode == ViewerMouseMode.ZoomRectangle && m_zoomRectangle.Width > 4 && m_zoomRectangle.Height > 4)
                ZoomToRectangle(m_zoomRectangle);
            m_zoomRectangle = Rectangle.Empty;
            Invalidate();
            // Raised after every zoom-rectangle drag, including ones too small to zoom.
            if (MouseMode == ViewerMouseMode.ZoomRectangle && EndZoomingByMouse != null)
                EndZoomingByMouse(this, EventArgs.Empty);
        }

        /// <summary>Scales the part of the page inside the window rectangle to fill the window (a percent zoom).</summary>
        public void ZoomToRectangle(Rectangle windowRectangle)
        {
            // With no page, or with an empty rectangle, nothing changes.
            if (m_image == null || windowRectangle.Width <= 0 || windowRectangle.Height <= 0)
                return;
            Size size = ScaledSize;
            int offsetX = size.Width < ClientSize.Width ? (ClientSize.Width - size.Width) / 2 : AutoScrollPosition.X;
            int offsetY = size.Height < ClientSize.Height ? (ClientSize.Height - size.Height) / 2 : AutoScrollPosition.Y;
            // The rectangle's top-left corner is turned into unscaled page coordinates, using the
            // same offsets OnPaint uses.
            double imageLeft = (windowRectangle.Left - offsetX) / m_scale, imageTop = (windowRectangle.Top - offsetY) / m_scale;
            // The smaller ratio makes the whole rectangle fit: in an 800 x 600 window a 200 x 100
            // rectangle gives min(4, 6) = 4, so scale 0.5 becomes 2.
            double factor = Math.Min((double)ClientSize.Width / windowRectangle.Width, (double)ClientSize.Height / windowRectangle.Height);
            double dpi = m_image.HorizontalResolution > 0 ? m_image.HorizontalResolution : 96;
            // The scale equal to 800 percent at this page's resolution caps the result, e.g. 8 at
            // 96 dpi.
            double maxScale = MaxZoomScale / 100.0 * 96.0 / dpi;
            m_scale = Math.Min(maxScale, m_scale * factor);
            m_zoomMode = ZoomMode.PercentOfSize;
            // The result is a percent zoom, whose value is worked back from the scale the same way
            // UpdateLayout does it for the fit modes.
            m_zoomScale = Math.Max(MinZoomScale, Math.Min(MaxZoomScale, (int)Math.Round(m_scale * dpi / 96.0 * 100)));
            // The scroll range is enlarged before the position is set, so the new position lies
            // within it; the position puts the rectangle's top-left corner at the window's
            // top-left.
            AutoScrollMinSize = ScaledSize;
            AutoScrollPosition = new Point((int)(imageLeft * m_scale), (int)(imageTop * m_scale));
            Invalidate();
            if (ZoomChanged != null)
                ZoomChanged(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // The owned page is released together with the control.
            if (disposing && m_image != null)
            {
                m_image.Dispose();
                m_image = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The console's single image viewer: the page view (ImageViewer and SingleImageViewer are the same view).</summary>
    public class GaltarixVSFSSIV : UserControl
    {
        /// <summary>
        /// The inner view fills the whole user control.
        /// </summary>
        private readonly SingleImageViewControl m_viewer = new SingleImageViewControl();

        public GaltarixVSFSSIV()
        {
            m_viewer.Dock = DockStyle.Fill;
            m_viewer.Name = "singleImageViewControl";
            Controls.Add(m_viewer);
        }

        /// <summary>
        /// This property and SingleImageViewer return the same inner control.
        /// </summary>
        public SingleImageViewControl ImageViewer
        {
            get { return m_viewer; }
        }

        public SingleImageViewControl SingleImageViewer
        {
            get { return m_viewer; }
        }

        /// <summary>
        /// Hides UserControl.Focus and moves the focus to the inner view, so that view's command
        /// key handler gets the keys.
        /// </summary>
        public new bool Focus()
        {
            return m_viewer.Focus();
        }
    }
}
