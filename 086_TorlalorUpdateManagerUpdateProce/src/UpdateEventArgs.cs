/*
 * Carries one update to event handlers; derived argument types pass it here and add their own
 * fields.
 */
using Torlalor.UpdateManager.UpdateModel;
using System;

namespace Torlalor.UpdateManager.UpdateProcess
{
    public class UpdateEventArgs : EventArgs
    {
        public Update Update { get; private set; }

        public UpdateEventArgs(Update update)
        {
            Update = update;
        }
    }
}
