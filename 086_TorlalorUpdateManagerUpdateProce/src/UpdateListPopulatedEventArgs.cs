/*
 * Hands the populated collection of updates to handlers in a single event.
 */
using Torlalor.UpdateManager.UpdateModel;
using System;
using System.Collections.Generic;

namespace Torlalor.UpdateManager.UpdateProcess
{
    public sealed class UpdateListPopulatedEventArgs : EventArgs
    {
        public IEnumerable<Update> Updates { get; private set; }

        public UpdateListPopulatedEventArgs(IEnumerable<Update> updates)
        {
            // The reference is stored as given; nothing is copied or enumerated here.
            Updates = updates;
        }
    }
}
