/*
 * Carries a download rate to event handlers; the value is fixed once the constructor runs.
 */
using System;

namespace Torlalor.UpdateManager.UpdateProcess
{
    public class DownloadRateUpdatedEventArgs : EventArgs
    {
        public double DownloadRate { get; private set; }

        public DownloadRateUpdatedEventArgs(double downloadRate)
        {
            DownloadRate = downloadRate;
        }
    }
}
