namespace Torlalor.INSITE.ExhaustThrottleActuatorTest 
{
    /// <summary>
    /// holds all test constants attributes.
    /// </summary>
    internal static class TestConstants
    {
        /// <summary>
        /// Specifies the rate that controller parameters are updated.
        /// </summary>
        public const int MonitorUpdateRate = 0;

        /// <summary>
        /// Specifies the rate that Idis polls parameters.
        /// </summary>
        public const int MonitorPollingRate = 0;

        /// <summary>
        /// Specifies the operation was successful.
        /// </summary>
        public const int OperationSuccess = 0;

        /// <summary>
        /// Specifies an invalid argument.
        /// </summary>
        public const int InvalidArg = 1;

        /// <summary>
        /// Specifies an invalid application state.
        /// </summary>
        public const int InvalidApplicationState = 65533;

        /// <summary>
        /// Specifies the operation ID.
        /// </summary>
        public const int OperationID = 242;

        /// <summary>
        /// Specifies the name column index.
        /// </summary>
        public const int NameColumnIndex = 0;

        /// <summary>
        /// Specifies the value column index.
        /// </summary>
        public const int ValueColumnIndex = 1;

        /// <summary>
        /// Specifies the units column index.
        /// </summary>
        public const int UnitsColumnIndex = 2;

        /// <summary>
        /// Specifies stop operation has failed.
        /// </summary>
        public const int StopOperationFailed = 15047;

        /// <summary>
        /// Specifies a reading operation failed.
        /// </summary>
        public const int ReadOperationFailed = 48000;
    }
}
