namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    /// <summary>
    /// Lifecycle of the test as the model tracks it; Stopped means the user stopped it, not that it
    /// finished.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// This test was initialized
        /// </summary>
        Initialize = 0,

        /// <summary>
        /// This test was executing precondition requests
        /// </summary>
        Precondition = 1,

        /// <summary>
        /// This test was running on the ECM
        /// </summary>
        Running = 2,

        /// <summary>
        /// This test was stopped by the user
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// A operation error occurred during the Start or Stop custom operation
        /// </summary>
        OperationFailed = 4,

        /// <summary>
        /// The test has encountered an invalid application state
        /// </summary>
        InvalidAppState = 5,

        /// <summary>
        /// The test has encountered an invalid argument
        /// </summary>
        InvalidArg = 6
    }
}
