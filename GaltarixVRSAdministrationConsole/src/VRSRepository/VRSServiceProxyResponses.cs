namespace Galtarix.VRS.Administration.Console.VRSRepository
{
    /// <summary>
    /// The VRS installation types
    /// </summary>
    public enum InstallationType
    {
        /// <summary>The VRS server installation type</summary>
        Server,

        /// <summary>The VRS workstation installation type</summary>
        Workstation,

        /// <summary>The VRS standalone installation type</summary>
        Standalone
    }

    /// <summary>
    /// The VRS Repository Service action results
    /// </summary>
    public enum RepositoryActionResult
    {
        /// <summary>
        /// Initial means nothing has been decided yet. Some paths return it when no action took
        /// place.
        /// </summary>
        Initial,
        SuccessServer,
        SuccessLocal,
        NoServerFiles,
        NoLocalFiles,
        ServerDownloadFailed,
        ServerPublishFailed,
        LocalDownloadFailed,
        LocalPublishFailed,
        LocalFolderUndefined,
        ProfileNotOverwritten,
        FolderNotFound,
        FilesNotFound,
        CopyException,
        ServiceException
    }

}
