namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// Represents specific errors from the test.
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// No error has occurred.
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates failure while reading parameter data.
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// Indicates failure while reading test status enumeration, which is retrieved from SAE-J1939.
        /// </summary>
        FailedToReadTestStatusEnum = 48001,

        /// <summary>
        /// Indicates whether stop operation failed
        /// </summary>
        StopOperationFailed = 15047
    }
}
