/*
 * Runs the ScannerConfig launcher in-process through its assembly entry point. Environment
 * variables, set once per class, point it at a temporary device list, configuration store, user
 * settings folder and help viewer script. Each test resets these files in the constructor and may
 * seed the store with SetStore. It then queues scripts on ModalDialogs that read and click the
 * dialogs' private controls through Ui while the launcher's message loop runs. Assertions run
 * after Launch returns, against values the scripts copied out, the messages ModalDialogs recorded
 * and the store text on disk.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using ScannerConfigUI;
using TestSupport;
using Xunit;

namespace ScannerConfig.Tests
{
    /// <summary>
    /// Runs the ScannerConfig utility from its own entry point, ScannerConfigLauncher.Main, over a
    /// device list and a VRS configuration store of the test's own, and drives its dialogs.
    /// </summary>
    public class ScannerConfigTests
    {
        /// <summary>
        /// Full section name of the VRS settings in the store; SetStore writes it wherever a seed
        /// uses the shorthand "VRS]".
        /// </summary>
        const string VrsCategory = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\VirtualRescan";
        /// <summary>
        /// A fresh GUID per process keeps concurrent runs from sharing files; the folder is created
        /// in the static constructor.
        /// </summary>
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "scannerconfig-tests-" + Guid.NewGuid().ToString("N"));
        static readonly string DeviceList = Path.Combine(Folder, "devicelist.txt");
        static readonly string Store = Path.Combine(Folder, "VRSConfig.ini");
        static readonly string HelpLog = Path.Combine(Folder, "help.log");
        /// <summary>
        /// Four pipe-separated device lines, with the manufacturer in the first field and the
        /// scanner name in the second. With the filters a fresh settings folder gives, only two of
        /// them are listed, one per manufacturer, as the first two tests show.
        /// </summary>
        const string Devices =
            "Acme|Acme FS-200|acme.pxl|1|1|1\n" +
            "Acme|Acme Mini|mini.pxl|0|1|6\n" +
            "Orbix|Orbix DocuFeed|orbix.ds|1|0|2\n" +
            "Tessar|Tessar Legacy|tessar.pxl|0|0|1\n";

        /// <summary>
        /// Runs once before any test. The viewer script writes the arguments it is started with to
        /// help.log, so a help test can read which page was requested. chmod is needed because
        /// File.WriteAllText creates the script without execute permission.
        /// </summary>
        static ScannerConfigTests()
        {
            Directory.CreateDirectory(Folder);
            string viewer = Path.Combine(Folder, "viewer.sh");
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + HelpLog + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("VRS_DEVICE_LIST", DeviceList);
            Environment.SetEnvironmentVariable("VRS_CONFIG_STORE", Store);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so this resets the shared state: the full
        /// device list, no store, no help log, and no saved Configuration file, so filter choices
        /// from an earlier test don't carry over. File.Delete does not throw when the file is
        /// absent.
        /// </summary>
        public ScannerConfigTests()
        {
            File.WriteAllText(DeviceList, Devices);
            File.Delete(Store);
            File.Delete(HelpLog);
            Configuration.DeleteConfigurationFile();
        }

        static void SetStore(string text)
        {
            // Expands the shorthand so seeds stay short: "VRS]\nDefaultScanner=X\n" becomes "[" +
            // VrsCategory + "]\nDefaultScanner=X\n". Other section headers are written as given.
            File.WriteAllText(Store, text.Replace("VRS]", "[" + VrsCategory + "]"));
        }

        /// <summary>
        /// An absent store reads as "", so DoesNotContain passes and Contains fails instead of
        /// throwing.
        /// </summary>
        static string StoreText { get { return File.Exists(Store) ? File.ReadAllText(Store) : ""; } }

        static string Res(string name)
        {
            // Expected message texts come from the UI assembly's own resources in the current UI
            // culture, so assertions follow whatever the resources hold.
            return new ResourceManager("ScannerConfigUI.Properties.Resources", typeof(ConfigureScanner).Assembly).GetString(name);
        }

        static void Launch(ModalDialogs dialogs, params string[] args)
        {
            // The args array is wrapped in an object[] so that Invoke passes it as Main's single
            // string[] parameter. Run keeps ModalDialogs' timer going for the whole call, so the
            // dialogs Main shows are driven. If a script failed, Run throws its exception after
            // Main returns.
            dialogs.Run(() => Assembly.Load("ScannerConfig").EntryPoint.Invoke(null, new object[] { args }));
        }

        /// <summary>
        /// Searches only the manufacturer nodes under each top node and the scanner nodes under
        /// those; top nodes are never matched. Null comes back when no node has the text, and
        /// Select then sets SelectedNode to null.
        /// </summary>
        static TreeNode Node(TreeView tree, string text)
        {
            foreach (TreeNode top in tree.Nodes)
                foreach (TreeNode mfg in top.Nodes)
                {
                    if (mfg.Text == text)
                        return mfg;
                    foreach (TreeNode scanner in mfg.Nodes)
                        if (scanner.Text == text)
                            return scanner;
                }
            return null;
        }

        /// <summary>
        /// Summarises the first top node's manufacturers as "Name(count)" joined by spaces, for
        /// example "A(2) B(1)". Trim drops the trailing space, and an empty branch gives "".
        /// </summary>
        static string Manufacturers(ConfigureScanner dlg)
        {
            TreeView tree = Ui.Get<TreeView>(dlg, "ScannerList");
            string names = "";
            foreach (TreeNode mfg in tree.Nodes[0].Nodes)
                names += mfg.Text + "(" + mfg.Nodes.Count + ") ";
            return names.Trim();
        }

        static void Select(ConfigureScanner dlg, string scanner)
        {
            TreeView tree = Ui.Get<TreeView>(dlg, "ScannerList");
            tree.SelectedNode = Node(tree, scanner);
        }

        [Fact]
        public void Gui_lists_the_device_list_by_manufacturer_with_icons_labels_and_tooltips()
        {
            // Seeds a language ID, a default scanner and one source that the Scanners section
            // names as that scanner's default source, so both labels and the default icon have
            // something to show.
            SetStore("VRS]\nVRSLanguageID=1036\nDefaultScanner=Acme FS-200\n" +
                     "[ScannerConfig\\Sources\\Acme FS-200]\nDaily=11,0,1,82,1\n" +
                     "[ScannerConfig\\Scanners\\Acme FS-200]\nDefaultSource=Daily\n");
            // The launcher switches the thread's UI culture from the stored language ID. Restoring
            // both cultures in finally keeps later tests on this thread from running in that
            // culture.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            string manufacturers = null, scannerLabel = null, sourceLabel = null, tooltip = null;
            int defaultIcon = -1, noDriverIcon = -1, languageId = 0;
            try
            {
                Launch(new ModalDialogs().On<ConfigureScanner>(dlg =>
                {
                    languageId = Thread.CurrentThread.CurrentUICulture.LCID;
                    TreeView tree = Ui.Get<TreeView>(dlg, "ScannerList");
                    // Expanding gives the nodes real bounds, which the cursor placement below
                    // relies on.
                    tree.ExpandAll();
                    manufacturers = Manufacturers(dlg);
                    defaultIcon = Node(tree, "Acme FS-200").ImageIndex;
                    noDriverIcon = Node(tree, "Orbix DocuFeed").ImageIndex;
                    scannerLabel = Ui.Get<Label>(dlg, "defaultDeviceNameLabel").Text;
                    sourceLabel = Ui.Get<Label>(dlg, "defaultSourceNameLabel").Text;
                    System.Drawing.Rectangle bounds = Node(tree, "Orbix DocuFeed").Bounds;
                    // Puts the cursor five pixels into the node, vertically centred. It then calls
                    // the tooltip handler directly, which finds the node under the cursor without
                    // waiting for a mouse event.
                    Cursor.Position = tree.PointToScreen(new System.Drawing.Point(bounds.X + 5, bounds.Y + bounds.Height / 2));
                    Ui.Call(dlg, "UpdateListItemTooltip");
                    tooltip = Ui.Get<ToolTip>(dlg, "Scanner_Tooltip").GetToolTip(tree);
                    dlg.Close();
                }));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // The stored language ID must come back as the UI culture's LCID.
            Assert.Equal(1036, languageId);
            Assert.Equal("Acme(1) Orbix(1)", manufacturers);
            Assert.Equal(5, defaultIcon);      // certified, default
            Assert.Equal(6, noDriverIcon);     // certified, driver not installed
            Assert.Equal("Acme FS-200", scannerLabel);
            Assert.Equal("Daily", sourceLabel);
            Assert.Equal("Orbix DocuFeed : TWAIN orbix.ds", tooltip);
        }

        [Fact]
        public void Filters_narrow_the_list_and_are_remembered_for_the_next_run()
        {
            // This one stored source is what makes the second device line's scanner count as
            // configured below.
            SetStore("[ScannerConfig\\Sources\\Acme Mini]\nOwn=13,0,1,82,1\n");
            string all = null, configured = null, orbixOnly = null, restored = null;
            Launch(new ModalDialogs().On<ConfigureScanner>(dlg =>
            {
                // Ui.Click toggles the check box. The certified filter is on at start, so this
                // clears it and all four devices show.
                Ui.Click(dlg, "checkBoxVRSCertified");
                all = Manufacturers(dlg);
                // The configured filter leaves only the scanner with a stored source; the second
                // click turns it off again before the manufacturer filter is tried.
                Ui.Click(dlg, "checkBoxConfigured");
                configured = Manufacturers(dlg);
                Ui.Click(dlg, "checkBoxConfigured");
                // Setting the selected item alone must narrow the list to that manufacturer.
                Ui.Get<ComboBox>(dlg, "comboBoxMfgs").SelectedItem = "Orbix";
                orbixOnly = Manufacturers(dlg);
                dlg.Close();
            }));
            // Re-reads the saved settings file, so the second launch starts from what the first
            // one wrote.
            Configuration.Initialize();     // read back from the file, as the next run does
            Launch(new ModalDialogs().On<ConfigureScanner>(dlg =>
            {
                restored = Ui.Get<CheckBox>(dlg, "checkBoxVRSCertified").Checked + " " +
                           Ui.Get<CheckBox>(dlg, "checkBoxConfigured").Checked + " " +
                           Ui.Get<ComboBox>(dlg, "comboBoxMfgs").Text + " " + Manufacturers(dlg);
                dlg.Close();
            }));
            Assert.Equal("Acme(2) Orbix(1) Tessar(1)", all);
            Assert.Equal("Acme(1)", configured);
            Assert.Equal("Orbix(1)", orbixOnly);
            // Both check box states and the manufacturer choice survive the restart, and the list
            // is filtered by them straight away.
            Assert.Equal("False False Orbix Orbix(1)", restored);
        }

        [Fact]
        public void Set_default_restore_defaults_and_refresh_list()
        {
            // The custom source "Own" is what Restore Defaults must remove.
            SetStore("[ScannerConfig\\Sources\\Acme FS-200]\nOwn=11,1,2,50,0\n");
            string label = null, afterRefresh = null;
            bool restoreEnabled = false;
            ModalDialogs dialogs = new ModalDialogs();
            Launch(dialogs.On<ConfigureScanner>(dlg =>
            {
                // The third device line's driver is not installed, so setting it as default first
                // shows a warning. The warning is recorded as the first message and answered OK,
                // and the default is still stored.
                Select(dlg, "Orbix DocuFeed");
                Ui.Click(dlg, "SetDefaultButton");
                label = Ui.Get<Label>(dlg, "defaultDeviceNameLabel").Text;
                Select(dlg, "Acme FS-200");
                // Restore is enabled for a scanner that has its own sources.
                restoreEnabled = Ui.Get<Button>(dlg, "RestoreDefaultsButton").Enabled;
                // Replaces the custom source with a standard one named after the scanner plus " -
                // ", which becomes the default source.
                Ui.Click(dlg, "RestoreDefaultsButton");
                // A scanner gone from the device list since the list was read cannot be the default.
                File.WriteAllText(DeviceList, Devices.Replace("Acme|Acme FS-200|acme.pxl|1|1|1\n", ""));
                // Set Default on the still-selected scanner now fails; the last message is
                // Error_Configure_Scanner formatted with 1.
                Ui.Click(dlg, "SetDefaultButton");
                // Puts the removed line back and adds a second scanner for the third line's
                // manufacturer. Only Refresh makes the dialog read the file again, which gives one
                // listed scanner under the first manufacturer and two under the other.
                File.WriteAllText(DeviceList, Devices + "Orbix|Orbix Nova|nova.ds|1|1|2\n");
                Ui.Click(dlg, "RefreshListButton");
                afterRefresh = Manufacturers(dlg);
                dlg.Close();
            }));
            Assert.Equal(string.Format(Res("Warning_ScannerDriver_NotInstalledYet"), "orbix.ds", "Orbix DocuFeed"), dialogs.Messages[0]);
            Assert.Equal("Orbix DocuFeed", label);
            Assert.Contains("DefaultScanner=Orbix DocuFeed", StoreText);
            Assert.True(restoreEnabled);
            Assert.DoesNotContain("Own=", StoreText);
            Assert.Contains("DefaultSource=Acme FS-200 - ", StoreText);
            Assert.Equal("Acme(1) Orbix(2)", afterRefresh);
            Assert.Equal(string.Format(Res("Error_Configure_Scanner"), 1), dialogs.LastMessage);
        }

        [Fact]
        public void A_default_scanner_gone_from_the_device_list_is_cleared_when_the_user_agrees()
        {
            // The stored default names a scanner the device list lacks; answering Yes to the
            // warning makes the launcher remove it from the store.
            SetStore("VRS]\nDefaultScanner=Gone 9000\n");
            ModalDialogs dialogs = new ModalDialogs { Answer = text => DialogResult.Yes };
            Launch(dialogs.On<ConfigureScanner>(dlg => dlg.Close()));
            Assert.Equal(string.Format(Res("Warning_System_Clear_Default_Scanner"), "Gone 9000"), dialogs.LastMessage);
            Assert.DoesNotContain("Gone 9000", StoreText);
        }

        /// <summary>
        /// Each rejected name shows one message and leaves the dialog open for the next try, which
        /// is why one script makes several tries.
        /// </summary>
        static void TypeName(SourceProperties props, string name)
        {
            Ui.Get<TextBox>(props, "SourceNameText").Text = name;
            Ui.Click(props, "OK");
        }

        [Fact]
        public void Configure_sources_new_with_its_checks_delete_properties_and_standard_sources()
        {
            // Another scanner already owns a source "Taken", so the name check has to look across
            // scanners.
            SetStore("VRS]\nDefaultScanner=Orbix DocuFeed\n[ScannerConfig\\Sources\\Acme FS-200]\nTaken=11,0,1,82,1\n");
            string afterNew = null, edited = null, afterDelete = null, afterStandard = null;
            bool alignmentEnabled = false;
            ModalDialogs dialogs = new ModalDialogs();
            // The over-78 warning is answered Cancel so the long name is not kept, and the delete
            // question gets Yes; every other box gets OK.
            dialogs.Answer = text => text == Res("Warning_Source_Name_Over_78") ? DialogResult.Cancel
                                   : text == Res("Warning_Delete_Source") ? DialogResult.Yes : DialogResult.OK;
            // Scripts for the same form type run in queue order, so the three SourceProperties
            // scripts below serve, in turn, New, the first Properties and the second Properties.
            dialogs.On<ConfigureScanner>(dlg =>
            {
                Select(dlg, "Orbix DocuFeed");
                Ui.Click(dlg, "ConfigureSourcesButton");
                dlg.Close();
            });
            dialogs.On<ConfigureSources>(src =>
            {
                TreeView list = Ui.Get<TreeView>(src, "SourceList");
                Ui.Click(src, "NewButton");
                // ListText's asterisk marks image index 1, which the assertions show following the
                // device default source.
                afterNew = ListText(list);
                list.SelectedNode = list.Nodes[0];
                Ui.Click(src, "PropertiesButton");
                // Captured after the first Properties dialog closes, to check what the New dialog
                // wrote.
                edited = StoreText;
                Ui.Click(src, "PropertiesButton");
                // Appends four standard sources named after the selected scanner after the
                // existing one.
                Ui.Click(src, "CreateStandardSourcesButton");
                afterStandard = ListText(list);
                // Makes the last standard source the device default, so after the first source is
                // deleted the mark is on that last one.
                list.SelectedNode = list.Nodes[list.Nodes.Count - 1];
                Ui.Click(src, "SetDeviceDefaultSourceButton");
                list.SelectedNode = list.Nodes[0];
                Ui.Click(src, "DeleteButton");
                afterDelete = ListText(list);
                src.Close();
            });
            dialogs.On<SourceProperties>(props =>
            {
                // Tries, in order, a blank name, the reserved QC-later name, a name with '=', an
                // 80-character name and a name taken elsewhere. Last comes a name with a leading
                // blank, which is accepted after a warning with the blank stripped. The quality
                // set here is stored as the fourth field, 60.
                TypeName(props, "  ");
                TypeName(props, "VRS QC Later");
                TypeName(props, "a=b");
                TypeName(props, new string('x', 80));
                TypeName(props, "Taken");
                Ui.Get<NumericUpDown>(props, "JPEGCompressionQualityNum").Value = 60;
                TypeName(props, " Invoices");
            });
            dialogs.On<SourceProperties>(props =>
            {
                // Turning width alignment on enables the type combo, and the third dialog checks
                // that the combo is still enabled on reopening.
                Ui.Click(props, "EnableWidthAlignmentCheckbox");
                Ui.Get<ComboBox>(props, "WidthAlignmentTypeCombo").SelectedIndex = 1;
                Ui.Click(props, "OK");
            });
            dialogs.On<SourceProperties>(props =>
            {
                alignmentEnabled = Ui.Get<ComboBox>(props, "WidthAlignmentTypeCombo").Enabled;
                Ui.Click(props, "Cancel");
            });
            Launch(dialogs);
            // One message per rejected name in the order tried, then the delete confirmation.
            Assert.Equal(new[] {
                Res("Error_Blank_Source_Name"), Res("Error_Cannot_Use_QCLater_Source_Name"),
                Res("Error_Invalid_Chars_In_Source_Name"), Res("Warning_Source_Name_Over_78"),
                string.Format(Res("Error_Source_Exists"), "Acme FS-200"),
                Res("Warning_Blanks_To_Remove"), Res("Warning_Delete_Source") }, dialogs.Messages);
            Assert.Equal("Invoices*", afterNew);
            Assert.Contains("Invoices=21,1,2,60,1", edited);
            Assert.True(alignmentEnabled);
            Assert.Equal("Invoices* Orbix DocuFeed - TWAIN Orbix DocuFeed - TWAIN AIPE Orbix DocuFeed - TWAIN VRS Orbix DocuFeed - TWAIN VRS AIPE", afterStandard);
            Assert.Equal("Orbix DocuFeed - TWAIN Orbix DocuFeed - TWAIN AIPE Orbix DocuFeed - TWAIN VRS Orbix DocuFeed - TWAIN VRS AIPE*", afterDelete);
        }

        [Fact]
        public void Configure_sources_lists_more_sources_than_its_split_limit()
        {
            // i.ToString("D3") gives S001 to S150, which are 150 distinct names with the same
            // values.
            string sources = "";
            for (int i = 1; i <= 150; i++)
                sources += "S" + i.ToString("D3") + "=11,0,1,82,1\n";
            SetStore("[ScannerConfig\\Sources\\Acme FS-200]\n" + sources);
            int listed = 0;
            Launch(new ModalDialogs().On<ConfigureScanner>(dlg =>
            {
                Select(dlg, "Acme FS-200");
                Ui.Click(dlg, "ConfigureSourcesButton");
                dlg.Close();
            }).On<ConfigureSources>(src =>
            {
                listed = Ui.Get<TreeView>(src, "SourceList").Nodes.Count;
                src.Close();
            }));
            Assert.Equal(150, listed);
        }

        static string ListText(TreeView list)
        {
            string text = "";
            foreach (TreeNode node in list.Nodes)
                text += node.Text + (node.ImageIndex == 1 ? "*" : "") + " ";
            return text.Trim();
        }

        [Fact]
        public void Help_button_and_F1_open_the_help_page_or_report_it_missing()
        {
            // The Help folder is looked for beside the parent of the UI assembly's folder.
            string helpFolder = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(typeof(ConfigureScanner).Assembly.Location)), "Help");
            string viewed = null;
            ModalDialogs dialogs = new ModalDialogs();
            Launch(dialogs.On<ConfigureScanner>(dlg =>
            {
                Ui.Click(dlg, "MyHelpButton");
                // The viewer runs as a separate process, so its log is polled for.
                viewed = WaitForHelp();
                File.Delete(HelpLog);
                // Moving the Help folder away makes the F1 path report it missing. The finally
                // block moves it back even if the call throws, so later tests still find it.
                Directory.Move(helpFolder, helpFolder + ".moved");
                try
                {
                    // OnHelpRequested is called directly, the way F1 would raise it.
                    Ui.Call(dlg, "OnHelpRequested", new HelpEventArgs(System.Drawing.Point.Empty));
                }
                finally
                {
                    Directory.Move(helpFolder + ".moved", helpFolder);
                }
                dlg.Close();
            }));
            // Backslashes are normalised so the check holds with either separator; the page after
            // "::" is the one for this dialog.
            Assert.EndsWith("/Help/ScannerConfig.htm::/SCUDialog1.htm", viewed.Trim().Replace('\\', '/'));
            // The message gives the file path with a backslash before "Help" on every platform.
            Assert.Equal(string.Format(Res("Error_Help_File_Not_Found"), Path.GetDirectoryName(helpFolder) + "\\Help\\ScannerConfig.htm"), dialogs.LastMessage);
            // No viewer was started when the file was missing.
            Assert.False(File.Exists(HelpLog));
        }

        static string WaitForHelp()
        {
            // Polls up to 50 times at 100 ms, about five seconds; if the log never appears,
            // ReadAllText throws and the test fails.
            for (int i = 0; i < 50 && !File.Exists(HelpLog); i++)
                Thread.Sleep(100);
            return File.ReadAllText(HelpLog);
        }

        [Fact]
        public void Ascent_mode_shows_the_reduced_dialog_that_closes_on_set_default()
        {
            bool sourcesVisible = true;
            int topNodes = 0;
            string title = null;
            Launch(new ModalDialogs().On<ConfigureScanner>(dlg =>
            {
                // With -AC the sources button is hidden, the tree has a single top node and the
                // title comes from its own resource.
                sourcesVisible = Ui.Get<Button>(dlg, "ConfigureSourcesButton").Visible;
                topNodes = Ui.Get<TreeView>(dlg, "ScannerList").Nodes.Count;
                title = dlg.Text;
                Select(dlg, "Acme FS-200");
                // The script does not close the dialog: Set Default has to close it, or the run
                // would not end.
                Ui.Click(dlg, "SetDefaultButton");
            }), "-AC");
            Assert.False(sourcesVisible);
            Assert.Equal(1, topNodes);
            Assert.Equal(Res("AscentUI_Title"), title);
            Assert.Contains("DefaultScanner=Acme FS-200", StoreText);
        }

        [Fact]
        public void Q_creates_the_QC_later_source_on_the_default_scanner()
        {
            SetStore("VRS]\nDefaultScanner=Acme FS-200\n");
            // With -q no dialog is driven, and the QC-later source is written as the first entry
            // under the default scanner's Sources section.
            Launch(new ModalDialogs(), "-q");
            Assert.Contains("[ScannerConfig\\Sources\\Acme FS-200]\nVRS QC Later=", StoreText);
        }

        [Fact]
        public void Usage_and_invalid_arguments_boxes()
        {
            ModalDialogs dialogs = new ModalDialogs();
            // One ModalDialogs records both runs: -? shows the usage text, and "-i Acme" is
            // refused and quoted back as given.
            Launch(dialogs, "-?");
            Launch(dialogs, "-i", "Acme");
            Assert.Equal(new[] { Res("Info_Usage"), string.Format(Res("Error_Invalid_Arguments"), "-i Acme") }, dialogs.Messages);
        }

        [Fact]
        public void Silent_configuration_sets_the_default_scanner_in_each_form()
        {
            // Each silent run overwrites DefaultScanner, so the store is captured after each one.
            // Manufacturer and model arrive as separate arguments and are stored joined by a
            // space, and the -i forms accept a manufacturer argument containing '|'.
            Launch(new ModalDialogs(), "-s", "Acme", "FS-200");
            string plain = StoreText;
            Launch(new ModalDialogs(), "-i", "-s", "Gone|Acme", "Mini");
            string registry = StoreText;
            Launch(new ModalDialogs(), "-s", "-ac", "Acme", "FS-200");
            string ascent = StoreText;
            Launch(new ModalDialogs(), "-i", "-s", "-ac", "Acme", "Mini");
            Assert.Contains("DefaultScanner=Acme FS-200", plain);
            Assert.Contains("DefaultScanner=Acme Mini", registry);
            Assert.Contains("DefaultScanner=Acme FS-200", ascent);
            Assert.Contains("DefaultScanner=Acme Mini", StoreText);
        }

        [Fact]
        public void A_running_VRS_refuses_every_start()
        {
            // VRSRunning=1 stops both the dialog start and a silent -s start with the same error,
            // and no default is written.
            SetStore("VRS]\nVRSRunning=1\n");
            ModalDialogs dialogs = new ModalDialogs();
            Launch(dialogs);
            Launch(dialogs, "-s", "Acme", "FS-200");
            Assert.Equal(new[] { Res("Error_VRS_Running"), Res("Error_VRS_Running") }, dialogs.Messages);
            Assert.DoesNotContain("DefaultScanner", StoreText);
        }
    }
}
