namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// Test State enumeration for AFT DEF System Leak Test
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Initialize - TestState enum
        /// </summary>
        Initialize,

        /// <summary>
        /// Precondition - TestState enum
        /// </summary>
        Precondition,

        /// <summary>
        /// Running - TestState enum
        /// </summary>
        Running,

        /// <summary>
        /// Stopped - TestState enum
        /// </summary>
        Stopped,

        /// <summary>
        /// OperationFailed - TestState enum
        /// </summary>
        OperationFailed
    }
}
