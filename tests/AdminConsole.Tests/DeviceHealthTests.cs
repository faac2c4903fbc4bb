/*
 * Drives the console's Device Health section, opened with "devicehealth", against an agent process
 * that the page starts from the current directory; the constructor sets that directory to the test
 * binaries' folder. The agent and the page share the DeviceHealthData file. The tests write that
 * file to change what the page shows and read it back to see what the page asked the agent to
 * change. StopAgents runs before and after each test so that no agent left from an earlier test
 * keeps serving older data.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galtarix.VRS.Administration.Console;
using Galtarix.VRS.Administration.Console.DeviceHealth;
using TestSupport;
using Xunit;

namespace AdminConsole.Tests
{
    /// <summary>
    /// The console's Device Health section against the device health agent stand-in, which the
    /// page starts from the console's folder.
    /// </summary>
    public class DeviceHealthTests : IDisposable
    {
        /// <summary>
        /// After the key=value header, each line reads type|index|letter|value|warning|critical as
        /// the tests use it. For example, I|2|C|22|40|20 is the Image Clarity bar at 22 with
        /// thresholds 40/20.
        /// </summary>
        const string Data =
            "Vendor=Acme\nModel=FS-200\nFirmware=2.4\nTotalSheets=100\nAnalysis=0\nTargetCount=3\n" +
            "E|0|F|92|40|20\nE|1|M|35|40|20\nE|2|P|15|40|20\nI|0|R|88|40|20\nI|1|U|64|50|25\nI|2|C|22|40|20\n";

        public DeviceHealthTests()
        {
            // Unlike in the other test classes, this store does not set NODEVICEHEALTH.
            ConsoleEnvironment.Reset("");
            File.WriteAllText(ConsoleEnvironment.DeviceHealthData, Data);
            // The page starts the agent relative to this directory.
            // An_agent_that_cannot_be_started_is_reported moves it elsewhere to make that start
            // fail.
            Environment.CurrentDirectory = ConsoleEnvironment.Bin;
            StopAgents();
        }

        public void Dispose()
        {
            StopAgents();
        }

        /// <summary>Ends the agents running on this machine, so that each test starts its own.</summary>
        static void StopAgents()
        {
            // Under Mono the agent's process is named after mono, so it is found by its command line.
            foreach (string folder in Directory.GetDirectories("/proc"))
            {
                int id;
                try
                {
                    // /proc/<id>/cmdline separates arguments with NUL, so the match needs the
                    // agent's exe immediately followed by the argument dorvolinLauncher. Entries
                    // that are not numeric, such as /proc/self, are skipped.
                    if (!int.TryParse(Path.GetFileName(folder), out id) || !File.ReadAllText(folder + "/cmdline").Contains("dorvolinDevHealth.exe\0dorvolinLauncher"))
                        continue;
                    Process agent = Process.GetProcessById(id);
                    agent.Kill();
                    agent.WaitForExit();
                }
                catch (Exception)
                {
                    // The process ended meanwhile.
                }
            }
        }

        static string Text(string name)
        {
            return new ResourceManager("Galtarix.VRS.Administration.Console.DeviceHealth.Properties.Resources",
                                       typeof(AdminDialog).Assembly).GetString(name);
        }

        static string Bar(UserControlDeviceHealth page, string bar, string text)
        {
            ProgressBarControl progress = Ui.Get<ProgressBarControl>(page, bar);
            // Builds "position/text/start color", for example "88/88/Green" for the roller bar
            // with the default data.
            return progress.Position + "/" + Ui.Get<TextEdit>(page, text).Text + "/" + progress.Properties.StartColor.Name;
        }

        static void DeviceHealth(ModalDialogs dialogs, Action<AdminDialog, UserControlDeviceHealth> script)
        {
            dialogs.On<AdminDialog>(dialog =>
            {
                // The page is cast to UserControlDeviceHealth because "devicehealth" opens the
                // dialog on that section.
                script(dialog, (UserControlDeviceHealth)AdminConsoleTests.VisiblePage(dialog));
                dialog.Close();
            });
            Assert.Equal(0, AdminConsoleTests.RunConsole(dialogs, "devicehealth"));
        }

        [Fact]
        public void The_page_starts_the_agent_shows_its_data_and_refreshes_after_an_edit_and_a_return()
        {
            string source = null, bars = null, refreshed = null, returned = null;
            DeviceHealth(new ModalDialogs { Answer = text => DialogResult.Yes }, (dialog, page) =>
            {
                source = Ui.Get<Label>(dialog, "m_description").Text;
                bars = Bar(page, "progressBarRollerIntegrity", "textRollerIntegrity") + " " +
                       Bar(page, "progressBarClarity", "textClarity") + " " +
                       Bar(page, "progressBarPaperJams", "textPaperJams");
                // The file is rewritten with 30 before the refresh click. 30 lies between the
                // warning 40 and the critical 20, hence the expected Yellow.
                File.WriteAllText(ConsoleEnvironment.DeviceHealthData, Data.Replace("I|0|R|88|", "I|0|R|30|"));
                Ui.Click(dialog, "m_refreshButton");
                refreshed = Bar(page, "progressBarRollerIntegrity", "textRollerIntegrity");
                // Leaving the section and coming back must reload the data without a click. The
                // new value 10 is below the critical 20, so the bar is expected Red.
                AdminConsoleTests.Select(dialog, "Registration");
                File.WriteAllText(ConsoleEnvironment.DeviceHealthData, Data.Replace("I|0|R|88|", "I|0|R|10|"));
                AdminConsoleTests.Select(dialog, "Device Health");
                returned = Bar(page, "progressBarRollerIntegrity", "textRollerIntegrity");
            });
            Assert.EndsWith("Acme FS-200", source);
            // 88 is above the warning 40, so it is Green; 22 lies between 40 and 20, so it is
            // Yellow; 15 is below 20, so it is Red.
            Assert.Equal("88/88/Green 22/22/Yellow 15/15/Red", bars);
            Assert.Equal("30/30/Yellow", refreshed);
            Assert.Equal("10/10/Red", returned);
        }

        [Fact]
        public void Clear_history_asks_first_then_the_agent_forgets_the_events()
        {
            string bar = null;
            // The Yes answer accepts Question_ClearHistory, after which Info_HistoryFilesCleared
            // is expected.
            ModalDialogs dialogs = new ModalDialogs { Answer = text => DialogResult.Yes };
            DeviceHealth(dialogs, (dialog, page) =>
            {
                Ui.Click(page, "simpleButtonClearHistory");
                bar = Bar(page, "progressBarPaperJams", "textPaperJams");
            });
            Assert.Equal(new[] { Text("Question_ClearHistory"), Text("Info_HistoryFilesCleared") }, dialogs.Messages);
            // After clearing, the paper jam entry is back at 100 with its thresholds kept and
            // TargetCount is 0, so the bar shows 100 in Green.
            Assert.Equal("100/100/Green", bar);
            Assert.Contains("E|2|P|100|40|20", File.ReadAllText(ConsoleEnvironment.DeviceHealthData));
            Assert.Contains("TargetCount=0", File.ReadAllText(ConsoleEnvironment.DeviceHealthData));
        }

        [Fact]
        public void The_target_sheet_box_turns_analysis_on_and_off_in_the_agent()
        {
            string states = "";
            ModalDialogs dialogs = new ModalDialogs();
            DeviceHealth(dialogs, (dialog, page) =>
            {
                CheckEdit box = Ui.Get<CheckEdit>(page, "checkEditEnableTargetSheet");
                Ui.Click(box);
                // Each pair is Checked followed by whether the file holds the expected Analysis
                // value. "TrueTrue FalseTrue" therefore means on with Analysis=1, then off with
                // Analysis=0.
                states += box.Checked + File.ReadAllText(ConsoleEnvironment.DeviceHealthData).Contains("Analysis=1").ToString() + " ";
                Ui.Click(box);
                states += box.Checked + File.ReadAllText(ConsoleEnvironment.DeviceHealthData).Contains("Analysis=0").ToString();
            });
            Assert.Equal("TrueTrue FalseTrue", states);
            Assert.Equal(new[] { Text("Info_TargetSheetEnabled"), Text("Info_TargetSheetDisabled") }, dialogs.Messages);
        }

        [Fact]
        public void A_bars_double_click_sets_its_thresholds_in_the_agent()
        {
            string title = null, bar = null;
            ModalDialogs dialogs = new ModalDialogs();
            dialogs.On<ConfigureDeviceHealthThresholds>(thresholds =>
            {
                // The dialog first shows the bar's title and its current thresholds 40/20. Setting
                // DialogResult to OK closes the modal form and accepts the new 30/25.
                title = thresholds.Text + " " + thresholds.Warning + "/" + thresholds.Critical;
                Ui.Get<NumericUpDown>(thresholds, "m_warning").Value = 30;
                Ui.Get<NumericUpDown>(thresholds, "m_critical").Value = 25;
                thresholds.DialogResult = DialogResult.OK;
            });
            DeviceHealth(dialogs, (dialog, page) =>
            {
                // Calling OnDoubleClick directly raises the bar's double click. Afterwards 22 is
                // below the new critical 25, so the bar turns Red instead of Yellow.
                Ui.Call(Ui.Get<ProgressBarControl>(page, "progressBarClarity"), "OnDoubleClick", EventArgs.Empty);
                bar = Bar(page, "progressBarClarity", "textClarity");
            });
            Assert.Equal("Image Clarity 40/20", title);
            Assert.Contains("I|2|C|22|30|25", File.ReadAllText(ConsoleEnvironment.DeviceHealthData));
            Assert.Equal("22/22/Red", bar);
        }

        [Fact]
        public void An_agent_that_cannot_be_started_is_reported()
        {
            // From the temp folder the page cannot start the agent, so the first message must be
            // Error_CannotStartAgent.
            Environment.CurrentDirectory = Path.GetTempPath();
            ModalDialogs dialogs = new ModalDialogs();
            DeviceHealth(dialogs, (dialog, page) => { });
            Assert.Equal(Text("Error_CannotStartAgent"), dialogs.Messages[0]);
        }
    }
}
