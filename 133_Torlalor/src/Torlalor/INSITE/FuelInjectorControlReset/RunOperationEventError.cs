namespace Torlalor.INSITE.FuelInjectorControlReset
{
    public enum RunOperationEventError
    {
        /// <summary>
        /// Zero is StartOperationFailed, so default values mean a start failure.
        /// </summary>
        StartOperationFailed = 0,
        StopOperationFailed = 1,
        /// <summary>
        /// No operation failed.
        /// </summary>
        None = -1
    }
}
