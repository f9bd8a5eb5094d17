namespace Torlalor.JALNOTEC.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// Enum specifying RunOperationEventError
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// Start Operation Failed
        /// </summary>
        StartOperationFailed,

        /// <summary>
        /// StopOperationFailed
        /// </summary>
        StopOperationFailed,
    }
}
