namespace Torlalor.UpdateManager.Errors
{
    /// <summary>
    /// Errors that the update service reports to the user while it processes push updates. The
    /// numbers are the keys of their texts in UpdateErrorCodeStrings.
    /// </summary>
    public enum WinUpdateManagerErrors
    {
        CouldNotAttachToRemoteUI = 6001,
        PushUpdateNotAttempted = 6002,
        CheckForPushUpdatesFailed = 6003,
        PushDownloadFailed = 6004,
        PushUpdateNotificationFailed = 6005,
        BitsDownloadFailed = 6500
    }
}
