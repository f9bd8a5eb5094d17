namespace Torlalor.INSITE.AftertreatmentSCRSystemTest
{
    /// <summary>
    /// The errors a run operation event reports.
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// The start operation failed.
        /// </summary>
        StartOperationFailed,

        /// <summary>
        /// The stop operation failed.
        /// </summary>
        StopOperationFailed,

        /// <summary>
        /// The continual read of the parameters failed.
        /// </summary>
        ReadOperationFailed
    }
}
