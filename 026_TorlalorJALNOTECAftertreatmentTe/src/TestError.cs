namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    /// Contains Test specific ErrorIds
    /// </summary>
    /// <remarks>
    /// For new Tests, maintain the enumeration order, use 48000 to 48999 ranges for new errors.
    /// </remarks>
    public enum TestError
    {
        /// <summary>
        /// Indicates no errors
        /// </summary>
        None = 0,
        /// <summary>
        /// Failed to read parameter data
        /// </summary>
        FailedToReadParameterData = 48000,
        /// <summary>
        /// Failed to read overall test status
        /// </summary>
        FailedToReadTestStatusEnum = 48001,

        /// <summary>
        /// This value lies outside the 48000 to 48999 range used by the other test errors. It must
        /// stay distinct from them.
        /// </summary>
        StopOperationFailed = 15047
    }
}
