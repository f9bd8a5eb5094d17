/*
 * Signals that the update process finished, with one flag telling handlers whether any update
 * failed.
 */
using System;

namespace Torlalor.UpdateManager.UpdateProcess
{
    public sealed class UpdateProcessCompletedEventArgs : EventArgs
    {
        public bool AnyFailed { get; private set; }

        public UpdateProcessCompletedEventArgs(bool anyFailed)
        {
            AnyFailed = anyFailed;
        }
    }
}
