/*
 * Tests the administration console end to end, either inside this process through VACInvoker.Run
 * with scripted dialogs (RunConsole) or as a separate mono process whose exit code is checked
 * (RunExe). Each test starts from a store that the constructor resets to the NODEVICEHEALTH text
 * alone. After a run the tests read back what it left: the store text, the AppState element of the
 * settings file, and the console's log. Select and VisiblePage drive the section list and read the
 * page panel of an open AdminDialog, and the other test classes reuse them together with
 * RunConsole.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galtarix.VRS.Administration.Console;
using Galtarix.VRS.Administration.Console.DeviceHealth;
using Galtarix.VRS.Administration.Console.Registration;
using ScannerConfigUI;
using TestSupport;
using Xunit;

namespace AdminConsole.Tests
{
    /// <summary>
    /// Runs the Administration Console through VACInvoker, in this process or from its exe, over a
    /// VRS configuration store and a device list of the test's own.
    /// </summary>
    public class AdminConsoleTests
    {
        /// <summary>
        /// Reading these fields makes ConsoleEnvironment's static constructor run first. That
        /// constructor sets the environment variables pointing the console at these files, so it
        /// has run before any test here starts the console.
        /// </summary>
        static readonly string Bin = ConsoleEnvironment.Bin;
        static readonly string Store = ConsoleEnvironment.Store;
        static readonly string Settings = ConsoleEnvironment.Settings;
        static readonly string Log = ConsoleEnvironment.Log;

        public AdminConsoleTests()
        {
            // xUnit builds a new instance for each test, so every test begins with a store holding
            // only NODEVICEHEALTH=1, and values written by earlier tests, such as DefaultScanner,
            // are gone.
            ConsoleEnvironment.Reset(ConsoleEnvironment.NoDeviceHealth);
        }

        /// <summary>
        /// The file is read again on each access, so assertions see what the console last wrote.
        /// </summary>
        static string StoreText { get { return File.ReadAllText(Store); } }

        static string Res(string resources, string name)
        {
            // Expected texts come from the console assembly's own resources for the current UI
            // culture, so the assertions compare against the same strings the console formats and
            // logs.
            return new ResourceManager(resources, typeof(AdminDialog).Assembly).GetString(name);
        }

        static string Console(string name)
        {
            return Res("Galtarix.VRS.Administration.Console.Properties.Resources", name);
        }

        static string Registration(string name)
        {
            return Res("Galtarix.VRS.Administration.Console.Registration.Properties.Resources", name);
        }

        static string AppState()
        {
            // The tests expect "Running" while a dialog is open, "Normal" after a clean exit, and
            // "CrashedAppExit" after a crash.
            return System.Xml.Linq.XDocument.Load(Settings).Root.Element("AppState").Value;
        }

        internal static int RunConsole(ModalDialogs dialogs, params string[] args)
        {
            // The method returns -1 when the delegate given to dialogs.Run did not assign a
            // result.
            int result = -1;
            // The first element takes the program-name slot of a real command line, so
            // AppStartupOptions sees the arguments from index 1 on, just as the exe does. For
            // example, RunConsole(d, "addscanner") passes the exe file name followed by
            // "addscanner".
            string[] commandLine = new string[args.Length + 1];
            commandLine[0] = "GaltarixVRSAdministrationConsole.exe";
            args.CopyTo(commandLine, 1);
            // The console runs inside dialogs.Run so that the handlers registered with On can act
            // on the dialogs it opens.
            dialogs.Run(() => result = VACInvoker.GetInstance().Run(new AppStartupOptions(commandLine)));
            return result;
        }

        /// <summary>Runs the console's exe and returns its exit code; it is killed after the timeout.</summary>
        static int RunExe(string display, int timeoutMs, params string[] args)
        {
            // Arguments are joined with single spaces and not quoted, so a caller whose value
            // contains spaces supplies the quotes itself, as the "-scanner" test does.
            ProcessStartInfo start = new ProcessStartInfo("mono", "GaltarixVRSAdministrationConsole.exe " + string.Join(" ", args))
            {
                WorkingDirectory = Bin,
                UseShellExecute = false
            };
            // Passing null keeps the inherited DISPLAY, while an empty string replaces it; the
            // crash test passes "" and expects exit code 2.
            if (display != null)
                start.EnvironmentVariables["DISPLAY"] = display;
            using (Process process = Process.Start(start))
            {
                if (process.WaitForExit(timeoutMs))
                    return process.ExitCode;
                // A run still going at the timeout is killed and waited for, then reported as -1.
                process.Kill();
                process.WaitForExit();
                return -1;
            }
        }

        internal static void Select(AdminDialog dialog, string title)
        {
            ListBox sections = Ui.Get<ListBox>(dialog, "m_sectionList");
            // The title must equal one of the list's items exactly, for example "Device Health".
            sections.SelectedItem = title;
        }

        internal static Control VisiblePage(AdminDialog dialog)
        {
            // Only the first visible child of the page panel counts. Null is returned when none is
            // visible, and callers that call GetType on the result would then throw.
            foreach (Control page in Ui.Get<Panel>(dialog, "m_pagePanel").Controls)
                if (page.Visible)
                    return page;
            return null;
        }

        [Fact]
        public void Full_console_opens_the_named_section_and_every_section_shows_its_page_while_the_state_is_running()
        {
            string firstSection = null, runningState = null, pages = "";
            bool scannerDialog = false;
            // Every message box is answered Yes, so each confirmation met along the way is
            // accepted.
            ModalDialogs dialogs = new ModalDialogs { Answer = text => DialogResult.Yes };
            dialogs.On<AdminDialog>(dialog =>
            {
                firstSection = Ui.Get<string>(dialog, "m_currentSection");
                runningState = AppState();
                foreach (string title in new[] { "Device Health", "Registration", "Shared Profiles", "Scanner Configuration" })
                {
                    Select(dialog, title);
                    pages += VisiblePage(dialog).GetType().Name + " ";
                }
                // After the loop the visible page is the Scanner Configuration one, a plain Panel.
                // Clicking each of its buttons is what must open the ConfigureScanner dialog the
                // test checks for.
                foreach (Control control in VisiblePage(dialog).Controls)
                    if (control is Button)
                        Ui.Click(control);
                dialog.Close();
            });
            dialogs.On<ConfigureScanner>(configure => { scannerDialog = true; configure.Close(); });
            int result = RunConsole(dialogs, "addscanner");
            Assert.Equal(0, result);
            Assert.Equal(AdminDialog.SectionScanner, firstSection);
            Assert.Equal("Running", runningState);
            // The trailing space comes from the loop appending a space after every type name.
            Assert.Equal("UserControlDeviceHealth UserControlRegistration SharedProfilesPage Panel ", pages);
            Assert.True(scannerDialog);
            Assert.Equal("Normal", AppState());
        }

        [Fact]
        public void Silent_tasks_give_their_codes_as_exit_codes()
        {
            // The silent switches run the exe without showing the console. Each task's result code
            // becomes the process exit code and is written to the log with its resource message.
            Assert.Equal(0, RunExe(null, 30000, "-scanner", "\"Acme FS-200\""));
            Assert.Contains("DefaultScanner=Acme FS-200", StoreText);
            Assert.Equal(1, RunExe(null, 30000, "-scanner", "Nope"));
            Assert.Equal(3, RunExe(null, 30000, "-deactivate"));
            Assert.Equal(2, RunExe(null, 30000, "-toggledemomode"));
            // The exit status keeps only the low 8 bits, so a registration result of -3 reads back
            // as 256 - 3 = 253, while the log message shows -3.
            Assert.Equal(256 - 3, RunExe(null, 30000, "-register", "Acme", "0123ABCD"));
            string log = File.ReadAllText(Log);
            Assert.Contains(string.Format(Console("Error_InstallerCallScannerConfig"), "Nope", 1), log);
            Assert.Contains(string.Format(Console("Error_InstallerCallDeactivate"), 3), log);
            Assert.Contains(string.Format(Console("Error_StartMenuCallToggle"), 2), log);
            Assert.Contains(string.Format(Console("Error_InstallerCallCorporateRegister"), -3, "Acme", "0123ABCD"), log);
            // This takes the text after the first "DefaultScanner=" up to the end of the line,
            // showing that the failed "-scanner Nope" run left the earlier value in place.
            Assert.Equal("Acme FS-200", StoreText.Split(new[] { "DefaultScanner=" }, StringSplitOptions.None)[1].Split('\n')[0]);
            Assert.Equal("Normal", AppState());
            // A registration launch without a name or code opens the console; closing it ends the run.
            ModalDialogs dialogs = new ModalDialogs();
            dialogs.On<AdminDialog>(dialog => dialog.Close());
            // The exit code of this run is not asserted; only the state written at the end is
            // checked.
            RunConsole(dialogs, "-register");
            Assert.Equal("Normal", AppState());
        }

        [Fact]
        public void An_unknown_switch_is_reported_and_nothing_runs()
        {
            // An unrecognised switch must give -1 within 5 seconds. The timeout also yields -1, so
            // the log checks are what show the switch was refused.
            Assert.Equal(-1, RunExe(null, 5000, "-frobnicate"));
            string log = File.ReadAllText(Log);
            Assert.Contains(Console("Error_InvalidArguments"), log);
            Assert.Contains("-frobnicate", log);
        }

        [Fact]
        public void Profile_manager_and_VRS_exceptions_show_their_page_alone_in_a_modal_dialog()
        {
            string shown = "";
            ModalDialogs dialogs = new ModalDialogs();
            dialogs.On<AdminDialog>(dialog =>
            {
                // The first handler records Modal, the section list's visibility and the page
                // type. The expected string shows the first run's dialog reaching the first
                // handler and the second run's dialog reaching the second.
                shown += dialog.Modal + " " + Ui.Get<ListBox>(dialog, "m_sectionList").Visible + " " + VisiblePage(dialog).GetType().Name + ";";
                dialog.Close();
            });
            dialogs.On<AdminDialog>(dialog =>
            {
                shown += VisiblePage(dialog).GetType().Name;
                dialog.Close();
            });
            Assert.Equal(0, RunConsole(dialogs, "-profilemanager"));
            Assert.Equal(0, RunConsole(dialogs, "-vrsexceptions"));
            Assert.Equal("True False SharedProfilesPage;UserControlDeviceHealth", shown);
        }

        [Fact]
        public void Registration_eula_online_phone_code_and_later_are_all_refused_or_recorded()
        {
            bool eulaShown = false;
            // Answering Yes also accepts the final skip-registration question, and that acceptance
            // is what the store records as RegistrationSkipped.
            ModalDialogs dialogs = new ModalDialogs { Answer = text => DialogResult.Yes };
            dialogs.On<AdminDialog>(dialog =>
            {
                UserControlRegistration page = (UserControlRegistration)VisiblePage(dialog);
                Ui.Click(page, "simpleButtonViewEULA");
                // The EULA form is looked for among the application's open forms right after the
                // click.
                foreach (Form form in Application.OpenForms)
                    eulaShown |= form is EULAForm;
                Ui.Click(page, "checkEditAcceptEULA");
                // Each step must produce the expected messages in order. Registering online with
                // no company or email gives Error_UserIdentificationIncomplete, "jo@acme" gives
                // Error_EmailAddressInvalid, and a valid address gives the no-connection error
                // followed by the no-internet message.
                Ui.Click(page, "simpleButtonRegisterOnline");
                Ui.Get<TextEdit>(page, "textCompany").Text = "Acme";
                Ui.Get<TextEdit>(page, "textEmail").Text = "jo@acme";
                Ui.Click(page, "simpleButtonRegisterOnline");
                Ui.Get<TextEdit>(page, "textEmail").Text = "jo@acme.example";
                Ui.Click(page, "simpleButtonRegisterOnline");
                Ui.Click(page, "simpleButtonRegisterPhone");
                TextEdit code = Ui.Get<TextEdit>(page, "textRegistrationCode");
                code.Text = "0123ABCD";
                // The Enter key is delivered by calling OnKeyPress directly. The code is refused
                // with Error_RegistrationFailed, and no RegistrationCode reaches the store.
                Ui.Call(code, "OnKeyPress", new KeyPressEventArgs('\r'));
                Ui.Click(page, "simpleButtonRegisterLater");
                dialog.Close();
            });
            Assert.Equal(0, RunConsole(dialogs, "registration"));
            Assert.True(eulaShown);
            // Messages containing "Privacy Policy:" are filtered out before the comparison, so the
            // expected list leaves them out.
            Assert.Equal(new[] {
                Registration("Info_EULAAccepted"),
                Registration("Error_UserIdentificationIncomplete"),
                Registration("Error_EmailAddressInvalid"),
                string.Format(Registration("Error_RegServerNoConnection"), "The activation server cannot be reached."),
                Registration("Message_RegisterNoInternetConnection"),
                Registration("Info_TSPhoneNumberText"),
                Registration("Error_RegistrationFailed"),
                Registration("Question_SkipRegistration_Final") }, dialogs.Messages.FindAll(m => !m.Contains("Privacy Policy:")));
            Assert.Contains("EULAAccepted=1", StoreText);
            Assert.Contains("RegistrationSkipped=", StoreText);
            Assert.DoesNotContain("RegistrationCode=", StoreText);
        }

        [Fact]
        public void A_second_run_while_the_console_is_open_reports_another_instance()
        {
            int second = 0;
            ModalDialogs dialogs = new ModalDialogs();
            dialogs.On<AdminDialog>(dialog =>
            {
                // Run is called again while the first run's dialog is still open; the test expects
                // it to return 99 with the another-instance message shown last.
                second = VACInvoker.GetInstance().Run(dialog, "kc10");
                dialog.Close();
            });
            Assert.Equal(0, RunConsole(dialogs));
            Assert.Equal(99, second);
            Assert.Equal(Console("Startup_AnotherInstanceRunning"), dialogs.LastMessage);
        }

        [Fact]
        public void A_crash_is_saved_as_the_application_state_and_exits_with_2()
        {
            // An empty DISPLAY is passed here; the test expects exit code 2 and CrashedAppExit
            // saved as the state.
            Assert.Equal(2, RunExe("", 30000));
            Assert.Equal("CrashedAppExit", AppState());
        }
    }
}
