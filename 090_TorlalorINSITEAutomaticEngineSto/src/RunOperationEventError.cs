namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory
{
    #region Enum Run Operation Event Error
    /// <summary>
    /// Errors raised while running an operation.
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// StartOperationFailed is zero, so a default value reports a start failure rather than no
        /// error.
        /// </summary>
        StartOperationFailed = 0,
        StopOperationFailed = 1,
        ReadOperationFailed = 2,
    }
    #endregion
}
