namespace Torlalor.INSITE.AftertreatmentSCRSystemTest
{
    /// <summary>
    /// Errors of the test (the codes the SCR tests beside this one use).
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// No error found.
        /// </summary>
        None = 0,

        /// <summary>
        /// The test failed to read the ECM's continually read parameters.
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// The test failed to read the ECM's test status enumeration parameter.
        /// </summary>
        FailedToReadTestStatusEnum = 48001
    }
}
