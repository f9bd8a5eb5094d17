namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// Represents result from a RunOperation
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// Start operation failed with error code 35
        /// </summary>
        StartOperationFailed = 35,

        /// <summary>
        /// Operation read parameter data failed
        /// </summary>
        ReadOperationFailed = 1
    }
}
