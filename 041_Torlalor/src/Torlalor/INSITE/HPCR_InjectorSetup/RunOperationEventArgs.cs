using System;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    /// <summary>
    /// Event arguments that carry the error of an operation the feature ran on the ECM.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error)
        {
            Error = error;
        }

        /// <summary>
        /// Gets whether starting or stopping the operation failed.
        /// </summary>
        public RunOperationEventError Error { get; private set; }
    }
}
