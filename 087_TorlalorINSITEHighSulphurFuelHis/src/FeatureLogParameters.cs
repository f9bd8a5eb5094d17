namespace Torlalor.INSITE.HighSulphurFuelHistory
{
    /// <summary>
    /// One AFT high-sulphur-fuel event of the ECM's log: the ECM's real time (s since 1970-01-01
    /// UTC) and the engine hours (s) when it was logged.
    /// </summary>
    public class FeatureLogParameters
    {
        public uint EcmRealTime { get; set; }

        public uint EngineHours { get; set; }
    }

    /// <summary>
    /// What the totals grid shows of a parameter: its id, and its display name and unit as the
    /// metadata gives them.
    /// </summary>
    public class ParameterDisplayInfo
    {
        public string ParameterId { get; set; }

        public string DisplayName { get; set; }

        public string Unit { get; set; }
    }

    /// <summary>
    /// The ECM ids of the feature. The part names none: they take the part's range 0x0087nnnn.
    /// </summary>
    public static class FeatureTokens
    {
        /// <summary>
        /// The engine-lifetime totals (0x00870101, 0x00870102), a row each in their order.
        /// </summary>
        public static readonly string[] EngineLifetimeTotals = { "8847617", "8847618" };

        /// <summary>
        /// The AFT high-sulphur-fuel event log: array 0x0087, a record a row of two elements (ECM
        /// real time, engine hours); a record with no real time holds no event.
        /// </summary>
        public const int EventLogArrayId = 0x0087;

        public const int EventRecordLength = 2;
    }
}
