using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace VRSRepositoryServer.Services
{
    /// <summary>
    /// The VRS Repository Service: shared scanner profiles and training data kept on the VRS server.
    /// </summary>
    [ServiceContract]
    public interface IVRSRepositoryService
    {
        [OperationContract]
        Stream GetFile(StorageFileInfo getFileInfo);

        [OperationContract]
        void PutFile(FileUploadMessage msg);

        [OperationContract]
        void DeleteFile(StorageFileInfo deleteFileInfo);

        [OperationContract]
        StorageFileInfo[] List(string virtualPath);

        [OperationContract]
        bool IsPasswordProtected();

        [OperationContract]
        bool SetPassword(string password);

        [OperationContract]
        string CheckPassword(string password);

        [OperationContract]
        DateTime LastPublish(string scannerName);
    }

    /// <summary>
    /// A file of the repository: its path as the client names it (relative to the listed folder),
    /// whether it is a profile and of which scanner, and where the server keeps it.
    /// </summary>
    [DataContract]
    public class StorageFileInfo
    {
        [DataMember]
        public string VirtualPath { get; set; }

        [DataMember]
        public bool Profile { get; set; }

        [DataMember]
        public string ScannerName { get; set; }

        [DataMember]
        public string ServerPath { get; set; }
    }

    /// <summary>
    /// A file sent to the repository, streamed.
    /// </summary>
    [MessageContract]
    public class FileUploadMessage
    {
        [MessageHeader(MustUnderstand = true)]
        public string VirtualPath { get; set; }

        [MessageBodyMember(Order = 1)]
        public Stream DataStream { get; set; }
    }
}
