using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    #region Error Enumerations

    /// <summary>
    /// Represent Run Operation Event Error
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// No explicit values are given, so StartOperationFailed is zero, the default of this enum.
        /// </summary>
        StartOperationFailed,
        ReadOperationFailed
    }

    /// <summary>
    /// Represents the various task specific errors...
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// None is zero, so a default TestError means no error. The other values are fixed codes
        /// and are not sequential.
        /// </summary>
        None = 0,
        FailedToReadParameterData = 48000,
        StopOperationFailed = 15047,
        SaveOperationFailed = 28
    }

    #endregion Error Enumerations
}
