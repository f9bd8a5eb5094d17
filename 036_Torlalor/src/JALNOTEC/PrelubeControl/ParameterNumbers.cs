namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// The prelube's parameters and operation on the ECM. The code names no ids: they carry the
    /// feature's name in the sample ECM and metadata, in the part's range 0x0036nnnn; the test
    /// state argument is the one the tests share.
    /// </summary>
    internal static class ParameterNumbers
    {
        /// <summary>
        /// The lubrication status (a FeatureLubricationStatus), 0x00360001.
        /// </summary>
        public const string LubricationStatus = "3538945";

        /// <summary>
        /// The prelube's status (a FeatureStatus), 0x00360002.
        /// </summary>
        public const string PrelubeStatus = "3538946";

        /// <summary>
        /// The oil operational status (10: the oil is operational), 0x00360003.
        /// </summary>
        public const string OilOperationalStatus = "3538947";

        /// <summary>
        /// The oil warning (0 none, 1 low, 2 oil change: a WarningType after 1), 0x00360004.
        /// </summary>
        public const string WarningStatus = "3538948";

        /// <summary>
        /// The prelube operation, 0x00360005.
        /// </summary>
        public const int PrelubeOperation = 3538949;

        /// <summary>
        /// The prelube operation's argument: the test state (0 start, 1 stop).
        /// </summary>
        public const int TestState = 16788037;
    }
}
