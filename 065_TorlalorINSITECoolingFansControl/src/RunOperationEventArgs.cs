using System;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    /// Event argument class that carries the result of a run operation.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Result of the last run operation. The public setter lets a handler replace it after the
        /// event is raised.
        /// </summary>
        private RunOperationEventError _error;

        /// <summary>
        /// Gets the error (result of the last run operation).
        /// </summary>
        public RunOperationEventError Error
        {
            get { return _error; }
            set { _error = value; }
        }

        /// <summary>
        /// Initializes a new instance of the RunOperationEventArgs class with the specified error.
        /// </summary>
        /// <param name="error">The result of the run operation.</param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // Stored as given; a null error is not rejected here.
            _error = error; 
            return; 
        }
    }
}
