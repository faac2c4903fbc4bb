/*
 * Shows a scanner name box, the profile files of the local profiles folder and six buttons. Each
 * button runs one call on a repository service proxy for the trimmed scanner name and writes the
 * result and message to a label. Each call runs on the UI thread with the synchronization context
 * removed, and the list is then read again from disk. The constructor creates and initializes the
 * proxy, and Terminate releases it.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Galtarix.VRS.Administration.Console.VRSRepository;

namespace Galtarix.VRS.Administration.Console
{
    /// <summary>
    /// The Shared Profiles section: the scanner's profiles shared through the VRS Repository
    /// Service. Each button runs one repository call and shows its result and message.
    /// </summary>
    public class SharedProfilesPage : UserControl
    {
        private readonly TextBox m_scanner = new TextBox();
        private readonly ListBox m_profiles = new ListBox();
        private readonly Label m_result = new Label();
        /// <summary>
        /// The button lambdas read this field only when clicked, so it can be assigned after the
        /// buttons are made.
        /// </summary>
        private readonly VRSRepositoryServiceProxy m_proxy;

        public SharedProfilesPage(string scanner)
        {
            Dock = DockStyle.Fill;
            Controls.Add(new Label { Text = "Scanner:", Location = new Point(12, 15), Size = new Size(80, 20) });
            m_scanner.Text = scanner;
            m_scanner.Location = new Point(96, 12);
            m_scanner.Size = new Size(300, 22);
            Controls.Add(m_scanner);
            Controls.Add(new Label { Text = "Local profiles:", Location = new Point(12, 44), Size = new Size(200, 20) });
            m_profiles.Location = new Point(12, 66);
            m_profiles.Size = new Size(384, 200);
            m_profiles.SelectionMode = SelectionMode.MultiExtended;
            Controls.Add(m_profiles);
            m_result.Location = new Point(12, 280);
            m_result.Size = new Size(640, 60);
            Controls.Add(m_result);

            AddButton("Download Required?", 0, () =>
            {
                string message;
                bool required = m_proxy.DownloadRequired(Scanner, out message);
                ShowResult(required ? "A download is required." : "The profiles are up to date.", message);
            });
            AddButton("Download Profiles", 1, () => { string m; ShowResult(m_proxy.DownloadProfiles(Scanner, out m), m); });
            AddButton("Publish Profiles", 2, () =>
            {
                string m;
                ShowResult(m_proxy.PublishProfile(new ArrayList(SelectedProfiles()), VRSRepositoryUtilities.ProfilesFolder, Scanner, out m), m);
            });
            AddButton("Delete Published Profile", 3, () =>
            {
                string m;
                // Deletes one profile per call, and each result overwrites the label, so only the
                // last one stays visible; with nothing selected, the label is unchanged.
                foreach (string profile in SelectedProfiles())
                    ShowResult(m_proxy.DeletePublishedProfile(Scanner, profile, out m), m);
            });
            AddButton("Download Training Data", 4, () => { string m; ShowResult(m_proxy.DownloadTrainingData(Scanner, out m), m); });
            AddButton("Publish Training Data", 5, () => { string m; ShowResult(m_proxy.PublishTrainingData(Scanner, out m), m); });

            // Initialize runs outside the UI context like every other repository call, and the
            // list is filled only after it returns.
            m_proxy = VRSRepositoryServiceProxy.CreateInstance();
            OutsideUiContext(() => m_proxy.Initialize(VRSRepositoryUtilities.GetInstallationType()));
            ReloadProfiles();
        }

        private string Scanner
        {
            get { return m_scanner.Text.Trim(); }
        }

        private void AddButton(string text, int row, MethodInvoker call)
        {
            // Row n sits at y = 66 + 34n, so row 5, the last, is at y = 236.
            Button button = new Button { Text = text, Location = new Point(412, 66 + row * 34), Size = new Size(200, 28) };
            button.Click += delegate
            {
                // The call runs synchronously, so the wait cursor shows until it returns; the list
                // is then reloaded so that downloaded profiles appear.
                Cursor = Cursors.WaitCursor;
                OutsideUiContext(call);
                Cursor = Cursors.Default;
                ReloadProfiles();
            };
            Controls.Add(button);
        }

        /// <summary>
        /// Runs a repository call without the window's synchronization context: Mono's service
        /// client posts its completions to that context, which a call waiting on this thread
        /// would never let run.
        /// </summary>
        private static void OutsideUiContext(MethodInvoker call)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                call();
            }
            finally
            {
                // Restored in finally, so the window's context is back for later events even when
                // the call throws.
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        private string[] SelectedProfiles()
        {
            string[] names = new string[m_profiles.SelectedItems.Count];
            // The items are the strings that ReloadProfiles added, so they copy into a string
            // array.
            m_profiles.SelectedItems.CopyTo(names, 0);
            return names;
        }

        private void ShowResult(object result, string message)
        {
            // A result of True with the message "done" shows as "True: done"; an empty or null
            // message shows the result alone.
            m_result.Text = string.IsNullOrEmpty(message) ? result.ToString() : result + ": " + message;
        }

        /// <summary>
        /// Lists the profiles (*.cps) of the local profiles folder.
        /// </summary>
        public void ReloadProfiles()
        {
            // A missing folder leaves the list empty; each file is listed by its name without
            // folder and extension.
            m_profiles.Items.Clear();
            string folder = VRSRepositoryUtilities.ProfilesFolder;
            if (Directory.Exists(folder))
                foreach (string file in Directory.GetFiles(folder, "*" + VRSRepositoryUtilities.c_ProfileExt))
                    m_profiles.Items.Add(Path.GetFileNameWithoutExtension(file));
        }

        public void Terminate()
        {
            // Releases the proxy outside the UI context, like the other calls.
            OutsideUiContext(m_proxy.Terminate);
        }
    }
}
