// Stand-in for the VRS Repository Service ("Galtarix VRS Repository Service"), the server program
// that shares scanner profiles (*.cps) and APC training data between VRS installations. It serves
// the files of a folder (VRS_REPOSITORY_FOLDER, default ~/.galtarix/Repository) over WCF,
// basicHttpBinding, streamed, at http://localhost:3581, and shows its service as running in the
// service table while it runs. It runs until it is stopped (its process ended).
//
// Paths are the client's, with '\' or '/'. A profile deleted by a user leaves a marker
// <profiles folder>/<scanner>/.deleted/<profile>, which other installations read back to delete
// their copy.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using ServiceControl;
using VRSRepositoryServer.Services;

namespace VRSRepositoryServer
{
    static class Program
    {
        const string ServiceName = "Galtarix VRS Repository Service";

        static void Main()
        {
            Directory.CreateDirectory(RepositoryService.Root);
            BasicHttpBinding binding = new BasicHttpBinding
            {
                TransferMode = TransferMode.Streamed,
                MaxReceivedMessageSize = 1L << 30
            };
            using (ServiceHost host = new ServiceHost(typeof(RepositoryService), new Uri("http://localhost:3581")))
            {
                host.AddServiceEndpoint(typeof(IVRSRepositoryService), binding, "");
                host.Open();
                SetRunning(Process.GetCurrentProcess().Id);
                Console.WriteLine("Serving {0} at http://localhost:3581", RepositoryService.Root);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>Records this process as the service's; the table counts it running while the process lives.</summary>
        static void SetRunning(int processId)
        {
            ServiceEntry service = ServiceTable.Find(ServiceName) ?? new ServiceEntry
            {
                Name = ServiceName,
                DisplayName = ServiceName,
                PathName = "\"" + typeof(Program).Assembly.Location + "\"",
                StartMode = "Auto"
            };
            service.State = "Running";
            service.ProcessID = processId;
            ServiceTable.Write(service);
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class RepositoryService : IVRSRepositoryService
    {
        public static string Root
        {
            get
            {
                return Environment.GetEnvironmentVariable("VRS_REPOSITORY_FOLDER")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".galtarix", "Repository");
            }
        }

        static string Local(string virtualPath)
        {
            return string.IsNullOrEmpty(virtualPath) ? Root : Path.Combine(Root, virtualPath.Replace('\\', '/').TrimStart('/'));
        }

        /// <summary>
        /// A folder's files: in an APC folder all its files, named relative to it; in a .deleted
        /// folder the deleted profiles' names; elsewhere its profiles, named without ".cps".
        /// </summary>
        public StorageFileInfo[] List(string virtualPath)
        {
            string folder = Local(virtualPath);
            if (!Directory.Exists(folder))
                return new StorageFileInfo[0];
            string name = Path.GetFileName(folder.TrimEnd('/'));
            if (name == "APC")
                return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                    .Select(f => new StorageFileInfo { VirtualPath = f.Substring(folder.TrimEnd('/').Length + 1), ServerPath = f }).ToArray();
            if (name == ".deleted")
                return Directory.GetFiles(folder).Select(f => new StorageFileInfo { VirtualPath = Path.GetFileName(f), ServerPath = f }).ToArray();
            return Directory.GetFiles(folder, "*.cps")
                .Select(f => new StorageFileInfo { VirtualPath = Path.GetFileNameWithoutExtension(f), Profile = true, ScannerName = name, ServerPath = f }).ToArray();
        }

        public Stream GetFile(StorageFileInfo getFileInfo)
        {
            // Read whole, so that the file is not held open while the reply streams out.
            return new MemoryStream(File.ReadAllBytes(getFileInfo.ServerPath));
        }

        public void PutFile(FileUploadMessage msg)
        {
            string file = Local(msg.VirtualPath);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (FileStream target = File.Create(file))
                msg.DataStream.CopyTo(target);
            // A profile published again is no longer deleted.
            File.Delete(Path.Combine(Path.GetDirectoryName(file), ".deleted", Path.GetFileNameWithoutExtension(file)));
        }

        /// <summary>
        /// Deletes a profile: VirtualPath is "&lt;profile&gt;.cps:&lt;machine&gt;:&lt;domain&gt;:&lt;user&gt;"
        /// and ScannerName its scanner. It leaves the deleted profile's marker.
        /// </summary>
        public void DeleteFile(StorageFileInfo deleteFileInfo)
        {
            string profile = deleteFileInfo.VirtualPath.Split(':')[0];
            string folder = Path.Combine(Root, "Profiles", deleteFileInfo.ScannerName);
            File.Delete(Path.Combine(folder, profile));
            Directory.CreateDirectory(Path.Combine(folder, ".deleted"));
            File.WriteAllText(Path.Combine(folder, ".deleted", Path.GetFileNameWithoutExtension(profile)), deleteFileInfo.VirtualPath);
        }

        /// <summary>The newest change in the folder: a file written or a profile deleted.</summary>
        public DateTime LastPublish(string scannerName)
        {
            string folder = Local(scannerName);
            if (!Directory.Exists(folder))
                return DateTime.MinValue;
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Select(File.GetLastWriteTime).DefaultIfEmpty(DateTime.MinValue).Max();
        }

        public bool IsPasswordProtected()
        {
            return false;
        }

        public bool SetPassword(string password)
        {
            return false;
        }

        public string CheckPassword(string password)
        {
            return string.Empty;
        }
    }
}
