namespace Torlalor.UpdateManager.Errors
{
    /// <summary>
    /// Errors of downloading an update (2000-2999). The numbers are the keys of their texts in
    /// UpdateErrorCodeStrings.
    /// </summary>
    public enum DownloadManagerError
    {
        /// <summary>The free space of the download drive could not be read.</summary>
        DiskSpaceCheckFailed = 2000,
        /// <summary>The download drive has less free space than the update needs.</summary>
        InsufficientDiskSpace = 2001,
        /// <summary>The connection broke while the file was read.</summary>
        ConnectionLost = 2003,
        /// <summary>The download folder could not be created or accessed.</summary>
        DownloadDirectoryNotAccessible = 2004,
        /// <summary>The downloaded file does not match its hash, or has none to check.</summary>
        HashMismatch = 2500,
        /// <summary>The downloaded file does not have the expected size.</summary>
        FileSizeMismatch = 2507,
        /// <summary>The file was not found at its download location.</summary>
        FileNotFoundOnServer = 2509,
        /// <summary>The downloaded file is missing from the download folder.</summary>
        DownloadedFileMissing = 2511,
        /// <summary>Any other failure of the download.</summary>
        UnknownError = 2999
    }
}
