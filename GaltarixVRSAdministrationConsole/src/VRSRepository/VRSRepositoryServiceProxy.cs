using System;
using System.Collections;
using System.IO;
using System.ServiceModel;
using System.Windows.Forms;
using VRSRepositoryServer.Services;

namespace Galtarix.VRS.Administration.Console.VRSRepository
{
    /// <summary>
    /// This class serves to isolate the VRS Repository Service client in a single location
    /// add provide a simpler model to get and send virtual scanner profiles.
    /// </summary>
    public class VRSRepositoryServiceProxy
    {
        #region Private Members

        /// <summary>
        /// Used to provide Singleton access to an instance of this class
        /// </summary>
        private static VRSRepositoryServiceProxy m_ProxyManager;

        /// <summary>
        /// The client to the VRS Repository Service
        /// </summary>
        private VRSRepositoryServiceClient m_ServiceClient = null;

        /// <summary>
        /// Message from exception when unable to create the Repository Service client
        /// </summary>
        private string m_ServiceExceptionMessage = string.Empty;

        /// <summary>
        /// Determines if install type is Workstation
        /// </summary>
        private bool m_Workstation = false;

        /// <summary>
        /// Determines if install type is server
        /// </summary>
        private bool m_Server;

        /// <summary>
        /// Determines if install type is standalone
        /// </summary>
        private bool m_Standalone;

        #endregion // End of Private Members

        #region Public Methods

        /// <summary>
        /// Create a singleton instance of this class.
        /// </summary>
        public static VRSRepositoryServiceProxy CreateInstance()
        {
            // Each call replaces the shared instance, so any reference taken earlier keeps
            // pointing at the old proxy and its client.
            m_ProxyManager = new VRSRepositoryServiceProxy();
            return m_ProxyManager;
        }

        /// <summary>
        /// Return the singleton instance
        /// </summary>
        public static VRSRepositoryServiceProxy GetInstance()
        {
            // GetInstance never creates the instance; CreateInstance must run first or every
            // caller gets this exception.
            if (m_ProxyManager == null)
            {
                throw new Exception(Properties.Resources.ServiceProxy_Error_NotInitialized);
            }
            return m_ProxyManager;
        }

        /// <summary>
        /// Create and initialize VRS Repository Service communication
        /// </summary>
        /// <param name="installType">The VRS installation type</param>
        public void Initialize(InstallationType installType)
        {
            // Exactly one of the three flags ends up true. Only the workstation flag changes
            // behaviour: it lets a client be built even when the local repository service is not
            // running.
            m_Workstation = (installType == InstallationType.Workstation);
            m_Server = (installType == InstallationType.Server);
            m_Standalone = (installType == InstallationType.Standalone);

            // A failure here leaves the client null and records the message; no exception reaches
            // the caller. The next public call retries through CheckServiceClient.
            CreateServiceClient();
        }

        /// <summary>
        /// Terminate VRS Repository Service communication
        /// </summary>
        public void Terminate()
        {
            try
            {
                if (m_ServiceClient != null)
                {
                    // Close on a faulted channel throws, as does a Close that times out or
                    // fails to communicate, which is why the catch falls back to Abort.
                    m_ServiceClient.Close();
                }
            }
            catch (Exception exc)
            {
                VRSRepositoryUtilities.WriteToEventLog(
                        VRSRepositoryUtilities.c_VRS_REP,
                        string.Format("Terminate(): {0}", exc.Message),
                        System.Diagnostics.EventLogEntryType.Error);
                // A faulted channel cannot be closed gracefully, so Abort tears it down without
                // waiting.
                m_ServiceClient.Abort();
            }
            finally
            {
                // The field is cleared even when Close or Abort throws, so a later call always
                // starts with a fresh client.
                m_ServiceClient = null;
            }
        }

