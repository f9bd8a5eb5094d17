namespace Torlalor.UpdateManager
{
    /// <summary>The state of an update's download.</summary>
    public enum DownloadResult
    {
        NotStarted,
        InProgress,
        Success,
        FileTransferSuccessful,
        InsufficientDiskSpaceOnClient
    }
}
