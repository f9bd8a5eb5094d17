using System;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    /// <summary>
    /// Carries the error result of a run operation back to the presenter.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // Error is settable, so a handler can replace it after the args are raised.
            Error = error;
        }

        /// <summary>
        /// Gets or sets the run operation error.
        /// </summary>
        /// <value>
        /// <see cref="RunOperationEventError"/> value.
        /// </value>
        public RunOperationEventError Error { get; set; }
    }
}
