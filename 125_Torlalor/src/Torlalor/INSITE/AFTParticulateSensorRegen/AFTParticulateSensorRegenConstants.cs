namespace Torlalor.INSITE.AFTParticulateSensorRegen
{
    /// <summary>
    /// The regeneration's tokens, operation and fixed values. The part names no ids: the status
    /// and the regeneration operation take ids of the part's own (0x0125nnnn) and carry the
    /// feature's name on the ECM; the monitored values are the tokens of the other aftertreatment
    /// parts (the engine speed, the exhaust volumetric flow rate and the DOC intake temperature),
    /// those the preconditions name.
    /// </summary>
    internal static class AFTParticulateSensorRegenConstants
    {
        /// <summary>
        /// The regeneration's status token: a ParticulateSensorRegenStatus number.
        /// </summary>
        public const string StatusToken = "19202049"; // 0x01250001

        /// <summary>
        /// The operation that starts the regeneration; it takes no argument.
        /// </summary>
        public const int RegenOperationId = 0x01250003;

        public const string EngineSpeed = "16782467";
        public const string ExhaustVolumetricFlowRate = "16823942";
        public const string ExhaustTemperature = "16796087"; // the DOC intake temperature

        /// <summary>
        /// The monitors, in the grid's order.
        /// </summary>
        public static readonly string[] MonitorParameters = { EngineSpeed, ExhaustVolumetricFlowRate, ExhaustTemperature };

        /// <summary>
        /// The exit code of an operation the ECM accepted.
        /// </summary>
        public const int OperationSuccess = 0;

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
