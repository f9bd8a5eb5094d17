namespace Torlalor.INSITE.ASCRCatalystColdSoakOverride
{
    /// <summary>
    /// Fixed numbers of the feature: its operation and answer, the test state it takes, the
    /// period of the thread that follows it, its tokens and the monitor grid's rows. The contract
    /// names no ids: the feature's own tokens carry its name in the sample metadata, in the part's
    /// range 0x0074nnnn; the engine speed and the test state are 016's.
    /// </summary>
    internal static class ASCRCatalystColdSoakOverrideConstants
    {
        /// <summary>
        /// The ASCR catalyst cold soak override operation, known to the ECM by the feature's name.
        /// </summary>
        public const int OperationId = 0x00740002;

        public const int OperationSuccess = 0;

        /// <summary>
        /// The operation's argument: 0 starts the override, 1 stops it.
        /// </summary>
        public const int TestStateToken = 16788037;
        public const int TestStateStart = 0;
        public const int TestStateStop = 1;

        /// <summary>
        /// How often (ms) the running feature's status and monitors are read.
        /// </summary>
        public const int PollingRate = 1000;

        /// <summary>
        /// The feature's status (FeatureStatus).
        /// </summary>
        public const string StatusToken = "7602177";

        // Monitored parameters, in the rows of the monitor grid: engine speed, SCR catalyst inlet,
        // outlet and delta temperatures.
        public static readonly string[] MonitorTokens = { "16782467", "7602179", "7602180", "7602181" };

        /// <summary>
        /// Row 0 of the monitor grid holds the headers; the monitors follow from row 1.
        /// </summary>
        public const int FirstMonitorRow = 1;

        /// <summary>
        /// Shown for a value that cannot be read.
        /// </summary>
        public const string NotAvailable = "-";
    }
}
