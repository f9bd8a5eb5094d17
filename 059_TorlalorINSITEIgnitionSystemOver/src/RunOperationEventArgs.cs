using System;

namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    /// <summary>
    /// RunOperationEventArgs class.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        private RunOperationEventError _error;

        /// <summary>
        /// Initializes a new instance of the <see cref="RunOperationEventArgs"/> class.
        /// </summary>
        /// <param name="error">The run operation error.</param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            _error = error;
        }

        /// <summary>
        /// Gets or sets the run operation error.
        /// </summary>
        public RunOperationEventError Error
        {
            get
            {
                return _error;
            }
            set
            {
                _error = value;
            }
        }
    }
}
