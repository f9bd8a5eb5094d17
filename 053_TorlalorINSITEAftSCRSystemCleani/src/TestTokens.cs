namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Controller parameter ids of the test, as strings for the data service and the monitors.
    /// The contract names none: the test's own tokens carry its name in the sample metadata; the
    /// monitored values and the test state are those the other version of this test (040) reads.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// Whether the ECM supports the test (1 enabled).
        /// </summary>
        public const string TestEnable = "5439489";

        /// <summary>
        /// The Test Status Enum (TestStatus).
        /// </summary>
        public const string TestStatus = "5439490";

        /// <summary>
        /// The operation's argument: OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;

        // Monitored parameters
        public const string EngineSpeed = "16782467";
        public const string AftertreatmentSCRIntakeTemperature = "16817528";
        public const string TargetAftertreatmentSCRIntakeTemperature = "16827723";
    }
}