        /// <summary>
        /// Determine if download needed.
        /// </summary>
        /// <param name="scannerName">A virtual scanner name</param>
        public bool DownloadRequired(string scannerName, out string excMessage)
        {
            bool result = false;
            excMessage = string.Empty;
            // The marker file sits beside the profiles, for example
            // "<ProfilesFolder>\Scanner1.download". It holds the server publish time in ticks,
            // written by StoreLastPublished.
            string syncTimeFile = string.Format("{0}\\{1}{2}", VRSRepositoryUtilities.ProfilesFolder, scannerName, VRSRepositoryUtilities.c_DownloadExt);
            if (File.Exists(syncTimeFile))
            {
                long ticks;
                // An unreadable or corrupt marker counts as never synchronised, so a download is
                // forced.
                if (long.TryParse(File.ReadAllText(syncTimeFile), out ticks))
                {
                    // The stored ticks come from the server's DateTime, so both sides of this
                    // comparison are on the server's clock and not the local one.
                    DateTime lastSync = new DateTime(ticks);
                    try
                    {
                        // A client that could not be created before is tried again. If it is
                        // still null it throws here; that is caught below, the result stays
                        // false, and the message is passed back to the caller.
                        CheckServiceClient();
                        result = (m_ServiceClient.LastPublish(Path.Combine(VRSRepositoryUtilities.CustomizedServerProfileFolder, scannerName)) > lastSync);
                    }
                    catch (Exception exc)
                    {
                        excMessage = exc.Message;
                        VRSRepositoryUtilities.WriteToEventLog(VRSRepositoryUtilities.c_VRS_REP, excMessage, System.Diagnostics.EventLogEntryType.Error);
                    }
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                // With no marker file the profiles have never been downloaded, so a download is
                // required.
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Download the virtual scanner profiles
        /// </summary>
        /// <param name="excMessage">An out parameter on return holds anay error message on failure</param>
        public RepositoryActionResult DownloadProfiles(string defaultScannerName, out string excMessage)
        {
            excMessage = string.Empty;

            if (CheckServiceClient())
            {
                RepositoryActionResult result = DownloadServerProfiles(defaultScannerName, out excMessage);
                if (result == RepositoryActionResult.SuccessServer)
                {
                    // The marker is updated only after a full server success, so a partial or
                    // failed download is tried again next time. A failure here overwrites
                    // excMessage but does not change the result.
                    StoreLastPublished(defaultScannerName, out excMessage);
                }
                return result;
            }
            else
            {
                // A resource text is used when creating the client failed without an exception,
                // for example when the service is not running on a non-workstation install.
                excMessage = (string.IsNullOrEmpty(m_ServiceExceptionMessage)) ? Properties.Resources.Error_CannotCreateDownloadService : m_ServiceExceptionMessage;
                return RepositoryActionResult.ServiceException;
            }
        }

        /// <summary>
        /// Publish the virtual scanner profiles
        /// </summary>
        /// <param name="profileNames">Names of profiles to publish to the server</param>
        /// <param name="profilePath">Path to the folder containing the profiles to publish</param>
        /// <param name="excMessage">An out parameter on return holds anay error message on failure</param>
        public RepositoryActionResult PublishProfile(ArrayList profileNames, string profilePath, string defaultScannerName, out string excMessage)
        {
            excMessage = string.Empty;

            if (CheckServiceClient())
            {
                return PublishServerProfile(profileNames, profilePath, defaultScannerName, out excMessage);
            }
            else
            {
                excMessage = (string.IsNullOrEmpty(m_ServiceExceptionMessage)) ? Properties.Resources.Error_CannotCreatePublishService : m_ServiceExceptionMessage;
                return RepositoryActionResult.ServiceException;
            }
        }
        
        /// <summary>
        /// Download the training data
        /// </summary>
        /// <param name="excMessage">An out parameter on return holds anay error message on failure</param>
        public RepositoryActionResult DownloadTrainingData(string defaultScannerName, out string excMessage)
        {
            excMessage = string.Empty;

            if (CheckServiceClient())
            {
                RepositoryActionResult result = DownloadServerTrainingData(defaultScannerName, out excMessage);
                if (result == RepositoryActionResult.SuccessServer)
                {
                    // This writes the same profile .download marker as a profile download, so
                    // fetching training data also moves the profile sync point forward.
                    StoreLastPublished(defaultScannerName, out excMessage);
                }
                return result;
            }
            else
            {
                excMessage = (string.IsNullOrEmpty(m_ServiceExceptionMessage)) ? Properties.Resources.Error_CannotCreateDownloadService : m_ServiceExceptionMessage;
            }

            return RepositoryActionResult.ServiceException;
        }

        /// <summary>
        /// Publish the training data
        /// </summary>
        /// <param name="excMessage">An out parameter on return holds anay error message on failure</param>
        public RepositoryActionResult PublishTrainingData(string defaultScannerName, out string excMessage)
        {
            excMessage = string.Empty;

            if (CheckServiceClient())
            {
                return PublishServerTrainingData(defaultScannerName, out excMessage);
            }
            else
            {
                excMessage = (string.IsNullOrEmpty(m_ServiceExceptionMessage)) ? Properties.Resources.Error_CannotCreatePublishService : m_ServiceExceptionMessage;
                return RepositoryActionResult.ServiceException;
            }
        }

        /// <summary>
        /// Delete a virtual scanner profile from the server
        /// </summary>
        /// <param name="scannerName">The virtual scanner name</param>
        /// <param name="profileToDelete">The virtual scanner profile name</param>
        /// <param name="excMessage">An out parameter on return holds anay error message on failure</param>
        public RepositoryActionResult DeletePublishedProfile(string scannerName, string profileToDelete, out string excMessage)
        {
            RepositoryActionResult result = RepositoryActionResult.Initial;
            excMessage = string.Empty;

            try
            {
                /// <summary>
                /// Create the user ID
                /// </summary>
                string userID = Environment.MachineName + ":" + Environment.UserDomainName + ":" + Environment.UserName;

                /// <summary>
                /// Set the sub-folder where profile is to be stored
                /// </summary>
                string scannerSubFolder = profileToDelete + VRSRepositoryUtilities.c_ProfileExt;

                // If no client can be created, no exception is raised and the result stays Initial
                // rather than ServiceException.
                if (CheckServiceClient())
                {
                    m_ServiceClient.DeleteFile(
                        new StorageFileInfo()
                        {
                            Profile = true,
                            VirtualPath = scannerSubFolder + ":" + userID,
                            ScannerName = scannerName
                        }
                    );
                    result = RepositoryActionResult.SuccessServer;
                }
            }
            catch (Exception exc)
            {
                excMessage = exc.Message;
                result = RepositoryActionResult.ServiceException;
                VRSRepositoryUtilities.WriteToEventLog(VRSRepositoryUtilities.c_VRS_REP, string.Format("DeletePublishedProfile(): {0}", excMessage), System.Diagnostics.EventLogEntryType.Error);
            }
            return result;
        }
        #endregion // End of Public Methods

        #region Private Methods

        /// <summary>
        /// Validate service connection
        /// </summary>
        private bool CheckServiceClient()
        {
            /// Do we need to establish a Repository Service client?
            if (m_ServiceClient == null)
            {
                // CreateServiceClient may leave the field null. The return value below reports
                // that to the caller.
                CreateServiceClient();
            }
            else if (m_ServiceClient.State == CommunicationState.Faulted)
            {
                // Close the faulted proxy instance.
                m_ServiceClient.Abort();
                CreateServiceClient();
            }
            return (m_ServiceClient != null);
        }

        /// <summary>
        /// Create a Repository Service client communication channel
        /// </summary>
        private void CreateServiceClient()
        {
            try
            {
                m_ServiceClient = null;
                m_ServiceExceptionMessage = string.Empty;

                // This looks for the repository service among the services installed on this
                // machine. If it is missing or stopped, no client is built, unless this is a
                // workstation, which talks to a remote server.
                System.ServiceProcess.ServiceController[] list = System.ServiceProcess.ServiceController.GetServices();
                bool isRunning = false;
                foreach (System.ServiceProcess.ServiceController sc in list)
                {
                    if (sc.ServiceName.Equals(VRSRepositoryUtilities.c_ServiceName))
                    {
                        isRunning = (sc.Status == System.ServiceProcess.ServiceControllerStatus.Running);
                        break;
                    }
                }
                /// Do we have a service?
                if (isRunning || m_Workstation)
                {
                    /// Get the server name
                    string serverName = string.IsNullOrEmpty(VRSRepositoryUtilities.SharedElementServer) ?
                                                VRSRepositoryUtilities.c_localhost :
                                                VRSRepositoryUtilities.SharedElementServer;

                    EndpointAddress address = new EndpointAddress(string.Format(VRSRepositoryUtilities.c_epAddress, serverName));

                    /// Get a service client
                    m_ServiceClient = new VRSRepositoryServiceClient(address);
                }
            }
            catch (Exception exc)
            {
                m_ServiceExceptionMessage = exc.Message;
                VRSRepositoryUtilities.WriteToEventLog(VRSRepositoryUtilities.c_VRS_REP, string.Format("CreateServiceClient(): {0}", m_ServiceExceptionMessage), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Safe store a last sync time
        /// </summary>
        /// <param name="scannerName">The scanner name</param>
        /// <param name="excMessage">An out parameter on return holds anay error message on failure</param>
        private void StoreLastPublished(string scannerName, out string excMessage)
        {
            excMessage = string.Empty;

            try
            {
                // The stored time is read back from the server after the download, not taken from
                // the local clock, so it matches what DownloadRequired compares against.
                DateTime lastPublished = m_ServiceClient.LastPublish(Path.Combine(VRSRepositoryUtilities.CustomizedServerProfileFolder, scannerName));
                File.WriteAllText(
                        string.Format("{0}\\{1}{2}", VRSRepositoryUtilities.ProfilesFolder, scannerName, VRSRepositoryUtilities.c_DownloadExt),
                        lastPublished.Ticks.ToString());
            }
            catch (Exception exc)
            {
                excMessage = exc.Message;
                VRSRepositoryUtilities.WriteToEventLog(VRSRepositoryUtilities.c_VRS_REP, string.Format("StoreLastPublished(): {0}", excMessage), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Publish the training data
        /// </summary>
        /// <param name="scannerName">Scanner  name to use for publish</param>
        /// <param name="excMessage">An out parameter on return holds anay error message on failure</param>
        private RepositoryActionResult PublishServerTrainingData(string scannerName, out string excMessage)
        {
            RepositoryActionResult result = RepositoryActionResult.Initial;
            excMessage = string.Empty;
            Cursor currentCursor = Cursor.Current;

            try
            {
                // Every file under the training data folder is uploaded, including those in
                // subfolders.
                string[] cDirTrainingDataFiles = Directory.GetFiles(VRSRepositoryUtilities.TrainingDataFolder, "*.*", SearchOption.AllDirectories);
                if (cDirTrainingDataFiles.Length != 0)
                {
                    /// <summary>
                    /// Create the user ID
                    /// </summary>
                    string userID = Environment.MachineName + ":" + Environment.UserDomainName + ":" + Environment.UserName;

                    Cursor.Current = Cursors.WaitCursor;

                    int startIndex;
                    string targetPath;
                    foreach (string trainingDataFile in cDirTrainingDataFiles)
                    {
                        // The part after "<ProfilesFolder>\" is kept, so files upload as "<server
                        // folder>\<scanner>\APC\...". This depends on ProfilesFolder appearing in
                        // the file path in exactly the same text.
                        startIndex = trainingDataFile.IndexOf(VRSRepositoryUtilities.ProfilesFolder) + VRSRepositoryUtilities.ProfilesFolder.Length + 1;
                        targetPath = trainingDataFile.Substring(startIndex, trainingDataFile.Length - startIndex);
                        targetPath = Path.Combine(scannerName, targetPath);
                        targetPath = Path.Combine(VRSRepositoryUtilities.CustomizedServerProfileFolder, targetPath);

                        using (Stream dataStream = new FileStream(trainingDataFile, FileMode.Open, FileAccess.Read))
                        {
                            m_ServiceClient.PutFile(new FileUploadMessage
                            {
                                VirtualPath = targetPath,
                                DataStream = dataStream
                            });
                        }
                    }
                    // The wait cursor is restored here on success and in the catch block on
                    // failure, because there is no finally.
                    Cursor.Current = currentCursor;
                    result = RepositoryActionResult.SuccessServer;
                }
                else
                {
                    result = RepositoryActionResult.FilesNotFound;
                }
            }
            catch (Exception exc)
            {
                Cursor.Current = currentCursor;
                excMessage = exc.Message;
                result = RepositoryActionResult.ServiceException;
                VRSRepositoryUtilities.WriteToEventLog(VRSRepositoryUtilities.c_VRS_REP, string.Format("PublishServerTrainingData(): {0}", excMessage), System.Diagnostics.EventLogEntryType.Error);
            }
            return result;
        }

        /// <summary>
        /// Download the training data
        /// </summary>
        /// <param name="scannerName">The scanner name</param>
        /// <param name="excMessage">An out parameter on return holds anay error message on failure</param>
        private RepositoryActionResult DownloadServerTrainingData(string scannerName, out string excMessage)
        {
            RepositoryActionResult result = RepositoryActionResult.Initial;
            excMessage = string.Empty;
            Cursor currentCursor = Cursor.Current;

            try
            {
                // The server listing path is "<server folder>\<scanner>\APC".
                string trainingDataPath = Path.Combine(Path.Combine(VRSRepositoryUtilities.CustomizedServerProfileFolder, scannerName), VRSRepositoryUtilities.c_APC);
                StorageFileInfo[] serverFiles = m_ServiceClient.List(trainingDataPath);
                if (serverFiles.Length != 0)
                {
                    if (Directory.Exists(VRSRepositoryUtilities.TrainingDataFolder))
                    {
                        try
                        {
                            // Local training data is fully replaced only when the server has
                            // files. If deletion fails, the error is logged and the download
                            // continues on top of what is left.
                            Directory.Delete(VRSRepositoryUtilities.TrainingDataFolder, true);
                        }
                        catch (Exception exc)
                        {
                            VRSRepositoryUtilities.WriteToEventLog(VRSRepositoryUtilities.c_VRS_REP, exc.Message, System.Diagnostics.EventLogEntryType.Error);
                        }
                    }

                    /// Ensure directory exists.
                    if (!Directory.Exists(VRSRepositoryUtilities.TrainingDataFolder))
                    {
                        Directory.CreateDirectory(VRSRepositoryUtilities.TrainingDataFolder);
                    }

                    Cursor.Current = Cursors.WaitCursor;

                    /// Download server files
                    string targetPath, targetDirPath;
                    foreach (StorageFileInfo serverFile in serverFiles)
                    {
                        targetPath = Path.Combine(VRSRepositoryUtilities.TrainingDataFolder, serverFile.VirtualPath);
                        // Server-supplied paths that resolve outside the training data folder, for
                        // example "..\x", are skipped so nothing is written elsewhere on the disk.
                        if (!IsUnderFolder(VRSRepositoryUtilities.TrainingDataFolder, targetPath))
                        {
                            continue;
                        }
                        targetDirPath = Path.GetDirectoryName(targetPath);
                        if (!Directory.Exists(targetDirPath))
                        {
                            Directory.CreateDirectory(targetDirPath);
                        }

                        using (Stream fileStream = m_ServiceClient.GetFile(serverFile))
                        {
                            if (fileStream == null)
                            {
                                // A missing stream is recorded and kept by the assignment after
                                // the loop, so the sync marker is not stored.
                                result = RepositoryActionResult.FilesNotFound;
                            }
                            else
                            {
                                using (FileStream targetStream = new FileStream(targetPath, FileMode.Create))
                                {
                                    fileStream.CopyTo(targetStream);
                                }
                            }
                        }
                    }
                    Cursor.Current = currentCursor;
                    if (result != RepositoryActionResult.FilesNotFound)
                    {
                        result = RepositoryActionResult.SuccessServer;
                    }
                }
                else
                {
                    result = RepositoryActionResult.NoServerFiles;
                }
            }
            catch (Exception exc)
            {
                Cursor.Current = currentCursor;
                excMessage = exc.Message;
                result = RepositoryActionResult.ServiceException;
                VRSRepositoryUtilities.WriteToEventLog(VRSRepositoryUtilities.c_VRS_REP, string.Format("DownloadServerTrainingData(): {0}", excMessage), System.Diagnostics.EventLogEntryType.Error);
            }
            return result;
        }

        /// <summary>
        /// Publish a virtual scanner profile.
        /// </summary>
        /// <param name="profilesToPublish">Names of profiles to publish to the server</param>
        /// <param name="profilePath">Path to the folder containing the profiles to publish</param>
        /// <param name="scannerName">Scanner  name to use for publish</param>
        /// <param name="excMessage">An out parameter on return holds anay error message on failure</param>
        private RepositoryActionResult PublishServerProfile(ArrayList profilesToPublish, string profilePath, string scannerName, out string excMessage)
        {
            RepositoryActionResult result = RepositoryActionResult.Initial;
            excMessage = string.Empty;

            try
            {
                /// <summary>
                /// Create the user ID
                /// </summary>
                string userID = Environment.MachineName + ":" + Environment.UserDomainName + ":" + Environment.UserName;

                /// Publish each selected profile
                string scannerSubFolder;
                foreach (object entry in profilesToPublish)
                {
                    /// Set the sub-folder where profile is to be stored
                    scannerSubFolder = (string)entry;
                    scannerSubFolder += VRSRepositoryUtilities.c_ProfileExt;
                    /// Set the full path of the file to upload
                    string sourceFilePath = Path.Combine(profilePath, scannerSubFolder);
                    scannerSubFolder = Path.Combine(scannerName, scannerSubFolder);
                    scannerSubFolder = Path.Combine(VRSRepositoryUtilities.CustomizedServerProfileFolder, scannerSubFolder);

                    using (Stream dataStream = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read))
                    {
                        m_ServiceClient.PutFile(new FileUploadMessage
                        {
                            VirtualPath = scannerSubFolder,
                            DataStream = dataStream
                        });
                    }
                }
                result = RepositoryActionResult.SuccessServer;
            }
            catch (Exception exc)
            {
                excMessage = exc.Message;
                result = RepositoryActionResult.ServiceException;
                VRSRepositoryUtilities.WriteToEventLog(VRSRepositoryUtilities.c_VRS_REP, string.Format("PublishServerProfile(): {0}", excMessage), System.Diagnostics.EventLogEntryType.Error);
            }
            return result;
        }

        /// <summary>
        /// Download the virtual scanner profiles
        /// </summary>
        /// <param name="scannerName">The scanner name</param>        
        /// <param name="excMessage">An out parameter on return holds anay error message on failure</param>
        private RepositoryActionResult DownloadServerProfiles(string scannerName, out string excMessage)
        {
            RepositoryActionResult result = RepositoryActionResult.Initial;
            excMessage = string.Empty;

            try
            {
                /// Ensure directory exists.
                if (!Directory.Exists(VRSRepositoryUtilities.ProfilesFolder))
                {
                    Directory.CreateDirectory(VRSRepositoryUtilities.ProfilesFolder);
                }

                /// Get server files
                string targetPath;
                bool filesNotFound = false;
                StorageFileInfo[] serverFiles = m_ServiceClient.List(Path.Combine(VRSRepositoryUtilities.CustomizedServerProfileFolder, scannerName));
                if (serverFiles.Length != 0)
                {
                    /// Download server files
                    foreach (StorageFileInfo serverFile in serverFiles)
                    {
                        // Paths that would escape the profiles folder are skipped. The check uses
                        // the .cps name, which is the file actually written.
                        if (!IsUnderFolder(VRSRepositoryUtilities.ProfilesFolder, Path.Combine(VRSRepositoryUtilities.ProfilesFolder, serverFile.VirtualPath + VRSRepositoryUtilities.c_ProfileExt)))
                        {
                            continue;
                        }
                        targetPath = Path.Combine(VRSRepositoryUtilities.ProfilesFolder, serverFile.VirtualPath + VRSRepositoryUtilities.c_LocalExt);
                        // A ".local" marker means the profile is standalone, so it is never
                        // overwritten by the server copy.
                        if (!File.Exists(targetPath))
                        {
                            targetPath = Path.Combine(VRSRepositoryUtilities.ProfilesFolder, serverFile.VirtualPath + VRSRepositoryUtilities.c_ProfileExt);
                            using (Stream fileStream = m_ServiceClient.GetFile(serverFile))
                            {
                                if (fileStream == null)
                                {
                                    // No profile was saved, so it gets no marker and the download
                                    // ends as FilesNotFound.
                                    filesNotFound = true;
                                    continue;
                                }
                                else
                                {
                                    using (FileStream targetStream = new FileStream(targetPath, FileMode.Create))
                                    {
                                        fileStream.CopyTo(targetStream);
                                    }
                                }
                            }

                            targetPath = Path.Combine(VRSRepositoryUtilities.ProfilesFolder, serverFile.VirtualPath + VRSRepositoryUtilities.c_SharedExt);
                            // The ".shared" marker records that this profile came from the server.
                            // Its contents are a local human-readable time, not ticks.
                            File.WriteAllText(targetPath, DateTime.Now.ToString("F"));
                            result = RepositoryActionResult.SuccessServer;
                        }
                        else if (result == RepositoryActionResult.Initial)
                        {
                            // FilesNotFound is set only if nothing succeeded earlier. An earlier
                            // SuccessServer is kept even if later profiles are all local.
                            result = RepositoryActionResult.FilesNotFound;
                        }
                    }
                }

                if (filesNotFound)
                {
                    result = RepositoryActionResult.FilesNotFound;
                }

                // The deletion list is built from the constant "Profiles" folder and not the
                // customised server folder, under "<scanner>\.deleted".
                StorageFileInfo[] serverDelFiles = m_ServiceClient.List(Path.Combine(Path.Combine(VRSRepositoryUtilities.c_Profiles, scannerName), VRSRepositoryUtilities.c_DeletedProfileExt));
                if (serverDelFiles.Length != 0)
                {
                    targetPath = string.Empty;
                    foreach (StorageFileInfo serverFile in serverDelFiles)
                    {
                        if (!IsUnderFolder(VRSRepositoryUtilities.ProfilesFolder, Path.Combine(VRSRepositoryUtilities.ProfilesFolder, serverFile.VirtualPath + VRSRepositoryUtilities.c_ProfileExt)))
                        {
                            continue;
                        }
                        /// Check for a Standalone profile, no deletion necessary
                        targetPath = Path.Combine(VRSRepositoryUtilities.ProfilesFolder, serverFile.VirtualPath + VRSRepositoryUtilities.c_LocalExt);
                        // Local (standalone) profiles are left alone. For server profiles, both
                        // the .cps file and its .shared marker are removed.
                        if (!File.Exists(targetPath))
                        {
                            targetPath = Path.Combine(VRSRepositoryUtilities.ProfilesFolder, serverFile.VirtualPath + VRSRepositoryUtilities.c_ProfileExt);
                            DeleteFile(targetPath);

                            targetPath = Path.Combine(VRSRepositoryUtilities.ProfilesFolder, serverFile.VirtualPath + VRSRepositoryUtilities.c_SharedExt);
                            DeleteFile(targetPath);
                        }
                    }
                }

                // NoServerFiles is reported only when both lists are empty. Deletions alone leave
                // the result as it was set by the download loop, possibly still Initial.
                if (serverFiles.Length == 0 && serverDelFiles.Length == 0)
                    result = RepositoryActionResult.NoServerFiles;
            }
            catch (Exception exc)
            {
                excMessage = exc.Message;
                result = RepositoryActionResult.ServiceException;
                VRSRepositoryUtilities.WriteToEventLog(VRSRepositoryUtilities.c_VRS_REP, string.Format("DownloadServerProfiles(): {0}", excMessage), System.Diagnostics.EventLogEntryType.Error);
            }

            return result;
        }

        /// <summary>
        /// Determine whether a path lies inside the given folder.
        /// </summary>
        /// <param name="baseFolder">The containing folder</param>
        /// <param name="path">The path to test</param>
        private static bool IsUnderFolder(string baseFolder, string path)
        {
            // The trailing separator stops a sibling folder with the same prefix from matching,
            // for example "C:\Profiles2" against "C:\Profiles\". An empty base resolves to the
            // current directory.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                              .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison ignores case to match Windows path behaviour. GetFullPath collapses
            // ".." before the test.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Delete file from its parent folder.
        /// </summary>
        /// <param name="strFilePath">The path of the file to delete.</param>
        private void DeleteFile(string strFilePath)
        {
            if (File.Exists(strFilePath))
            {
                FileAttributes attribs = File.GetAttributes(strFilePath);
                // Read-only is cleared first because File.Delete throws on read-only files.
                File.SetAttributes(strFilePath, attribs & ~FileAttributes.ReadOnly);
                File.Delete(strFilePath);
            }
        }
        #endregion // End of Private Methods
    }
}
