namespace Torlalor.INSITE.SingleBankCutoutTest
{
    /// <summary>
    /// Defines state values for a single bank cutout test.
    /// </summary>
    public enum TestState
    {
        /// <summary>Test function is initializing.</summary>
        Initialize = 0,

        /// <summary>Test is checking for preconditions.</summary>
        Precondition = 1,

        /// <summary>Test is running.</summary>
        Running = 2,

        /// <summary>Test is stopped.</summary>
        Stopped = 3,

        /// <summary>Test operation failed.</summary>
        OperationFailed = 4
    }
}
