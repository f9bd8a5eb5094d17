/*
 * Gives an enum value to each of the 27 events of IUpdateProcessController, with matching names
 * and order.
 */
namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>The events an update-process controller raises to its view.</summary>
    public enum UpdateProcessControllerEvent
    {
        /// <summary>
        /// The values are implicit and count up from 0, so each value is the position of its event
        /// in IUpdateProcessController. Inserting a member here shifts every value after it.
        /// </summary>
        UpdateInstalling,
        UpdateInstallCancelled,
        UpdateInstalled,
        ProductCloseRequired,
        ProductRunningDialogCloseRequired,
        RestartRequired,
        UpdateDownloading,
        UpdateDownloadCancelled,
        UpdateDownloadProgressUpdated,
        DownloadRateUpdated,
        UpdateDownloadPaused,
        UpdateDownloadResumed,
        UpdateDownloaded,
        InstallListPopulated,
        DownloadListPopulated,
        UpdateProcessStarted,
        UpdateProcessCompleted,
        UpdateProcessCancelled,
        Finished,
        ErrorOccurred,
        NoConnectionOnResumeFromSystemStandby,
        SelfUpdateInstalling,
        SelfUpdateInstallingRestartRequired,
        UpdateInstallingRestartRequired,
        ExitRequired,
        SelfUpdateInstallingRestartRequiredStatus,
        DownloadSizeCalculated
    }
}
