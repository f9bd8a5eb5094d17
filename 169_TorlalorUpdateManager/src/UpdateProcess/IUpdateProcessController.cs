/*
 * Declares how an update run is driven and watched. A view receives its controller through
 * SetController and follows the run through the controller's events. StartUpdateProcess takes the
 * updates that need downloading, the updates ready to install, a download limit and an
 * IUpdateQuery. QueryResults holds the same two lists as the first two parameters of
 * StartUpdateProcess.
 */
using System;
using System.Collections.Generic;
using Torlalor.UpdateManager.UpdateModel;

namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>
    /// Runs an update process: downloads and installs a list of updates and reports each step
    /// to the view through its events.
    /// </summary>
    public interface IUpdateProcessController
    {
        /// <summary>
        /// Each event has a member of the same name, in the same order, in
        /// UpdateProcessControllerEvent.
        /// </summary>
        event EventHandler<UpdateEventArgs> UpdateInstalling;
        event EventHandler<UpdateEventArgs> UpdateInstallCancelled;
        event EventHandler<UpdateStatusEventArgs> UpdateInstalled;
        event EventHandler<ProductCloseRequiredEventArgs> ProductCloseRequired;
        event EventHandler<EventArgs> ProductRunningDialogCloseRequired;
        event EventHandler<EventArgs> RestartRequired;
        event EventHandler<UpdateEventArgs> UpdateDownloading;
        event EventHandler<UpdateEventArgs> UpdateDownloadCancelled;
        event EventHandler<UpdateDownloadProgressUpdatedEventArgs> UpdateDownloadProgressUpdated;
        event EventHandler<DownloadRateUpdatedEventArgs> DownloadRateUpdated;
        event EventHandler<UpdateEventArgs> UpdateDownloadPaused;
        event EventHandler<UpdateEventArgs> UpdateDownloadResumed;
        event EventHandler<UpdateStatusEventArgs> UpdateDownloaded;
        event EventHandler<UpdateListPopulatedEventArgs> InstallListPopulated;
        event EventHandler<UpdateListPopulatedEventArgs> DownloadListPopulated;
        /// <summary>
        /// These are declared with plain EventHandler, so they carry no typed arguments.
        /// </summary>
        event EventHandler UpdateProcessStarted;
        event EventHandler<UpdateProcessCompletedEventArgs> UpdateProcessCompleted;
        event EventHandler UpdateProcessCancelled;
        event EventHandler Finished;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler NoConnectionOnResumeFromSystemStandby;
        event EventHandler SelfUpdateInstalling;
        event EventHandler SelfUpdateInstallingRestartRequired;
        event EventHandler UpdateInstallingRestartRequired;
        event EventHandler<ExitRequiredEventArgs> ExitRequired;
        event EventHandler<SelfUpdateRestartRequiredStatusEventArgs> SelfUpdateInstallingRestartRequiredStatus;
        event EventHandler<DownloadSizeCalculatedEventArgs> DownloadSizeCalculated;

        void StartUpdateProcess(IList<Update> updatesRequiringDownload, IList<Update> updatesReadyToInstall, int maxDownloads, IUpdateQuery updateQuery);

        void PauseDownloads();

        void ResumeDownloads();

        void Cancel();

        void CancelFromProductRunningForm();

        void Complete();
    }

    /// <summary>The window that shows an update process.</summary>
    public interface IUpdateProcessView
    {
        /// <summary>
        /// The view does not build its controller; whoever creates both links them here.
        /// </summary>
        void SetController(IUpdateProcessController controller);
    }

    /// <summary>Finds the updates to download and install again, as when downloads resume after standby.</summary>
    public interface IUpdateQuery
    {
        /// <summary>
        /// Returns both lists at once, in the form StartUpdateProcess takes them.
        /// </summary>
        QueryResults QueryForUpdates();
    }

    /// <summary>What an <see cref="IUpdateQuery"/> found.</summary>
    public class QueryResults
    {
        /// <summary>
        /// Null unless set, since nothing in the class fills either list.
        /// </summary>
        public IList<Update> UpdatesRequiringDownload { get; set; }

        public IList<Update> UpdatesReadyToInstall { get; set; }
    }
}
