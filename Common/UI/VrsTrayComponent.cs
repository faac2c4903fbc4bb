using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace GaltarixVRS.Common.UI
{
    public enum VrsTrayBalloonTipIconType
    {
        None,
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// The VRS icon in the notification area: its tooltip and balloon, the owner's menu on a right
    /// click and an event for a left double click.
    /// </summary>
    public class VrsTrayComponent : Component
    {
        /// <summary>The notification area shows at most 63 characters of a tooltip.</summary>
        private const int TooltipMax = 63;
        private NotifyIcon m_icon;

        public VrsTrayComponent(IContainer container)
        {
            container.Add(this);
        }

        public event EventHandler LeftButtonDoubleClicked;

        public VrsTrayBalloonTipIconType BalloonTipIcon { get; set; }

        public string BalloonTipText { get; set; }

        public string BalloonTipTitle { get; set; }

        public string Tooltip { get; set; }

        public BarManager Manager { get; set; }

        public PopupMenu Menu { get; set; }

        public Form OwnerForm { get; set; }

        /// <summary>
        /// Shows the owner form's icon in the notification area. The owner's window is created
        /// here, since the owner is never shown and calls from other threads need its handle.
        /// </summary>
        public void AddToTray()
        {
            IntPtr handle = OwnerForm.Handle;
            if (m_icon == null)
            {
                m_icon = new NotifyIcon();
                m_icon.MouseUp += (sender, e) =>
                {
                    if (e.Button == MouseButtons.Right && Menu != null)
                        Menu.ShowPopup(Cursor.Position);
                };
                m_icon.MouseDoubleClick += (sender, e) =>
                {
                    if (e.Button == MouseButtons.Left && LeftButtonDoubleClicked != null)
                        LeftButtonDoubleClicked(this, EventArgs.Empty);
                };
            }
            m_icon.Icon = OwnerForm.Icon;
            m_icon.Text = Truncate(Tooltip);
            m_icon.Visible = true;
        }

        public void RemoveFromTray()
        {
            if (m_icon != null)
                m_icon.Visible = false;
        }

        /// <summary>Applies the tooltip and shows the balloon.</summary>
        public void Update()
        {
            if (m_icon == null)
                return;
            m_icon.Text = Truncate(Tooltip);
            m_icon.BalloonTipTitle = BalloonTipTitle;
            m_icon.BalloonTipText = string.IsNullOrEmpty(BalloonTipText) ? " " : BalloonTipText;
            m_icon.BalloonTipIcon = (ToolTipIcon)BalloonTipIcon;
            m_icon.ShowBalloonTip(10000);
        }

        private static string Truncate(string text)
        {
            text = text ?? string.Empty;
            return text.Length > TooltipMax ? text.Substring(0, TooltipMax) : text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_icon != null)
            {
                m_icon.Visible = false;
                m_icon.Dispose();
                m_icon = null;
            }
            base.Dispose(disposing);
        }
    }
}
