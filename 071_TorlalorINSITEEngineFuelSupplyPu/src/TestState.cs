namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// Represents each of the possible states for a test.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Test is currenty in the initialize state.  This is the initial state of
        /// all tests.
        /// </summary>
        Initialize,

        /// <summary>
        /// Test is ready to be started and currently meets all of the necessary
        /// preconditions.
        /// </summary>
        Precondition,

        /// <summary>
        /// Test is current running.
        /// </summary>
        Running,

        /// <summary>
        /// Test has been stopped, but remains ready to be run.
        /// </summary>
        Stopped,

        /// <summary>
        /// An operation of the test has failed.
        /// </summary>
        OperationFailed,

        /// <summary>
        /// Application is in invalid state.
        /// </summary>
        InvalidAppState
    }
}
