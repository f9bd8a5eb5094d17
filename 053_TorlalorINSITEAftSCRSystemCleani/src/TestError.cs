namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Numeric values are error codes and must stay fixed.
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// No error found
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates that the test fails to read the ECM continual Read parameters.
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// Indicate that the test fails to read the ECM Test Status Enum parameter.
        /// </summary>
        FailedToReadTestStatusEnum = 48001
    }
}
