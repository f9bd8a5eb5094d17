using System;
using Torlalor.UpdateManager.UpdateModel;

namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>
    /// Downloads the files of one update on its own thread and reports the progress through its
    /// events. The controller keeps a queue of these and runs a few at a time.
    /// </summary>
    public interface IUpdateDownloader
    {
        /// <summary>The update whose files are downloaded.</summary>
        Update Update { get; }

        event EventHandler<UpdateEventArgs> Downloading;
        event EventHandler<UpdateDownloadProgressUpdatedEventArgs> DownloadProgressUpdated;
        event EventHandler<UpdateDownloadRateUpdatedEventArgs> DownloadRateUpdated;
        event EventHandler<UpdateEventArgs> DownloadPaused;
        event EventHandler<UpdateEventArgs> DownloadResumed;
        event EventHandler<UpdateStatusEventArgs> Downloaded;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<DownloadSizeCalculatedEventArgs> DownloadSizeCalculated;

        /// <summary>Starts the download thread; with paused true it waits for Resume before transferring.</summary>
        void StartDownload(bool paused);

        void Pause();

        void Resume();

        /// <summary>Stops the download and deletes what was downloaded.</summary>
        void Cancel();
    }
}
