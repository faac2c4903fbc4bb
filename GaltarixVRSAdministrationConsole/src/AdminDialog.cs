/*
 * Builds the console window in code: the section list's selection drives ShowSection, which
 * creates each section's page on first use, keeps it in the page panel and hides the others.
 * m_currentSection tracks the open page. Before another section opens, or the window closes,
 * LeaveSection lets Registration refuse and shuts Device Health down, which is then initialized
 * again on its next visit. The default scanner comes from ScannerConfig.dll and the licence state
 * from KAdminServices, while the Silent methods return native or licensing result codes without
 * showing a page.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Galtarix.GaltarixLicensing.KLC;
using Galtarix.VRS.Administration.Console.DeviceHealth;
using Galtarix.VRS.Administration.Console.Properties;
using Galtarix.VRS.Administration.Console.Registration;
using Galtarix.VRS.Administration.Console.VRSRepository;
using ScannerConfigUI;

namespace Galtarix.VRS.Administration.Console
{
    /// <summary>
    /// The console's main window: a list of sections and the page of the chosen one, with Refresh,
    /// Help and Close below. It also runs the silent tasks of the installer and the start menu.
    /// </summary>
    public class AdminDialog : Form
    {
        /// <summary>
        /// The sections, by the name a command line gives them (case does not matter).
        /// </summary>
        public const string SectionDeviceHealth = "DeviceHealth";
        public const string SectionRegistration = "Registration";
        public const string SectionProfiles = "ProfileManager";
        public const string SectionScanner = "AddScanner";

        /// <summary>
        /// Both imports use the cdecl convention; with no CharSet given, string and StringBuilder
        /// arguments are marshalled as ANSI text.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ScannerConfig_ConfigScanner(string scannerName, string driverName, int icDefault, int warnDriverNotInstalled, bool bSilent);

        /// <summary>
        /// Fills the buffer with the default scanner's name; GetDefaultScanner treats a return of 0
        /// as success.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ScannerConfig_GetDefaultScanner(StringBuilder defaultScannerName, int sz);

        private readonly ListBox m_sectionList = new ListBox();
        private readonly Panel m_pagePanel = new Panel();
        private readonly Label m_description = new Label();
        private readonly Button m_refreshButton = new Button();
        private readonly Button m_helpButton = new Button();
        private readonly Button m_closeButton = new Button();
        private readonly ToolTip m_toolTip = new ToolTip();
        /// <summary>
        /// Parallel to m_titles: the list shows a title, and the same index here gives the section
        /// name that ShowSection and the resource keys use.
        /// </summary>
        private readonly string[] m_sections = { SectionDeviceHealth, SectionRegistration, SectionProfiles, SectionScanner };
        private readonly string[] m_titles = { "Device Health", "Registration", "Shared Profiles", "Scanner Configuration" };

        private UserControlDeviceHealth m_deviceHealth;
        /// <summary>
        /// Result of the last Initialize call on the Device Health page; it is cleared when that
        /// section is left, so Refresh tries Initialize again.
        /// </summary>
        private bool m_deviceHealthConnected;
        private UserControlRegistration m_registration;
        private SharedProfilesPage m_sharedProfiles;
        private Control m_scannerPage;
        private Label m_defaultScannerLabel;
        /// <summary>
        /// Null before the first page opens and after LeaveSection succeeds, so ShowSection never
        /// skips a section that was just left.
        /// </summary>
        private string m_currentSection;
        /// <summary>
        /// Texts are read from whichever manager is here at the time, so OEMResourceManager must be
        /// set before the form loads to change the title and buttons.
        /// </summary>
        private VACResourceManager m_resources = VACResourceManager.GetInstance();

        public AdminDialog()
        {
            // The width of 860 matches the constant AddButton uses to place the buttons from the
            // right edge.
            ClientSize = new Size(860, 600);
            StartPosition = FormStartPosition.CenterScreen;

            m_sectionList.Dock = DockStyle.Left;
            m_sectionList.Width = 190;
            m_sectionList.IntegralHeight = false;
            m_sectionList.Items.AddRange(m_titles);
            // Setting SelectedIndex in code also raises this event, which is how OnLoad opens the
            // first page and how ShowSection's rollback re-enters.
            m_sectionList.SelectedIndexChanged += delegate { ShowSection(m_sections[m_sectionList.SelectedIndex]); };

            m_description.Dock = DockStyle.Top;
            m_description.Height = 72;
            m_description.Padding = new Padding(8);
            m_pagePanel.Dock = DockStyle.Fill;
            m_pagePanel.AutoScroll = true;

            // The panel gets the form's width before docking, so the right-anchored buttons keep
            // their distance from its right edge once it is stretched.
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 44, Width = ClientSize.Width };
            AddButton(buttons, m_closeButton, 1);
            AddButton(buttons, m_helpButton, 2);
            AddButton(buttons, m_refreshButton, 3);
            m_refreshButton.Click += delegate { RefreshSection(); };
            m_helpButton.Click += delegate { Help.ShowHelp(this, m_resources.GetString("TechSupportWebSite")); };
            m_closeButton.Click += delegate { Close(); };

            // Docking is laid out from the last-added control back to the first: the button bar
            // takes the bottom, the list the left of the rest, the description the top, and the
            // page panel fills what remains.
            Controls.Add(m_pagePanel);
            Controls.Add(m_description);
            Controls.Add(m_sectionList);
            Controls.Add(buttons);
        }

        private static void AddButton(Panel buttons, Button button, int position)
        {
            button.Size = new Size(100, 28);
            button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Slots are 110 pixels apart from the right: position 1 gives x 750, 2 gives 640 and 3
            // gives 530, so Close is rightmost, then Help, then Refresh, with 10 pixels between
            // them.
            button.Location = new Point(860 - position * 110, 8);
            buttons.Controls.Add(button);
        }

        public VACResourceManager OEMResourceManager
        {
            set { m_resources = value; }
        }

        public AppStartupOptions StartupOptions { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Window and button texts are set here rather than in the constructor, so an
            // OEMResourceManager set after construction is used.
            Text = m_resources.GetString("ApplicationName");
            Icon = m_resources.ApplicationIcon;
            m_closeButton.Text = m_resources.GetString("ButtonClose_Text");
            m_helpButton.Text = m_resources.GetString("ButtonHelp_Tooltip");
            m_refreshButton.Text = m_resources.GetString("ButtonRefresh_Text");
            m_toolTip.SetToolTip(m_closeButton, m_resources.GetString("ButtonClose_Tooltip"));
            m_toolTip.SetToolTip(m_helpButton, m_resources.GetString("ButtonHelp_Tooltip"));

            // The simple modes show one page alone: the Profile Manager its profiles, VRS
            // Exceptions the device exceptions of Device Health.
            string section = StartupOptions == null ? string.Empty : StartupOptions.Section;
            // When both switches are given, ProfileManager wins; the section named on the command
            // line is then ignored.
            if (StartupOptions != null && (StartupOptions.ProfileManager || StartupOptions.VRSExceptions))
            {
                m_sectionList.Visible = false;
                section = StartupOptions.ProfileManager ? SectionProfiles : SectionDeviceHealth;
            }
            // The name is matched without regard to case, so "addscanner" finds index 3; an empty
            // or unknown name gives -1 and falls back to the first section, Device Health.
            int index = Array.FindIndex(m_sections, s => s.Equals(section, StringComparison.OrdinalIgnoreCase));
            m_sectionList.SelectedIndex = index < 0 ? 0 : index;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // The current page may veto the close; then the window stays open and the shared
            // profiles page is not terminated.
            if (!LeaveSection())
            {
                e.Cancel = true;
                return;
            }
            if (m_sharedProfiles != null)
                m_sharedProfiles.Terminate();
        }

        #region Sections

        private void ShowSection(string section)
        {
            // Reselecting the section already shown does nothing, which also ends the re-entry
            // caused by the rollback below.
            if (section == m_currentSection)
                return;
            if (m_currentSection != null && !LeaveSection())
            {
                // Moves the selection back to the page that refused to be left; the event this
                // raises returns at once because that section is still current.
                m_sectionList.SelectedIndex = Array.IndexOf(m_sections, m_currentSection);
                return;
            }
            m_currentSection = section;
            // Pages shown before stay in the panel, only hidden, so each keeps its state between
            // visits.
            foreach (Control shown in m_pagePanel.Controls)
                shown.Visible = false;
            m_description.Text = m_resources.GetString("SectionDescription_" + section);
            // Refresh is disabled on Registration; the tooltip below falls back to the scanner
            // text for that section and for AddScanner.
            m_refreshButton.Enabled = section != SectionRegistration;
            m_toolTip.SetToolTip(m_refreshButton, m_resources.GetString(
                section == SectionDeviceHealth ? "ButtonRefresh_ToolTip_DeviceHealth" :
                section == SectionProfiles ? "ButtonRefresh_ToolTip_Profiles" : "ButtonRefresh_ToolTip_ScannerConfig"));

            Control page;
            if (section == SectionDeviceHealth)
            {
                if (m_deviceHealth == null)
                    m_deviceHealth = new UserControlDeviceHealth();
                page = m_deviceHealth;
            }
            else if (section == SectionRegistration)
            {
                page = GetRegistrationPage();
            }
            else if (section == SectionProfiles)
            {
                if (m_sharedProfiles == null)
                    m_sharedProfiles = new SharedProfilesPage(GetDefaultScanner());
                page = m_sharedProfiles;
            }
            else
            {
                page = GetScannerPage();
            }
            // Each page is shown by making it visible, which is when the pages refresh themselves.
            if (!m_pagePanel.Controls.Contains(page))
            {
                page.Visible = false;
                m_pagePanel.Controls.Add(page);
            }
            page.Visible = true;

            if (section == SectionDeviceHealth)
            {
                // Initialize runs on every entry because leaving the section terminates the page;
                // settings are loaded and data refreshed only when it succeeds.
                m_deviceHealthConnected = m_deviceHealth.Initialize();
                if (m_deviceHealthConnected)
                {
                    m_deviceHealth.LoadSettings();
                    RefreshDeviceHealth();
                }
            }
        }

        /// <summary>
        /// Ends the current page's work; false when the page must stay.
        /// </summary>
        private bool LeaveSection()
        {
            // A false from AllowRegistrationClose keeps the page open; nothing is saved or cleared
            // in that case.
            if (m_currentSection == SectionRegistration && m_registration != null && !m_registration.AllowRegistrationClose())
                return false;
            if (m_currentSection == SectionDeviceHealth && m_deviceHealth != null)
            {
                // Settings are saved before Terminate, and the connected flag is cleared so the
                // next visit or Refresh must initialize again.
                m_deviceHealth.SaveSettings();
                m_deviceHealth.Terminate();
                m_deviceHealthConnected = false;
            }
            m_currentSection = null;
            return true;
        }

        private void RefreshSection()
        {
            // A failed connection is retried here, so Refresh can bring Device Health back without
            // leaving the section.
            if (m_currentSection == SectionDeviceHealth)
            {
                if (!m_deviceHealthConnected)
                    m_deviceHealthConnected = m_deviceHealth.Initialize();
                if (m_deviceHealthConnected)
                    RefreshDeviceHealth();
            }
            else if (m_currentSection == SectionProfiles)
            {
                m_sharedProfiles.ReloadProfiles();
            }
            else if (m_currentSection == SectionScanner)
            {
                // The label exists here because the AddScanner section only becomes current after
                // GetScannerPage has built it.
                m_defaultScannerLabel.Text = GetDefaultScanner();
            }
        }

        /// <summary>
        /// Reloads the device health page and shows the scanner source it reports.
        /// </summary>
        private void RefreshDeviceHealth()
        {
            string source = m_deviceHealth.RefreshData();
            // The description becomes the section text plus a second line holding the source
            // string RefreshData returns.
            m_description.Text = m_resources.GetString("SectionDescription_DeviceHealth") + Environment.NewLine + source;
        }

        private UserControlRegistration GetRegistrationPage()
        {
            // Created once and reused; SilentRegisterOEM also builds it this way without ever
            // showing it.
            if (m_registration == null)
            {
                m_registration = new UserControlRegistration();
                m_registration.Dock = DockStyle.Fill;
                m_registration.UserName = Environment.UserName;
                m_registration.Company = string.Empty;
                m_registration.Email = string.Empty;
                m_registration.VrsVersion = Application.ProductVersion;
                m_registration.OEMName = m_resources.GetString("Galtarix_VRS");
                m_registration.Scanner = GetDefaultScanner();
                m_registration.MachineID = MachineId();
                m_registration.RegistrationCode = string.Empty;
                m_registration.RegistrationName = string.Empty;
                m_registration.GraceDaysLeft = 0;
                m_registration.CorporateRegistration = false;
                // True only for options with a parent window, which the engine's constructor of
                // AppStartupOptions sets from its owner and the command-line one does not.
                m_registration.CalledFromVRS = StartupOptions != null && StartupOptions.ParentWindow != null;
                m_registration.LicenseManager = new LicenseMgr();
                // The page calls back into this dialog to recheck the licence and to close the
                // window.
                m_registration.updateLicenseState = UpdateLicenseState;
                m_registration.closeDialog = Close;
                UpdateLicenseState(true, false);
            }
            return m_registration;
        }

        private void UpdateLicenseState(bool updateNow, bool mayShowErrors)
        {
            // Registered is true only when KAdminServices reports OEMSTATE_OEM_REGISTERED.
            m_registration.Registered = KAdminServices.GetOEMState() == OEMState.OEMSTATE_OEM_REGISTERED;
        }

        /// <summary>
        /// A machine identifier of 16 hexadecimal digits, from the machine's name.
        /// </summary>
        private static string MachineId()
        {
            using (MD5 md5 = MD5.Create())
            {
                // MD5 of the machine name's UTF-8 bytes; only the first 8 of the 16 hash bytes are
                // kept.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName));
                // BitConverter gives uppercase pairs joined by dashes, so bytes 0x1F and 0xA2
                // become "1F-A2"; removing the dashes leaves two digits per byte, 16 in all.
                return BitConverter.ToString(hash, 0, 8).Replace("-", "");
            }
        }

        private Control GetScannerPage()
        {
            // The page is built once, but the default scanner label is re-read on every visit.
            if (m_scannerPage == null)
            {
                Panel page = new Panel { Dock = DockStyle.Fill };
                page.Controls.Add(new Label { Text = "Default scanner:", Location = new Point(12, 16), Size = new Size(120, 20) });
                m_defaultScannerLabel = new Label { Location = new Point(136, 16), Size = new Size(480, 20) };
                page.Controls.Add(m_defaultScannerLabel);
                Button configure = new Button { Text = "Configure Scanners...", Location = new Point(12, 48), Size = new Size(180, 28) };
                configure.Click += delegate { ConfigureScanners(); };
                page.Controls.Add(configure);
                m_scannerPage = page;
            }
            m_defaultScannerLabel.Text = GetDefaultScanner();
            return m_scannerPage;
        }

        private void ConfigureScanners()
        {
            using (ConfigureScanner dialog = new ConfigureScanner())
            {
                dialog.Visible = false;
                dialog.RunFromAscent = false;
                dialog.ShowDialog(this);
            }
            // Re-read after the modal dialog closes, so the label shows the configuration as it
            // now stands.
            m_defaultScannerLabel.Text = GetDefaultScanner();
        }

        private static string GetDefaultScanner()
        {
            StringBuilder name = new StringBuilder(100);
            // The buffer holds 100 characters and 99 is passed as its size; any nonzero result
            // yields an empty name rather than an error.
            return ScannerConfig_GetDefaultScanner(name, 99) == 0 ? name.ToString() : string.Empty;
        }

        #endregion

        #region Silent tasks

        public int SilentDeactivate()
        {
            return KAdminServices.Deactivate();
        }

        /// <summary>
        /// Makes the scanner the default scanner in the VRS configuration, as the scanner
        /// configuration utility does; the result is its error code, 0 on success.
        /// </summary>
        public int SilentScannerConfigure(string scanner)
        {
            // Passes an empty driver name, 1 for icDefault and warnDriverNotInstalled, and true
            // for silent operation.
            return ScannerConfig_ConfigScanner(scanner, string.Empty, 1, 1, true);
        }

        public int SilentToggleDemoMode()
        {
            return KAdminServices.ToggleDemoMode();
        }

        public int SilentRegisterOEM(string name, string code)
        {
            // Builds the registration page if needed, never showing it, and registers with a fresh
            // LicenseMgr; its return value is passed back.
            return GetRegistrationPage().RegisterCorporateCode(name, code, new LicenseMgr());
        }

        #endregion
    }
}
