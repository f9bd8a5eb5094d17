namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// List the possible error types that can occur in run operation event.
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        ///  Indicates that the Start operation has failed.
        /// </summary>
        StartOperationFailed,

        /// <summary>
        /// Indicates that continual read of parameters has failed.
        /// </summary>
        ReadOperationFailed
    }
}
