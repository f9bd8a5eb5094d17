namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{
    /// <summary>
    /// The feature's status token, operation and fixed values. The part names no ids: the status
    /// and the regeneration's operation take ids of the part's own (0x0149nnnn) and carry the
    /// feature's name on the ECM; the operation's argument is the test state token the other
    /// version of this regeneration (098) names.
    /// </summary>
    internal static class FeatureConstants
    {
        /// <summary>
        /// The regeneration's status: a FeatureStatus number.
        /// </summary>
        public const int StatusToken = 0x01490001;

        /// <summary>
        /// The operation that starts (test state 0) or stops (1) the regeneration.
        /// </summary>
        public const int OperationId = 0x01490004;

        public const int TestStateToken = 16788037;

        public const int StartArgument = 0;

        public const int StopArgument = 1;

        /// <summary>
        /// The exit code of an operation the ECM accepted.
        /// </summary>
        public const int OperationSuccess = 0;

        /// <summary>
        /// The status and the monitored value are read once a second while the regeneration runs.
        /// </summary>
        public const int MonitorSamplingRate = 1000;

        /// <summary>
        /// Shown for a value that could not be read.
        /// </summary>
        public const string NoValue = "-";
    }
}
