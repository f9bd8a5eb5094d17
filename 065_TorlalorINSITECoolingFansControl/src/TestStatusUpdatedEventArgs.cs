using System;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    ///  Event argument class that carries an updated test status.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Status carried to subscribers. The setter lets it be swapped after construction.
        /// </summary>
        private TestStatus _status;

        /// <summary>
        /// Gets the status.
        /// </summary>
        public TestStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Initializes a new instance of the TestStatusUpdatedEventArgs class with the specified status.
        /// </summary>
        /// <param name="status">The status.</param>
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            // Stored as given, with no null check.
            _status = status; 
        }
    }
}
