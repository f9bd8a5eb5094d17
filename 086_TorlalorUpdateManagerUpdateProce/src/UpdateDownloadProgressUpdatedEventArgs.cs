/*
 * Reports how far one update's download has progressed, adding a completion percentage to the
 * update held by the base event arguments.
 */
using Torlalor.UpdateManager.UpdateModel;

namespace Torlalor.UpdateManager.UpdateProcess
{
    public sealed class UpdateDownloadProgressUpdatedEventArgs : UpdateEventArgs
    {
        public float PercentageComplete { get; private set; }

        public UpdateDownloadProgressUpdatedEventArgs(Update update, float percentageComplete) : base(update)
        {
            PercentageComplete = percentageComplete;
        }
    }
}
