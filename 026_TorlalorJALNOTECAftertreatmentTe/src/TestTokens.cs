namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    /// The test's tokens. The contract names none: the test's status carries its name in the sample
    /// ECM and metadata (the part's range 0x0026nnnn); the aftertreatment temperatures and the test
    /// state argument are the ones the other tests share.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// The test status (a TestStatus value), 0x00260001.
        /// </summary>
        public const string TestStatus = "2490369";

        /// <summary>
        /// The test operation's argument: an OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;

        /// <summary>
        /// The aftertreatment temperatures (DOC intake, DPF intake, SCR intake and outlet).
        /// </summary>
        public const string DocIntakeTemperature = "16796087";

        public const string DpfIntakeTemperature = "16796704";

        public const string ScrIntakeTemperature = "16817528";

        public const string ScrOutletTemperature = "16817645";

        /// <summary>
        /// The monitor parameters, in the order the page shows them.
        /// </summary>
        public static readonly string[] MonitorParameters = { DocIntakeTemperature, DpfIntakeTemperature, ScrIntakeTemperature, ScrOutletTemperature };
    }
}
