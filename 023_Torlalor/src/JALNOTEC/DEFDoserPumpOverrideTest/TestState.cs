namespace Torlalor.JALNOTEC.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// Enum specifing the Test State
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Not in progress
        /// </summary>
        Initialize,

        /// <summary>
        /// TestPre condition check is in progress
        /// </summary>
        Precondition,

        /// <summary>
        /// TIS Operation is in progress
        /// </summary>
        Running,

        /// <summary>
        /// TIS Operation is Stopping
        /// </summary>
        Stopped,

        /// <summary>
        /// An internal error has occured in starting the TIS Operation
        /// </summary>
        OperationFailed,
    }
}
