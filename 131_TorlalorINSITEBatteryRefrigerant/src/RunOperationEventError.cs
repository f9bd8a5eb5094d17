namespace Torlalor.INSITE.BatteryRefrigerantCompressorOverrideTest
{
    /// <summary>
    /// Errors that can occur while running an operation
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// failed to start the operation
        /// </summary>
        StartOperationFailed,

        /// <summary>
        /// failed to read the operation
        /// </summary>
        ReadOperationFailed
    }
}
