using System.IO;
using System.ServiceModel;
using VRSRepositoryServer.Services;

namespace Galtarix.VRS.Administration.Console.VRSRepository
{
    // VRSRepositoryServiceClient service client class for the VRS Repository Service
    public class VRSRepositoryServiceClient : ClientBase<IVRSRepositoryService>, IVRSRepositoryService, System.IDisposable
    {
        /// <summary>
        /// VRSRepositoryServiceClient ctor
        /// </summary>
        /// <param name="remoteAddress">Remote network address</param>
        public VRSRepositoryServiceClient(EndpointAddress remoteAddress)
            : base(VRSRepositoryUtilities.c_epName, remoteAddress)
        {
        }

        /// <summary>
        /// Retrieve a file from the service.
        /// </summary>
        public Stream GetFile(StorageFileInfo getFileInfo)
        {
            // Any stream returned belongs to the caller, who must dispose it.
            return Channel.GetFile(getFileInfo);
        }

        /// <summary>
        /// Upload a file to the service.
        /// </summary>
        public void PutFile(FileUploadMessage msg)
        {
            Channel.PutFile(msg);
        }

        /// <summary>
        /// Delete a file from the service.
        /// </summary>
        public void DeleteFile(StorageFileInfo deleteFileInfo)
        {
            Channel.DeleteFile(deleteFileInfo);
        }

        /// <summary>
        /// List all files in the root directory of the service repository.
        /// </summary>
        public StorageFileInfo[] List()
        {
            // A null path asks the service for its root directory.
            return List(null);
        }

        /// <summary>
        /// List all files in the specified directory of the service repository.
        /// </summary>
        public StorageFileInfo[] List(string virtualPath)
        {
            return Channel.List(virtualPath);
        }

        /// <summary>
        /// Is password protection enabled
        /// </summary>
        /// <returns>True if protection is enabled</returns>
        public bool IsPasswordProtected()
        {
            return Channel.IsPasswordProtected();
        }

        /// <summary>
        /// Set a password
        /// </summary>
        /// <param name="password">The password to set</param>
        /// <returns>The service result</returns>
        public bool SetPassword(string password)
        {
            return Channel.SetPassword(password);
        }

        /// <summary>
        /// Test a password
        /// </summary>
        /// <param name="password">The password to test</param>
        /// <returns>The service result</returns>
        public string CheckPassword(string password)
        {
            return Channel.CheckPassword(password);
        }

        /// <summary>
        /// Get last publish time for a profile
        /// </summary>
        /// <param name="scannerName">The scanner path on the server</param>
        /// <returns>The last publish time</returns>
        public System.DateTime LastPublish(string scannerName)
        {
            // The argument is a server folder path such as "<server folder>\<scanner>", not a bare
            // scanner name.
            return Channel.LastPublish(scannerName);
        }

        /// <summary>
        /// Dispose the resources
        /// </summary>
        void System.IDisposable.Dispose()
        {
            // Only an opened channel is closed. A faulted or any other client is aborted, which
            // releases it without the exception Close would throw.
            if (State == CommunicationState.Opened)
            {
                Close();
            }
            else
            {
                Abort();
            }
        }
    }
}
