using System;
using Torlalor.INSITE.CNL.Events;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    /// <summary>
    /// Carries the run operation failure; a null Error together with a nonzero OperationStatus is
    /// treated as success.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        private RunOperationEventError _error;

        /// <summary>
        /// Error of run operation
        /// </summary>
        public RunOperationEventError Error
        {
            get
            {
                return this._error;
            }

            set
            {
                this._error = value;
            }
        }

        /// <summary>
        /// RunOperationEventArgs(), constructor of RunOperationEventArgs
        /// </summary>
        /// <param name="error">Error of run operation</param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            this._error = error;
        }
    }
}
