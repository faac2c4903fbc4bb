/*
 * Runs the console's Shared Profiles jobs against a repository server process that
 * RepositoryServer starts once for the test class, over a folder of its own. Before each test,
 * SharedProfilesTests empties the server's profile folder for the scanner and the local install
 * folder; Store points the console's default scanner and install directory at them. Jobs opens the
 * page with "profilemanager", and Run selects profiles and clicks a job button by its text,
 * returning the result label. The assertions then read both folders to see what moved.
 * StoppedRepositoryTests writes a stopped service entry instead and checks the error shown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Galtarix.VRS.Administration.Console;
using TestSupport;
using Xunit;

namespace AdminConsole.Tests
{
    /// <summary>
    /// The repository server stand-in, started once for the tests over a folder of their own (the
    /// console's client keeps its connections to the server between tests).
    /// </summary>
    public sealed class RepositoryServer : IDisposable
    {
        /// <summary>
        /// The server process receives this folder through VRS_REPOSITORY_FOLDER, so the tests and
        /// the server share it.
        /// </summary>
        public static readonly string Repository = Path.Combine(ConsoleEnvironment.Folder, "repository");
        private readonly Process m_server;

        public RepositoryServer()
        {
            Directory.CreateDirectory(Repository);
            ProcessStartInfo start = new ProcessStartInfo("mono", "VRSRepositoryServer.exe")
            {
                WorkingDirectory = ConsoleEnvironment.Bin,
                UseShellExecute = false
            };
            start.EnvironmentVariables["VRS_REPOSITORY_FOLDER"] = Repository;
            // The server writes its own entry, marked Running with its process id, into this
            // table, and the loop below waits for that entry.
            start.EnvironmentVariables["VRS_SERVICE_TABLE"] = ConsoleEnvironment.ServiceTable;
            m_server = Process.Start(start);
            // The loop waits up to 100 × 100 ms = 10 s for a line containing "|Running|" and the
            // server's id. The constructor goes on without failing if the line never appears.
            for (int i = 0; i < 100 && !(File.Exists(ConsoleEnvironment.ServiceTable) &&
                                         File.ReadAllText(ConsoleEnvironment.ServiceTable).Contains("|Running|" + m_server.Id)); i++)
                Thread.Sleep(100);
        }

        public void Dispose()
        {
            // As an xUnit class fixture, this runs once after all tests of the class.
            m_server.Kill();
            m_server.WaitForExit();
        }
    }

    /// <summary>
    /// The console's Shared Profiles section against the repository server stand-in.
    /// </summary>
    public class SharedProfilesTests : IClassFixture<RepositoryServer>
    {
        /// <summary>
        /// The server keeps profiles under Profiles/&lt;scanner&gt;; here that is the scanner the
        /// store names as its default.
        /// </summary>
        static readonly string ServerProfiles = Path.Combine(RepositoryServer.Repository, "Profiles", "Acme FS-200");
        static readonly string Install = Path.Combine(ConsoleEnvironment.Folder, "install");
        static readonly string LocalProfiles = Path.Combine(Install, "bin", "Profiles");

        public SharedProfilesTests()
        {
            ConsoleEnvironment.Reset(Store);
            // Both folders are deleted before each test so that files left by a previous test
            // cannot change what a download or publish finds. The repository's other folders are
            // kept.
            foreach (string folder in new[] { ServerProfiles, Install })
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            Directory.CreateDirectory(ServerProfiles);
            Directory.CreateDirectory(LocalProfiles);
        }

        /// <summary>
        /// InstallDirectory points at Install, and the console's local profiles are expected in its
        /// bin/Profiles folder.
        /// </summary>
        internal static readonly string Store = ConsoleEnvironment.NoDeviceHealth +
            "[KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\VirtualRescan]\n" +
            "DefaultScanner=Acme FS-200\nInstallDirectory=" + Install + "\n";

        /// <summary>Opens Shared Profiles, runs the script over its page, and returns the results shown.</summary>
        internal static string Jobs(Action<SharedProfilesPage> script)
        {
            string shown = "";
            ModalDialogs dialogs = new ModalDialogs();
            dialogs.On<AdminDialog>(dialog =>
            {
                SharedProfilesPage page = (SharedProfilesPage)AdminConsoleTests.VisiblePage(dialog);
                script(page);
                // The result label is read after the whole script, so it holds the text of the
                // last job run.
                shown = Ui.Get<Label>(page, "m_result").Text;
                dialog.Close();
            });
            Assert.Equal(0, AdminConsoleTests.RunConsole(dialogs, "profilemanager"));
            return shown;
        }

        internal static string Run(SharedProfilesPage page, string job, params string[] profiles)
        {
            ListBox list = Ui.Get<ListBox>(page, "m_profiles");
            // Profiles are selected by name without ".cps", and each name must be an item of the
            // list.
            foreach (string profile in profiles)
                list.SelectedItems.Add(profile);
            // Every button whose text equals the job is clicked, and the label is read right
            // after, so the returned text is what the click left there.
            foreach (Control control in page.Controls)
                if (control is Button && control.Text == job)
                    Ui.Click(control);
            return Ui.Get<Label>(page, "m_result").Text;
        }

        [Fact]
        public void Download_takes_new_profiles_and_removes_the_ones_deleted_on_the_server()
        {
            File.WriteAllText(Path.Combine(ServerProfiles, "Invoices.cps"), "invoices");
            Directory.CreateDirectory(Path.Combine(ServerProfiles, ".deleted"));
            File.WriteAllText(Path.Combine(ServerProfiles, ".deleted", "Old"), "");
            // The server holds Invoices.cps plus a deletion marker for Old, while the local folder
            // holds Old.cps; the download must fetch Invoices, write Invoices.shared beside it,
            // and remove Old.cps.
            File.WriteAllText(Path.Combine(LocalProfiles, "Old.cps"), "old");
            string before = null, download = null, after = null;
            Jobs(page =>
            {
                before = Run(page, "Download Required?");
                download = Run(page, "Download Profiles");
                after = Run(page, "Download Required?");
            });
            Assert.Equal("A download is required.", before);
            Assert.Equal("SuccessServer", download);
            Assert.Equal("The profiles are up to date.", after);
            Assert.Equal("invoices", File.ReadAllText(Path.Combine(LocalProfiles, "Invoices.cps")));
            Assert.True(File.Exists(Path.Combine(LocalProfiles, "Invoices.shared")));
            Assert.False(File.Exists(Path.Combine(LocalProfiles, "Old.cps")));
        }

        [Fact]
        public void Publish_and_delete_a_profile()
        {
            File.WriteAllText(Path.Combine(LocalProfiles, "Receipts.cps"), "receipts");
            string published = null, deleted = null;
            Jobs(page =>
            {
                // Publishing must leave the file at Profiles/<scanner>/Receipts.cps on the server.
                // Deleting it there leaves the marker .deleted/Receipts, which is checked at the
                // end.
                Run(page, "Publish Profiles", "Receipts");
                published = File.ReadAllText(Path.Combine(ServerProfiles, "Receipts.cps"));
                deleted = Run(page, "Delete Published Profile", "Receipts");
            });
            Assert.Equal("receipts", published);
            Assert.Equal("SuccessServer", deleted);
            Assert.False(File.Exists(Path.Combine(ServerProfiles, "Receipts.cps")));
            Assert.True(File.Exists(Path.Combine(ServerProfiles, ".deleted", "Receipts")));
        }

        [Fact]
        public void Training_data_is_published_and_downloaded()
        {
            // The server lists an APC folder with paths relative to it, so sub/model.dat keeps its
            // subfolder on both sides.
            Directory.CreateDirectory(Path.Combine(LocalProfiles, "APC", "sub"));
            File.WriteAllText(Path.Combine(LocalProfiles, "APC", "sub", "model.dat"), "model 1");
            string published = null;
            Jobs(page =>
            {
                published = Run(page, "Publish Training Data");
                // The server copy is changed and a local-only file is added, so the download must
                // replace the local copy with the server's and remove files the server lacks.
                File.WriteAllText(Path.Combine(ServerProfiles, "APC", "sub", "model.dat"), "model 2");
                File.WriteAllText(Path.Combine(LocalProfiles, "APC", "stale.dat"), "stale");
                Run(page, "Download Training Data");
            });
            Assert.Equal("SuccessServer", published);
            Assert.Equal("model 2", File.ReadAllText(Path.Combine(LocalProfiles, "APC", "sub", "model.dat")));
            Assert.False(File.Exists(Path.Combine(LocalProfiles, "APC", "stale.dat")));
        }
    }

    /// <summary>
    /// The Shared Profiles section when the repository service is installed but stopped.
    /// </summary>
    public class StoppedRepositoryTests
    {
        [Fact]
        public void A_stopped_server_is_reported()
        {
            ConsoleEnvironment.Reset(SharedProfilesTests.Store);
            // No server runs for this class. The table marks the service Stopped with process id
            // 0, and the console must report Error_CannotCreateDownloadService as a
            // ServiceException.
            File.WriteAllText(ConsoleEnvironment.ServiceTable,
                "Galtarix VRS Repository Service|Galtarix VRS Repository Service|VRSRepositoryServer.exe|Auto|Stopped|0\n");
            string shown = SharedProfilesTests.Jobs(page => SharedProfilesTests.Run(page, "Download Profiles"));
            string message = new ResourceManager("Galtarix.VRS.Administration.Console.VRSRepository.Properties.Resources",
                                                 typeof(AdminDialog).Assembly).GetString("Error_CannotCreateDownloadService");
            Assert.Equal("ServiceException: " + message, shown);
        }
    }
}
