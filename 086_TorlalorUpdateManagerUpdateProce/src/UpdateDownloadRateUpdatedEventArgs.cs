/*
 * Pairs a download rate with the update it measures; the base class stores the update and this
 * class stores the rate.
 */
using Torlalor.UpdateManager.UpdateModel;

namespace Torlalor.UpdateManager.UpdateProcess
{
    public class UpdateDownloadRateUpdatedEventArgs : UpdateEventArgs
    {
        public double DownloadRate { get; private set; }

        public UpdateDownloadRateUpdatedEventArgs(Update update, double downloadRate) : base(update)
        {
            DownloadRate = downloadRate;
        }
    }
}
