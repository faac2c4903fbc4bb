/*
 * Hosts the tray through the VrsTrayManager singleton over a temporary store and profiles folder,
 * reaching the tray form's DevExpress bar items through Ui. The constructor rewrites the store and
 * shows the tray, and Dispose disposes the manager after each test. Menu tests open the popup to
 * build its ToolStrip entries, compare captions and check marks, click bar items and read the
 * written values back from the store. Two tests run the tray's own entry point. One runs it
 * in-process, with an anonymous pipe standing in for the engine on standard input. The other
 * starts it as a separate mono process fed one call per line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using Galtarix.VRS.Administration.Console;
using Galtarix.VRS.UI.Tray;
using GaltarixVRS.Common.UI;
using TestSupport;
using Xunit;

namespace Tray.Tests
{
    /// <summary>
    /// The tray as the VRS engine hosts it: VrsTrayManager and its form, over a VRS configuration
    /// store and a profiles folder of the test's own; the menu is driven as the user drives it.
    /// </summary>
    public class TrayTests : IDisposable
    {
        const string Settings = "[KFXREGISTRY\\Registry\\HKEY_CURRENT_USER\\Software\\Galtarix\\Condor\\V1.0\\Settings]\n";
        /// <summary>
        /// Unique per process; created through Profiles in the static constructor.
        /// </summary>
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "tray-tests-" + Guid.NewGuid().ToString("N"));
        static readonly string Store = Path.Combine(Folder, "VRSConfig.ini");
        /// <summary>
        /// Matches the InstallDirectory that WriteStore writes, so the tray finds its profiles
        /// under install/bin.
        /// </summary>
        static readonly string Profiles = Path.Combine(Folder, "install", "bin", "Profiles");
        static readonly string HelpLog = Path.Combine(Folder, "help.log");
        private readonly VrsTrayManager m_tray;
        private readonly Form m_form;

        /// <summary>
        /// Two empty .cps files are the profiles the menu should list; only their names matter. The
        /// viewer script records its arguments in help.log.
        /// </summary>
        static TrayTests()
        {
            Directory.CreateDirectory(Profiles);
            File.WriteAllText(Path.Combine(Profiles, "Invoices.cps"), "");
            File.WriteAllText(Path.Combine(Profiles, "Receipts.cps"), "");
            string viewer = Path.Combine(Folder, "viewer.sh");
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + HelpLog + "\n");
            Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("VRS_CONFIG_STORE", Store);
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Folder, "data"));
        }

        /// <summary>
        /// Each test starts with Receipts active, three QC stop modes offered and QC Later chosen.
        /// The tray form is private to the manager and is read through its field after ShowVrsTray.
        /// </summary>
        public TrayTests()
        {
            WriteStore("ActiveProfile=Receipts\nQCStopModes=JustOnFirstPage,AlwaysOff,QCLater\nQCStopMode=QCLater\n");
            m_tray = VrsTrayManager.Instance;
            m_tray.ShowVrsTray();
            m_form = Ui.Get<Form>(m_tray, "_vrsTrayForm");
        }

        public void Dispose()
        {
            // Runs after every test, including the one that disposes the manager early and starts
            // the tray's own Main.
            m_tray.Dispose();
        }

        static void WriteStore(string settings)
        {
            // Replaces the whole store, so earlier values vanish unless passed again; the install
            // directory points the tray at the profiles folder.
            File.WriteAllText(Store, "[KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\VirtualRescan]\n" +
                "InstallDirectory=" + Path.Combine(Folder, "install") + "\n" +
                "[KFXREGISTRY\\Registry\\HKEY_CURRENT_USER\\Software\\Galtarix\\Condor\\V1.0\\Settings]\n" +
                "NODEVICEHEALTH=1\n" + settings);
        }

        static string StoreValue(string name)
        {
            // Returns the text after the first "name=" line in any section, or null if there is
            // none; "QCStopMode=AlwaysOff" gives "AlwaysOff".
            string line = File.ReadAllLines(Store).FirstOrDefault(l => l.StartsWith(name + "="));
            return line == null ? null : line.Substring(name.Length + 1);
        }

        T Item<T>(string name)
        {
            return Ui.Get<T>(m_form, name);
        }

        /// <summary>Opens the tray menu as a right click on the icon does and returns its entries.</summary>
        ToolStripItemCollection OpenMenu()
        {
            // The ToolStrip entries exist once the popup is shown. It is hidden again at once and
            // the collection read while it was open is returned, so no menu stays on screen.
            PopupMenu menu = Item<PopupMenu>("popupMenu_TrayMenu");
            menu.ShowPopup(Cursor.Position);
            ToolStripItemCollection entries = menu.Strip.Items;
            menu.HidePopup();
            return entries;
        }

        static string Captions(ToolStripItemCollection entries)
        {
            // Only ToolStripMenuItem entries count, so the header entry is skipped; checked
            // entries get a leading "*", as in "*Receipts".
            return string.Join(",", entries.OfType<ToolStripMenuItem>().Select(e => (e.Checked ? "*" : "") + e.Text));
        }

        static string Captured(Action action)
        {
            // Console.Out is restored in finally so a failing action cannot leave later output
            // going into this buffer.
            StringWriter output = new StringWriter();
            TextWriter console = System.Console.Out;
            System.Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                System.Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void The_menu_shows_under_the_licensed_product_name()
        {
            ToolStripItemCollection entries = OpenMenu();
            Assert.Equal("Galtarix VRS Elite", entries[0].Text);
            Assert.Equal("Preview,Profiles,Adjust Quality,Auto Resolve,Admin Console...,Help", Captions(entries));
            // The icon was made visible by ShowVrsTray in the constructor.
            Assert.True(Ui.Get<NotifyIcon>(Item<VrsTrayComponent>("vrsTrayComponent1"), "m_icon").Visible);
        }

        [Fact]
        public void Preview_from_the_menu_and_from_a_double_click_on_the_icon()
        {
            string output = Captured(() =>
            {
                Item<BarButtonItem>("barButtonItem_Preview").PerformClick();
                NotifyIcon icon = Ui.Get<NotifyIcon>(Item<VrsTrayComponent>("vrsTrayComponent1"), "m_icon");
                // The double click goes through the icon's own handler, so both routes run the
                // tray's code.
                Ui.Call(icon, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            });
            // Each route writes one "VRS preview shown" line.
            Assert.Equal(2, output.Split('\n').Count(l => l.EndsWith("VRS preview shown")));
        }

        [Fact]
        public void Profiles_list_the_profiles_folder_and_the_choice_is_written()
        {
            // Indices count every strip entry, the header included, not only the ones Captions
            // shows.
            ToolStripMenuItem profiles = (ToolStripMenuItem)OpenMenu()[3];
            // One entry per .cps file, named without the extension, with the stored ActiveProfile
            // checked, followed by Auto Select.
            Assert.Equal("Invoices,*Receipts,Auto Select", Captions(profiles.DropDownItems));
            BarSubItem submenu = Item<BarSubItem>("barSubItem_Profiles");
            // The first link is Invoices, the first entry listed.
            submenu.ItemLinks[0].Item.PerformClick();
            Assert.Equal("Invoices", StoreValue("ActiveProfile"));
            Item<BarCheckItem>("barCheckItem_Profile_AutoSelect").PerformClick();
            Assert.Equal("1", StoreValue("AutoProfiling"));
            // Auto Select stays registered with the bar manager after being clicked.
            Assert.Contains(Item<BarCheckItem>("barCheckItem_Profile_AutoSelect"), Item<BarManager>("barManager1").Items);
        }

        [Fact]
        public void Adjust_quality_offers_the_capable_modes_and_writes_the_chosen_one()
        {
            ToolStripMenuItem quality = (ToolStripMenuItem)OpenMenu()[4];
            // Only the modes in QCStopModes are offered, under menu captions: JustOnFirstPage
            // shows as On First Page and AlwaysOff as Never.
            Assert.Equal("On First Page,*QC Later,Never", Captions(quality.DropDownItems));
            Item<BarCheckItem>("barCheckItem_AI_Never").PerformClick();
            Assert.Equal("AlwaysOff", StoreValue("QCStopMode"));
            Item<BarCheckItem>("barCheckItem_AI_FirstPageAndWarnings").PerformClick();
            Assert.Equal("JustOnFirstPage", StoreValue("QCStopMode"));
            // Choosing a mode unchecks the one chosen before.
            Assert.False(Item<BarCheckItem>("barCheckItem_AI_Never").Checked);
        }

        [Fact]
        public void Auto_resolve_is_written_and_changes_made_elsewhere_show_when_the_menu_opens()
        {
            Item<BarCheckItem>("barCheckItem_AutoResolve").PerformClick();
            Assert.Equal("1", StoreValue("AutoResolve"));
            // The store and profiles folder change behind the tray, to show that the menu rereads
            // both each time it opens.
            WriteStore("ActiveProfile=Invoices\nQCStopMode=AlwaysOn\nAutoResolve=0\nTrayEnabled=1\n");
            File.WriteAllText(Path.Combine(Profiles, "Forms.cps"), "");
            try
            {
                ToolStripItemCollection entries = OpenMenu();
                Assert.Equal("Forms,*Invoices,Receipts,Auto Select", Captions(((ToolStripMenuItem)entries[3]).DropDownItems));
                // With no QCStopModes line all five modes are offered, and AlwaysOn is checked as
                // On Every Page.
                Assert.Equal("On First Page,*On Every Page,On Warnings,QC Later,Never", Captions(((ToolStripMenuItem)entries[4]).DropDownItems));
                Assert.False(((ToolStripMenuItem)entries[5]).Checked);
                WriteStore("TrayEnabled=0\n");
                // TrayEnabled=0 disables every menu entry.
                Assert.True(OpenMenu().OfType<ToolStripMenuItem>().All(e => !e.Enabled));
            }
            finally
            {
                // Removes the added profile so the two-profile list holds for other tests.
                File.Delete(Path.Combine(Profiles, "Forms.cps"));
            }
        }

        [Fact]
        public void Admin_console_from_the_menu_returns_to_the_running_tray()
        {
            // The tray's own start, with its message loop; the engine's calls are written through a pipe.
            m_tray.Dispose();
            // Program.Main is private and static, so it is found by reflection.
            MethodInfo main = typeof(VrsTrayManager).Assembly.GetType("Galtarix.VRS.UI.Tray.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            List<string> seen = new List<string>();
            NotifyIcon icon = null;
            using (AnonymousPipeServerStream engine = new AnonymousPipeServerStream(PipeDirection.Out))
            using (AnonymousPipeClientStream input = new AnonymousPipeClientStream(PipeDirection.In, engine.ClientSafePipeHandle))
            {
                StreamWriter calls = new StreamWriter(engine) { AutoFlush = true };
                // Main reads engine calls from standard input. The pipe's reading end replaces it,
                // and the writer above plays the engine.
                System.Console.SetIn(new StreamReader(input));
                ModalDialogs dialogs = new ModalDialogs();
                // Each Admin Console click opens a modal AdminDialog. The two scripts record the
                // section it opened on and close it, by its close button and by Close.
                dialogs.On<AdminDialog>(dialog =>
                {
                    seen.Add(Ui.Get<string>(dialog, "m_currentSection"));
                    Ui.Click(dialog, "m_closeButton");
                }).On<AdminDialog>(dialog =>
                {
                    seen.Add(Ui.Get<string>(dialog, "m_currentSection"));
                    dialog.Close();
                });
                // A WinForms timer ticks on the thread running Main's message loop, so the clicks
                // happen inside the running tray.
                System.Windows.Forms.Timer started = new System.Windows.Forms.Timer { Interval = 500 };
                started.Tick += delegate
                {
                    started.Stop();
                    Form form = Ui.Get<Form>(VrsTrayManager.Instance, "_vrsTrayForm");
                    icon = Ui.Get<NotifyIcon>(Ui.Get<VrsTrayComponent>(form, "vrsTrayComponent1"), "m_icon");
                    BarButtonItem admin = Ui.Get<BarButtonItem>(form, "barButtonItem_LaunchAdminConsole");
                    for (int i = 0; i < 2; i++)
                    {
                        // PerformClick returns only after the modal dialog closes, so each state
                        // line follows its section in seen. The button is enabled again, the icon
                        // still visible and the form not disposed.
                        admin.PerformClick();
                        seen.Add(admin.Enabled + " " + icon.Visible + " " + form.IsDisposed);
                    }
                    // A tooltip call in the engine's pipe-separated form, then exit, which ends
                    // Main and with it Run.
                    calls.WriteLine("tooltip|Scanning page 3|Galtarix VRS|Warning");
                    calls.WriteLine("exit");
                };
                started.Start();
                dialogs.Run(() => main.Invoke(null, null));
            }
            Assert.Equal(new[] { AdminDialog.SectionDeviceHealth, "True True False", AdminDialog.SectionDeviceHealth, "True True False" }, seen);
            // The icon was captured in the tick, before exit.
            Assert.Equal("Scanning page 3", icon.BalloonTipText);
        }

        [Fact]
        public void Help_opens_the_help_page()
        {
            Item<BarButtonItem>("barButtonItem_Help").PerformClick();
            for (int i = 0; i < 50 && !File.Exists(HelpLog); i++)
                Thread.Sleep(100);
            Assert.Equal("file://" + Path.GetDirectoryName(Path.GetDirectoryName(typeof(TrayTests).Assembly.Location)) +
                         "/Help/en/VRS_help/c_welcome.html", File.ReadAllText(HelpLog).Trim());
        }

        [Fact]
        public void Engine_calls_alert_with_copy_balloon_theme_hide_and_show()
        {
            m_tray.ShowAlert("Scanner", "Paper jam");
            AlertControl alerts = Item<AlertControl>("alertControl1");
            // The newest alert form is the one just shown; its copy button puts the message text
            // on the clipboard.
            AlertForm alert = alerts.AlertFormList.Last();
            Assert.Equal(new System.Drawing.Size(380, 125), alert.Size);
            Assert.True(alert.PerformButtonClick("alertButton_CopyMessage"));
            Assert.Equal("Paper jam", Clipboard.GetText());

            // Text, title and icon type go to the NotifyIcon's balloon properties.
            m_tray.UpdateVrsTrayTooltip("Scanning page 3", "Galtarix VRS", VrsTrayBalloonTipIconType.Warning);
            NotifyIcon icon = Ui.Get<NotifyIcon>(Item<VrsTrayComponent>("vrsTrayComponent1"), "m_icon");
            Assert.Equal("Scanning page 3|Galtarix VRS|Warning", icon.BalloonTipText + "|" + icon.BalloonTipTitle + "|" + icon.BalloonTipIcon);

            // SetThemes changes the application-wide default skin.
            m_tray.SetThemes("Office 2010 Black");
            Assert.Equal("Office 2010 Black", UserLookAndFeel.Default.ActiveSkinName);
            // Hide and show toggle the same icon's visibility.
            m_tray.HideVrsTray();
            Assert.False(icon.Visible);
            m_tray.ShowVrsTray();
            Assert.True(icon.Visible);
        }

        [Fact]
        public void The_host_reads_the_engine_calls_until_exit()
        {
            // Starts the host executable from the test assembly's folder as a separate mono
            // process with redirected streams, so calls can be written to its standard input.
            ProcessStartInfo start = new ProcessStartInfo("mono", "GaltarixVRSUITray.exe")
            {
                WorkingDirectory = Path.GetDirectoryName(typeof(TrayTests).Assembly.Location),
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process host = Process.Start(start))
            {
                host.StandardInput.WriteLine("alert|Scanner|Paper jam");
                // "alert" and "theme" without fields, and a tooltip with icon type Critical, are
                // each reported on standard error as "Malformed call: " plus the line; the Info
                // tooltip is accepted.
                host.StandardInput.WriteLine("alert");
                host.StandardInput.WriteLine("theme");
                host.StandardInput.WriteLine("tooltip|Scanning|Galtarix VRS|Critical");
                host.StandardInput.WriteLine("tooltip|Scanning|Galtarix VRS|Info");
                host.StandardInput.WriteLine("theme|Office 2010 Black");
                host.StandardInput.WriteLine("hide");
                host.StandardInput.WriteLine("show");
                host.StandardInput.WriteLine("exit");
                // Exit must end the process with code 0 within 30 seconds.
                Assert.True(host.WaitForExit(30000));
                Assert.Equal(0, host.ExitCode);
                // Mono's X11 layer at times writes its own locale warning there too.
                Assert.Equal("Malformed call: alert|Malformed call: theme|Malformed call: tooltip|Scanning|Galtarix VRS|Critical|",
                    host.StandardError.ReadToEnd().Replace("\n", "|").Replace("Could not set X locale modifiers|", ""));
            }
        }
    }
}
