/*
 * Starts the scan console through its private Main inside this process, over a device list,
 * configuration store, hopper of generated sheets, help-viewer script and settings folder that the
 * static constructor points environment variables at. Each Start clears the cached settings and
 * queues a timer on the main window. That timer waits for the start's own scan to finish, runs the
 * test script on the UI thread, closes the window, and lets Start rethrow any failure after Main
 * returns. Modal dialogs are answered by handlers queued on m_dialogs. Settings persist between
 * Starts within one test, but the constructor deletes them before each test. Controls are reached
 * by member name through the small accessor methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Scanning;
using Galtarix.VRS.FSC.Shared;
using Galtarix.VRS.UI.CommandsManagerFS;
using Galtarix.VRS.UI.Common.DocumentManager;
using Galtarix.VRS.UI.DocumentManagerFS;
using Galtarix.VRS.UI.MainFormFS.Forms;
using GaltarixVRS.Common;
using GaltarixVRS.Common.UI;
using Galtarix.VRS.UI.SingleImageManagerFS;
using TestSupport;
using Xunit;

namespace ScanConsole.Tests
{
    /// <summary>
    /// The scan console started as its Main starts it, over a device list, a VRS configuration store,
    /// hopper folders and a settings folder of the test's own; the ribbon is driven as the user drives it.
    /// </summary>
    public class ScanConsoleTests
    {
        /// <summary>
        /// Header line of the configuration store. The constructor appends DefaultScanner after it,
        /// and one test writes it alone so that no scanner is configured.
        /// </summary>
        const string Machine = "[KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\VirtualRescan]\n";
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "scan-console-tests-" + Guid.NewGuid().ToString("N"));
        static readonly string Store = Path.Combine(Folder, "VRSConfig.ini");
        /// <summary>
        /// Lies under XDG_CONFIG_HOME as set below, so deleting this folder removes what the
        /// console saved between starts.
        /// </summary>
        static readonly string Settings = Path.Combine(Folder, "config", "Galtarix", "VRS", "FastScanConsole");
        static readonly string HelpLog = Path.Combine(Folder, "help.log");
        private readonly ModalDialogs m_dialogs = new ModalDialogs();

        static ScanConsoleTests()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "devicelist.txt"),
                "Acme|Acme FS-200|acme_fs200.pxl|1|1|1\nAcme|Acme FS-450|acme_fs450.pxl|1|0|4\nTessar|Tessar HV-90|tessar_hv90.scsi|1|1|3\n");
            string viewer = Path.Combine(Folder, "viewer.sh");
            // The help viewer is a script that appends its arguments to the help log, so tests can
            // read which help topics were opened.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" >> " + HelpLog + "\n");
            Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("VRS_DEVICE_LIST", Path.Combine(Folder, "devicelist.txt"));
            Environment.SetEnvironmentVariable("VRS_CONFIG_STORE", Store);
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
        }

        public ScanConsoleTests()
        {
            // Each test starts with the default scanner configured, no saved settings and a
            // two-sheet hopper. The save prompt is answered No, so closing the window discards the
            // pages; every other dialog gets OK.
            File.WriteAllText(Store, Machine + "DefaultScanner=Acme FS-200\n");
            if (Directory.Exists(Settings))
                Directory.Delete(Settings, true);
            Hopper(2);
            m_dialogs.Answer = text => text.Contains("Do you want to save") ? DialogResult.No : DialogResult.OK;
        }

        /// <summary>Fills a fresh hopper folder with sheets: white pages with a red band.</summary>
        static void Hopper(int sheets)
        {
            // A new folder per call keeps earlier sheets out of the next scan. VRS_HOPPER is
            // switched to it at the end.
            string hopper = Path.Combine(Folder, "hopper-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(hopper);
            for (int i = 1; i <= sheets; i++)
            {
                using (Bitmap sheet = new Bitmap(170, 220))
                using (Graphics g = Graphics.FromImage(sheet))
                {
                    g.Clear(Color.White);
                    // The top 110 of the 220 rows are red; the colour check after the 300 dpi scan
                    // samples inside this band.
                    g.FillRectangle(Brushes.Red, 0, 0, 170, 110);
                    // Two-digit names such as sheet01 and sheet10 keep the files sorting in scan
                    // order.
                    sheet.Save(Path.Combine(hopper, "sheet" + i.ToString("00") + ".png"), ImageFormat.Png);
                }
            }
            Environment.SetEnvironmentVariable("VRS_HOPPER", hopper);
        }

        /// <summary>
        /// Runs the console's Main, as a new process would (its settings loaded afresh), and the script
        /// on its window once the start's own scan has ended; closing the window ends Main.
        /// </summary>
        void Start(Action<MainForm> script)
        {
            // Clearing the static settings instance makes Main load settings from disk again, as a
            // new process would.
            typeof(FscApplicationSettings).GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            MethodInfo main = typeof(MainForm).Assembly.GetType("Galtarix.VRS.UI.MainFormFS.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Exception failure = null;
            m_dialogs.On<MainForm>(form =>
            {
                System.Windows.Forms.Timer started = new System.Windows.Forms.Timer { Interval = 100 };
                // The timer checks every 100 ms. It runs the script once the scan has stopped, the
                // state is back to ScannerSelected, the status reads Scan completed and the
                // running loop belongs to this window. It also runs it once the window is disposed
                // or 60 seconds have passed.
                DateTime end = DateTime.Now.AddSeconds(60);
                started.Tick += delegate
                {
                    if (!form.IsDisposed && DateTime.Now < end && (Scanner(form).IsScanning ||
                        State(form) != ApplicationState.ScannerSelected || !Status(form).StartsWith("Scan completed") ||
                        LoopContext().MainForm != form))
                        return;
                    started.Dispose();
                    try
                    {
                        // Past the deadline, this assertion turns the time-out into the test's
                        // failure and reports the last status text.
                        Assert.True(DateTime.Now < end, "the start's scan did not end: " + Status(form));
                        script(form);
                    }
                    catch (Exception e)
                    {
                        // The failure is kept rather than thrown, so the window still closes and
                        // Main can return. It is rethrown after the loop with its original stack
                        // trace.
                        failure = e;
                    }
                    form.Close();
                };
                started.Start();
            });
            // Main is invoked through m_dialogs.Run, so the handlers queued above answer the
            // windows Main opens.
            m_dialogs.Run(() => main.Invoke(null, null));
            // Forms a script left open would outlive Main; closing them here keeps them from
            // appearing at the next Start.
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                open.Close();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>
        /// The context of the message loop that runs now: a message box's loop can still run a tick
        /// after the box closed, and a window closed from there leaves Mono's main loop without its quit.
        /// </summary>
        static ApplicationContext LoopContext()
        {
            // MWFThread is a non-public type of Mono's Windows Forms. Its static Current gives the
            // running thread's entry, and its Context gives the ApplicationContext that loop runs.
            Type thread = typeof(Application).GetNestedType("MWFThread", BindingFlags.NonPublic);
            object current = thread.GetProperty("Current", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            return (ApplicationContext)thread.GetProperty("Context").GetValue(current);
        }

        static void WaitFor(Func<bool> condition)
        {
            // Polls on the UI thread for up to 30 seconds, pumping messages with DoEvents between
            // checks. This lets the scan and other events progress while a script waits inside a
            // timer tick.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        static T Item<T>(MainForm form, string name)
        {
            // Looks up a member of the form by name through Ui.Get. The accessors below are named
            // wrappers over this call.
            return Ui.Get<T>(form, name);
        }

        static BarItem Button(MainForm form, string name)
        {
            return Item<BarItem>(form, name);
        }

        static string Status(MainForm form)
        {
            return Item<BarStaticItem>(form, "barStaticItem_Statusbar_StatusMessage").Caption;
        }

        static Galtarix.VRS.UI.ScanManagerFS.VscScanManager Scanner(MainForm form)
        {
            return Item<Galtarix.VRS.UI.ScanManagerFS.VscScanManager>(form, "_scanMgr");
        }

        static ApplicationState State(MainForm form)
        {
            return Item<Commands>(form, "_commandsManager").GetCurrentApplicationState();
        }

        static DocumentBase Document(MainForm form)
        {
            return Item<DocumentBase>(form, "_documentManager");
        }

        /// <summary>Clicks a scan button and waits for the scan to end.</summary>
        static void Scan(MainForm form, string button)
        {
            Button(form, button).PerformClick();
            // The scan counts as ended only when the scan manager has stopped and the command
            // state is back to ScannerSelected.
            WaitFor(() => !Scanner(form).IsScanning && State(form) == ApplicationState.ScannerSelected);
        }

        [Fact]
        public void Start_ShowsTheRibbonAndScansTheHopperWithTheScannerTheAdminServicesName()
        {
            Start(form =>
            {
                RibbonControl ribbon = Item<RibbonControl>(form, "ribbon");
                Assert.Equal(new[] { "Home", "Scan Settings", "Resources" }, ribbon.Pages.Cast<RibbonPage>().Select(p => p.Text));
                Assert.Contains("Scan", ribbon.Pages[0].Groups.Cast<RibbonPageGroup>().Select(g => g.Text));
                Assert.NotEmpty(ribbon.Toolbar.ItemLinks);
                Assert.Contains("Acme FS-200", Item<BarStaticItem>(form, "barStaticItem_Statusbar_ScannerName").Caption);
                // The start's own scan read the two default sheets.
                Assert.Equal("Scan completed: 2 pages scanned.", Status(form));
                Assert.Equal(2, Document(form).PageCount);
            });
            // Closing the window with unsaved pages raised the save prompt, which the
            // constructor's handler answered No.
            Assert.Contains(m_dialogs.Messages, m => m.Contains("Do you want to save"));
        }

        [Fact]
        public void Start_WithoutAConfiguredScanner_ClosesTheWindow()
        {
            // With no DefaultScanner, the console closes without running the script and without
            // showing any message box.
            File.WriteAllText(Store, Machine);
            bool scripted = false;
            Start(form => scripted = true);
            Assert.False(scripted);
            Assert.Empty(m_dialogs.Messages);
        }

        [Fact]
        public void Scan_WithAnEmptyHopper_ShowsTheNoPaperError()
        {
            Hopper(0);
            Start(form => Assert.Equal(0, Document(form).PageCount));
            Assert.Contains(m_dialogs.Captions, text => text.StartsWith("No paper in the hopper"));
        }

        [Fact]
        public void ScanOneScanAllAndStop_CountThePagesInTheStatusBar()
        {
            Start(form =>
            {
                Button(form, "barButtonItem_ScanSettings_Sides_BothSides").PerformClick();
                Scan(form, "barButtonItem_Home_Scan_ScanOne");
                Assert.Equal("Scan completed: 2 pages scanned.", Status(form));
                Assert.Equal(4, Document(form).PageCount);

                Hopper(30);
                // Thirty sheets keep Scan All running long enough for Stop to arrive mid-scan.
                Button(form, "barButtonItem_Home_Scan_ScanAll").PerformClick();
                WaitFor(() => Document(form).PageCount > 4);
                Scan(form, "barButtonItem_Home_Scan_Stop");
                // WaitFor saw more than 4 pages before Stop, which gives the lower bound of 5.
                Assert.InRange(Document(form).PageCount, 5, 9);
            });
        }

        [Fact]
        public void ScanAll_StopsAtTheDemoCap()
        {
            // Twelve sheets exceed the demo cap, so the start's scan stops at 10 pages and shows
            // the demo message checked at the end.
            Hopper(12);
            Start(form =>
            {
                Assert.Equal(DocumentManagerDemoCap, Document(form).PageCount);
                Assert.Equal("Scan completed: 10 pages scanned.", Status(form));
                GaltarixRibbonStatusBar bar = Item<GaltarixRibbonStatusBar>(form, "galtarixRibbonStatusBar1");
                // while saving, the progress bar and Cancel lie whole inside the first window's bar, beside the other links
                Commands commands = Item<Commands>(form, "_commandsManager");
                // Switching the command state to Saving shows the saving controls without running
                // a save. SaveCompletedOrCancelled below returns the bar to its normal links.
                commands.SetCurrentApplicationState(ApplicationState.Saving);
                List<Control> shown = bar.Controls.Cast<Control>().Where(view => view.Visible).ToList();
                foreach (Control view in new[] { bar.Controls["barEditItem_SaveProgress"], bar.Controls["barButtonItem_SavingCancel"] })
                {
                    Assert.True(view.Visible && view.Left >= 0 && view.Right <= bar.ClientSize.Width, view.Name + " " + view.Bounds);
                    Assert.DoesNotContain(shown, other => other != view && other.Bounds.IntersectsWith(view.Bounds));
                }
                commands.SaveCompletedOrCancelled();
                // the first window's status bar, then 150 px narrower: the page indicator and zoom box stay whole
                for (int narrower = 0; narrower <= 150; narrower += 150)
                {
                    form.Width -= narrower;
                    bar.PerformLayout();
                    Assert.All(bar.Controls.Cast<Control>().Where(view => view.Visible), view => Assert.InRange(view.Right, 0, bar.ClientSize.Width));
                }
            });
            Assert.Contains(m_dialogs.Messages, m => m.Contains("demo version"));
        }

        /// <summary>
        /// Page count at which the start's scan ends; the Scan completed status checked with it
        /// must agree.
        /// </summary>
        const int DocumentManagerDemoCap = 10;

        [Fact]
        public void ScanSettings_ChangeTheNextScanAndAreKeptForTheNextStart()
        {
            Start(form =>
            {
                Button(form, "barButtonItem_ScanSettings_OutputColor_Color").PerformClick();
                Item<BarEditItem>(form, "barEditItem_ScanSettings_Resolution_DPI").EditValue = 300;
                GalleryDropDown papers = Item<GalleryDropDown>(form, "galleryDropDown_ScanSettings_Paper_PaperSetup");
                // ClickGalleryItem is called through Ui.Call to pick the first paper whose caption
                // starts with A5.
                Ui.Call(papers, "ClickGalleryItem", papers.Gallery.Groups.Cast<GalleryItemGroup>()
                    .SelectMany(g => g.Items.Cast<GalleryItem>()).First(i => i.Caption.StartsWith("A5")));
                Scan(form, "barButtonItem_Home_Scan_ScanOne");

                PageBase page = Document(form).Pages.Last();
                Assert.Equal(ColorMode.Color, page.Color);
                Assert.Equal(300, page.Dpi);
                // A5, 148 × 210 mm, at 300 dpi gives 1748 × 2480 px, so the paper setting, not the
                // sheet's own size, fixes the page size.
                Assert.Equal(new Size(1748, 2480), page.PixelSize);
                // The 170 px sheet (96 dpi) is 531 px wide at 300 dpi, its red band 344 px high.
                using (Bitmap image = page.LoadImage())
                    Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), image.GetPixel(500, 300).ToArgb());
            });
            // The second Start reloads settings from disk, so the colour, resolution and paper
            // seen here come from what the first run saved.
            Start(form =>
            {
                Assert.True(((BarButtonItem)Button(form, "barButtonItem_ScanSettings_OutputColor_Color")).Down);
                Assert.Equal(300, Convert.ToInt32(Item<BarEditItem>(form, "barEditItem_ScanSettings_Resolution_DPI").EditValue));
                // Pages[0] comes from this start's own scan, made with the kept settings.
                Assert.Equal(ColorMode.Color, Document(form).Pages[0].Color);
                Assert.Equal(new Size(1748, 2480), Document(form).Pages[0].PixelSize);
            });
        }

        [Fact]
        public void Flatbed_TurnsOffBothSidesAndLongPaper()
        {
            Start(form =>
            {
                Button(form, "barButtonItem_ScanSettings_Feeder_Flatbed").PerformClick();
                Assert.False(Button(form, "barButtonItem_ScanSettings_Sides_BothSides").Enabled);
                Assert.False(Button(form, "barButtonItem_ScanSettings_Paper_LongPaper").Enabled);
                Hopper(3);
                Scan(form, "barButtonItem_Home_Scan_ScanAll");
                Assert.Equal(3, Document(form).PageCount);
            });
        }

        [Fact]
        public void SelectScanner_ListsTheInstalledScannersAndTheNameOpensTheAdvancedDialog()
        {
            string[] listed = null;
            m_dialogs.On<ScannerSelectionDialog>(dialog =>
            {
                // Only the dialog's direct children are searched for the list box.
                ListBox list = (ListBox)dialog.Controls.Find("listBoxScanners", false)[0];
                listed = list.Items.Cast<string>().ToArray();
                dialog.SelectedScanner = "Tessar HV-90";
                dialog.DialogResult = DialogResult.OK;
            });
            string advanced = null;
            m_dialogs.On<AdvancedScannerDialog>(dialog =>
            {
                advanced = dialog.Text;
                dialog.DialogResult = DialogResult.OK;
            });
            Start(form =>
            {
                Button(form, "barButtonItem_Home_Scanner_Select").PerformClick();
                Assert.Contains("Tessar HV-90", Item<BarStaticItem>(form, "barStaticItem_Statusbar_ScannerName").Caption);
                // Double-clicking the scanner name in the status bar opens the advanced dialog.
                // Its title is checked to name the newly chosen scanner.
                Item<BarStaticItem>(form, "barStaticItem_Statusbar_ScannerName").PerformDoubleClick();
            });
            // The entry left out is the only device-list line with 0 in its fifth field.
            Assert.Equal(new[] { "Acme FS-200", "Tessar HV-90" }, listed);
            Assert.Contains("Tessar HV-90", advanced);
        }

        [Fact]
        public void AboutHelp_TheThemeAndTheQuickAccessToolbar_AreKeptAcrossStarts()
        {
            Color copyright = Color.Empty;
            m_dialogs.On<OEMAboutDialog>(dialog =>
            {
                copyright = Ui.Get<Control>(dialog, "Copyright").ForeColor;
                // ProcessCmdKey is protected on Control, so F1 is delivered through Ui.Call. The
                // help log then holds the About dialog's topic.
                Ui.Call(dialog, "ProcessCmdKey", Message.Create(dialog.Handle, 0x0100, (IntPtr)Keys.F1, IntPtr.Zero), Keys.F1);
                dialog.DialogResult = DialogResult.OK;
            });
            Start(form =>
            {
                Button(form, "barButtonItem_Resources_Support_About").PerformClick();
                SkinRibbonGalleryBarItem themes = Item<SkinRibbonGalleryBarItem>(form, "barSkinGallery_Resources_Theme");
                Ui.Call(themes, "ClickGalleryItem", themes.Gallery.Groups.Cast<GalleryItemGroup>()
                    .SelectMany(g => g.Items.Cast<GalleryItem>()).First(i => i.Caption == "Office 2010 Black"));
                RibbonControl ribbon = Item<RibbonControl>(form, "ribbon");
                // The toolbar button, the toolbar's position, the window location and the selected
                // second page are all settings the next Start must restore.
                ribbon.Toolbar.ItemLinks.Add(Button(form, "barButtonItem_Resources_Support_Help"));
                ribbon.ToolbarLocation = RibbonQuickAccessToolbarLocation.Below;
                form.Location = new Point(30, 40);
                ribbon.SelectedPage = ribbon.Pages[1];
            });
            Assert.Contains("c_basics.html", File.ReadAllText(HelpLog));
            Assert.Equal(Color.Black.ToArgb(), copyright.ToArgb());
            Start(form =>
            {
                Button(form, "barButtonItem_Resources_Support_Help").PerformClick();
                // The help button and F1 each start the viewer script. Its log is checked after
                // this Start returns.
                Ui.Call(form, "ProcessCmdKey", Message.Create(form.Handle, 0x0100, (IntPtr)Keys.F1, IntPtr.Zero), Keys.F1);
                Assert.Equal("Office 2010 Black", UserLookAndFeel.Default.ActiveSkinName);
                RibbonControl ribbon = Item<RibbonControl>(form, "ribbon");
                Assert.Contains(ribbon.Toolbar.ItemLinks.Cast<BarItemLink>(), l => l.Item.Name == "barButtonItem_Resources_Support_Help");
                Assert.Equal(RibbonQuickAccessToolbarLocation.Below, ribbon.ToolbarLocation);
                Assert.Equal(new Point(30, 40), form.Location);
                Assert.Equal(1, ribbon.SelectedPage.PageIndex);
            });
            // F1 on the kept Scan Settings page: that page's topic.
            WaitFor(() => File.ReadAllText(HelpLog).Contains("c_welcome.html") && File.ReadAllText(HelpLog).Contains("c_scansettingstab.html"));
        }

        [Fact]
        public void ViewsPagesAndZoomKeys_FollowTheStatusBar()
        {
            Hopper(3);
            Start(form =>
            {
                DocumentBase document = Document(form);
                Button(form, "barButtonItem_Statusbar_FirstPage").PerformClick();
                Assert.Equal(1, document.CurrentPageNumber);
                Button(form, "barButtonItem_Statusbar_NextPage").PerformClick();
                Assert.Equal(2, document.CurrentPageNumber);
                Button(form, "barButtonItem_Statusbar_LastPage").PerformClick();
                Assert.Equal(3, document.CurrentPageNumber);
                // Typing 1 into the page box moves to page 1, as the navigation buttons do.
                Item<BarEditItem>(form, "barEditItem_Statusbar_PageWindow").EditValue = "1";
                Assert.Equal(1, document.CurrentPageNumber);

                GaltarixRibbonStatusBar bar = Item<GaltarixRibbonStatusBar>(form, "galtarixRibbonStatusBar1");
                bar.GetBarItem(DorvolinRibbonStatusBarControlEnum.SingleImageView).PerformClick();
                GaltarixVSFSSIV viewer = Item<GaltarixVSFSSIV>(form, "viewer_singleImageViewer");
                Assert.True(viewer.Visible);
                int fitted = viewer.ImageViewer.ZoomScale;
                // Ctrl with the keypad plus is sent through ProcessCmdKey with the viewer's
                // handle, and it zooms in past the fitted scale.
                Ui.Call(form, "ProcessCmdKey", Message.Create(viewer.Handle, 0x0100, (IntPtr)Keys.Add, IntPtr.Zero), Keys.Control | Keys.Add);
                Assert.True(viewer.ImageViewer.ZoomScale > fitted);
                Assert.True(bar.GetBarItem(DorvolinRibbonStatusBarControlEnum.Pan).Enabled);
                // The zoomed page is not panned from the thumbnails.
                bar.GetBarItem(DorvolinRibbonStatusBarControlEnum.ThumbnailView).PerformClick();
                Assert.False(bar.GetBarItem(DorvolinRibbonStatusBarControlEnum.Pan).Enabled);
                bar.GetBarItem(DorvolinRibbonStatusBarControlEnum.SingleImageView).PerformClick();
                // Actual size sets the zoom to exactly 100 percent.
                bar.GetBarItem(DorvolinRibbonStatusBarControlEnum.ActualSize).PerformClick();
                Assert.Equal(100, viewer.ImageViewer.ZoomScale);
            });
        }

        [Fact]
        public void DeleteAndImport_ChangeThePages()
        {
            Hopper(3);
            Start(form =>
            {
                DocumentBase document = Document(form);
                List<PageBase> pages = document.Pages.ToList();
                ((DocumentManager)document).Select(new[] { pages[0] });
                Item<GaltarixRibbonStatusBar>(form, "galtarixRibbonStatusBar1").GetBarItem(DorvolinRibbonStatusBarControlEnum.SingleImageView).PerformClick();
                Button(form, "barButtonItem_Statusbar_FirstPage").PerformClick();
                Button(form, "barButtonItem_Statusbar_NextPage").PerformClick();
                // The page view deletes the page shown, not the thumbnails' selection.
                Button(form, "barButtonItem_Home_File_Delete").PerformClick();
                Assert.Equal(new[] { pages[0], pages[2] }, document.Pages);
                // Deleting a page also removes its output file from disk.
                Assert.False(File.Exists(pages[1].OutputFileName));

                // Importing the three hopper files onto the two remaining pages gives 5.
                var import = Item<Commands>(form, "_commandsManager").Import(Directory.GetFiles(Environment.GetEnvironmentVariable("VRS_HOPPER")));
                WaitFor(() => import.IsCompleted && State(form) == ApplicationState.ScannerSelected);
                Assert.Equal(5, document.PageCount);
            });
        }

        [Fact]
        public void Save_WritesTheDocumentNamedInTheSaveAsFormAndCloses()
        {
            string output = Path.Combine(Folder, "output-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(output);
            // These variables choose where and as what the save writes. The finally block clears
            // them so later tests do not inherit them.
            Environment.SetEnvironmentVariable("FSC_OUTPUT_APPTYPE", "FastScanWPF");
            Environment.SetEnvironmentVariable("FSC_OUTPUT_PATH", output);
            Action<SaveAsForm> batch = save =>
            {
                save.FileName = "Batch";
                Ui.Click(save, "btnOK");
            };
            // Two handlers are queued, one for each Save All: the cancelled save and the one that
            // completes.
            m_dialogs.On(batch).On(batch);
            int kept = -1;
            try
            {
                Start(form =>
                {
                    // A cancelled save keeps the window and its pages; the next save runs.
                    Button(form, "barButtonItem_Home_File_SaveAll").PerformClick();
                    Button(form, "barButtonItem_SavingCancel").PerformClick();
                    // The timer waits until the cancelled save has returned the state to
                    // ScannerSelected and this window runs the current loop. Then it counts the
                    // kept pages and starts the second save.
                    System.Windows.Forms.Timer cancelled = new System.Windows.Forms.Timer { Interval = 100 };
                    cancelled.Tick += delegate
                    {
                        if (State(form) != ApplicationState.ScannerSelected || LoopContext().MainForm != form)
                            return;
                        cancelled.Dispose();
                        kept = Document(form).PageCount;
                        Button(form, "barButtonItem_Home_File_SaveAll").PerformClick();
                    };
                    cancelled.Start();
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("FSC_OUTPUT_APPTYPE", null);
                Environment.SetEnvironmentVariable("FSC_OUTPUT_PATH", null);
            }
            Assert.Equal(2, kept);
            // The PDF is read as text, and /Count 2 is its page count.
            string pdf = File.ReadAllText(Path.Combine(output, "Batch.pdf"));
            Assert.Contains("/Count 2", pdf);
            // The 170 x 220 px sheets (96 dpi) in black and white at 200 dpi: 1-bit 354 x 458 px images
            // on pages of their size in points.
            Assert.Contains("/MediaBox [0 0 127.44 164.88]", pdf);
            Assert.Contains("/BitsPerComponent 1 /Filter /FlateDecode", pdf);
            // The completed save left nothing unsaved, so closing the window raised no save
            // prompt.
            Assert.DoesNotContain(m_dialogs.Messages, m => m.Contains("Do you want to save"));
        }

        /// <summary>Queues a file name for the next save dialog (Mono draws it in a form of an internal type) and presses Save.</summary>
        void SaveDialogAnswers(string fileName)
        {
            Action<Form> script = dialog =>
            {
                // The internal dialog form keeps its FileDialog in a private owner field. The file
                // name box and the Save button are private fields of FileDialog.
                object owner = dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).Text = fileName;
                ((IButtonControl)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).PerformClick();
            };
            // The form type is non-public, so On is made generic over it by reflection instead of
            // being written as On<T>.
            typeof(ModalDialogs).GetMethod("On").MakeGenericMethod(typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic))
                .Invoke(m_dialogs, new object[] { script });
        }

        [Fact]
        public void Save_RefusedForItsFileType_KeepsTheCheckedFileTypeForTheNextStart()
        {
            string output = Path.Combine(Folder, "output-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(output);
            Environment.SetEnvironmentVariable("FSC_OUTPUT_PATH", output);
            try
            {
                // A .txt name while TIFF is the chosen type is refused with the invalid output
                // type message.
                SaveDialogAnswers(Path.Combine(output, "notes.txt"));
                Start(form =>
                {
                    GalleryDropDown types = Item<GalleryDropDown>(form, "galleryDropDown_Home_File_Type");
                    Ui.Call(types, "ClickGalleryItem", types.Gallery.Groups[0].Items.Cast<GalleryItem>().First(i => i.Caption == "TIFF"));
                    Button(form, "barButtonItem_Home_File_SaveAll").PerformClick();
                });
                Assert.Contains(m_dialogs.Messages, m => m.Contains("The output type is invalid"));
                // The second start's save dialog gets a .tif name, which the kept TIFF type
                // accepts.
                SaveDialogAnswers(Path.Combine(output, "Kept.tif"));
                Start(form =>
                {
                    GalleryDropDown types = Item<GalleryDropDown>(form, "galleryDropDown_Home_File_Type");
                    Assert.Equal("TIFF", types.Gallery.Groups[0].Items.Cast<GalleryItem>().Single(i => i.Checked).Caption);
                    Button(form, "barButtonItem_Home_File_SaveAll").PerformClick();
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("FSC_OUTPUT_PATH", null);
            }
            Assert.True(File.Exists(Path.Combine(output, "Kept.tif")));
        }

        [Fact]
        public void Save_WritesAMultipageTiffWithTheCompressionChosenOnTheRibbon()
        {
            string output = Path.Combine(Folder, "output-" + Guid.NewGuid().ToString("N"));
            // This folder is not created here; the reads at the end find Scan.tif inside it, so
            // the save makes the folder.
            Environment.SetEnvironmentVariable("FSC_OUTPUT_PATH", output);
            try
            {
                Environment.SetEnvironmentVariable("FSC_OUTPUT_APPTYPE", "MultiPageTIFF");
                // The first start only chooses TIFF and CCITT Group 4; closing the window keeps
                // both in the saved settings.
                Start(form =>
                {
                    GalleryDropDown types = Item<GalleryDropDown>(form, "galleryDropDown_Home_File_Type");
                    Ui.Call(types, "ClickGalleryItem", types.Gallery.Groups[0].Items.Cast<GalleryItem>().First(i => i.Caption == "TIFF"));
                    Button(form, "barButtonItem_Home_File_Type_CCITTGroup4").PerformClick();
                });
                // With the client-defined output type, the second start saves using the kept type
                // and compression.
                Environment.SetEnvironmentVariable("FSC_OUTPUT_APPTYPE", "ClientDefined");
                Start(form => Button(form, "barButtonItem_Home_File_SaveAll").PerformClick());
            }
            finally
            {
                Environment.SetEnvironmentVariable("FSC_OUTPUT_APPTYPE", null);
                Environment.SetEnvironmentVariable("FSC_OUTPUT_PATH", null);
            }
            using (BitMiracle.LibTiff.Classic.Tiff tiff = BitMiracle.LibTiff.Classic.Tiff.Open(Path.Combine(output, "Scan.tif"), "r"))
            {
                // The two directories are the two pages of the default two-sheet hopper. The 1 bit
                // at 200 dpi matches the black-and-white output described in the PDF test.
                Assert.Equal(2, tiff.NumberOfDirectories());
                Assert.Equal(1, tiff.GetField(BitMiracle.LibTiff.Classic.TiffTag.BITSPERSAMPLE)[0].ToInt());
                Assert.Equal(200, tiff.GetField(BitMiracle.LibTiff.Classic.TiffTag.XRESOLUTION)[0].ToInt());
                Assert.Equal(BitMiracle.LibTiff.Classic.Compression.CCITTFAX4,
                             (BitMiracle.LibTiff.Classic.Compression)tiff.GetField(BitMiracle.LibTiff.Classic.TiffTag.COMPRESSION)[0].ToInt());
            }
        }
    }
}
