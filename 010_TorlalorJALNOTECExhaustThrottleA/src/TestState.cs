namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
{
    /// <summary>
    /// The current state of the test. The enum members are in the order that the test should progress from one state to the next.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// The Initial test state
        /// </summary>
        Initialize = 0,

        /// <summary>
        /// The ECM is going through the standard test initialization
        /// </summary>
        Precondition = 1,

        /// <summary>
        /// The test is running
        /// </summary>
        Running = 2,

        /// <summary>
        /// The test stopped
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// The test operation failed
        /// </summary>
        OperationFailed = 4,

        /// <summary>
        /// The test is invalid for the ECM and/or the ECM Parameters
        /// </summary>
        InvalidAppState = 5,

        /// <summary>
        /// The summary makes member order the progression order, so a new state that comes earlier
        /// must be inserted by value, not appended after this one.
        /// </summary>
        InvalidArgument = 6
    }
}
