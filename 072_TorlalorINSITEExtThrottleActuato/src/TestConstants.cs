namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    internal static class TestConstants
    {
        /// <summary>
        /// Passed to the model as its monitor update rate.
        /// </summary>
        public const int MonitorUpdateRate = 0;
        /// <summary>
        /// Used as the interval of the status polling timer (a timer refuses 0 ms, which was set
        /// here: a poll each second).
        /// </summary>
        public const int MonitorPollingRate = 1000; // ms

        public const int OperationSuccess = 0;
        public const int InvalidApplicationState = 65533;
        public const int InvalidArgs = 1;

        /// <summary>
        /// Converted to int and passed to the model's Initialize.
        /// </summary>
        public const int OperationID = 195;
    }
}
