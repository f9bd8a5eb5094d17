namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// Run operation event error
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// StartOperationFailed event error
        /// </summary>
        StartOperationFailed,

        /// <summary>
        /// StopOperationFailed event error
        /// </summary>
        StopOperationFailed
    }
}
