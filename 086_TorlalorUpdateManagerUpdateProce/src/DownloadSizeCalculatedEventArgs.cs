/*
 * Carries a download size and an optional total size to event handlers; both values are fixed at
 * construction and are read-only to subscribers.
 */
using System;

namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>
    /// size of the update package downloaded
    /// </summary>
    public sealed class DownloadSizeCalculatedEventArgs : EventArgs
    {
        private long _totalDownloadSize;
        private long _downloadSize;

        public long TotalDownloadSize
        {
            get { return _totalDownloadSize; }
            private set { _totalDownloadSize = value; }
        }

        public long DownloadSize
        {
            get { return _downloadSize; }
            private set { _downloadSize = value; }
        }

        /// <summary>
        /// totalDownloadSize defaults to 0 when omitted, so handlers see a total of 0 unless the
        /// raiser supplies one.
        /// </summary>
        public DownloadSizeCalculatedEventArgs(long downloadSize, long totalDownloadSize = 0)
        {            
            DownloadSize = downloadSize;
            TotalDownloadSize = totalDownloadSize;
        }
    }
}
