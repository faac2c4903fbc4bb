using System;
using System.Drawing;

namespace Galtarix.VRS.FSC.Shared
{
    /// <summary>
    /// The OEM branding of the scan console: its name, window icon, About picture and copyright.
    /// The pictures are blank placeholders.
    /// </summary>
    public class FastScanConsoleResources
    {
        private static FastScanConsoleResources s_instance;
        private static readonly object s_lock = new object();

        private Icon m_icon;
        private Image m_aboutImage;

        public static FastScanConsoleResources GetInstance()
        {
            lock (s_lock)
                return s_instance ?? (s_instance = new FastScanConsoleResources());
        }

        private FastScanConsoleResources()
        {
        }

        public string ApplicationName
        {
            get { return "Galtarix VRS FastScan"; }
        }

        public string Copyright
        {
            get { return string.Format("Copyright \u00a9 2008-{0} Galtarix. All rights reserved.", DateTime.Now.Year); }
        }

        /// <summary>The window icon: a blank placeholder.</summary>
        public Icon WinFormIcon
        {
            get
            {
                if (m_icon == null)
                {
                    using (Bitmap bitmap = new Bitmap(32, 32))
                        m_icon = Icon.FromHandle(bitmap.GetHicon());
                }
                return m_icon;
            }
        }

        /// <summary>The About and splash picture (480 x 300): a blank placeholder, never null.</summary>
        public Image AboutImage
        {
            get { return m_aboutImage ?? (m_aboutImage = new Bitmap(480, 300)); }
        }
    }
}
