namespace Torlalor.JALNOTEC.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// Enumeration of all errors that can occur in the test
    /// </summary>
    public enum DEFDoserPumpOverrideTestError
    {
        /// <summary>
        /// Zero means no error; real error codes start at 48000 and are kept contiguous.
        /// </summary>
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,
    }
}
