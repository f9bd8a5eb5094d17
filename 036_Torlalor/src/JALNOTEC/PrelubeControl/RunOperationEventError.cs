namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// Error enum related to run operation.
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// Failed to start the operation.
        /// </summary>
        StartOperationFailed,

        /// <summary>
        /// Failed to stop the operation.
        /// </summary>
        StopOperationFailed
    }
}
