namespace Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest
{
    /// <summary>
    /// The test's tokens, operations and fixed values. The contract names no ids: the test status
    /// and the start and stop operations take ids of the part's own (0x0081nnnn) and carry the
    /// test's name on the ECM; the monitored DEF values are the aftertreatment tokens of the other
    /// parts (003's DEF tank level and temperature and DEF pressure, the engine speed).
    /// </summary>
    internal static class TestConstants
    {
        /// <summary>
        /// The test status token: a TestStatus number.
        /// </summary>
        public const string TestStatusToken = "8454145"; // 0x00810001

        /// <summary>
        /// The operations that start and stop the test; neither takes an argument.
        /// </summary>
        public const int StartOperationId = 0x00810002;
        public const int StopOperationId = 0x00810003;

        public const string EngineSpeed = "16782467";
        public const string DEFTankLevel = "16817895"; // 0x01009EE7
        public const string DEFTankTemperature = "16822067"; // 0x0100AF33
        public const string DEFPressure = "16808328"; // 0x01007988

        /// <summary>
        /// The monitor grid's candidates, in their order; those the ECM's metadata supports are
        /// shown.
        /// </summary>
        public static readonly string[] MonitorParameters = { EngineSpeed, DEFTankLevel, DEFTankTemperature, DEFPressure };

        /// <summary>
        /// The operation's result codes: success, an argument refused, the ECM not in a state to
        /// run it.
        /// </summary>
        public const int OperationSuccess = 0;
        public const int InvalidArg = 1;
        public const int InvalidApplicationState = 0xFFFD;

        /// <summary>
        /// The monitors are read once a second, without polling of their own.
        /// </summary>
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;

        /// <summary>
        /// The monitor grid: a header row, then a row a monitor (name, value, units).
        /// </summary>
        public const int HeaderRow = 0;
        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;

        /// <summary>
        /// Shown for a value that could not be read.
        /// </summary>
        public const string NoValue = "-";
    }
}
