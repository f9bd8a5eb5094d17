namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{
    /// <summary>
    /// The ids of the parameters the feature monitors, as the monitor events and the display
    /// information carry them (decimal text). The part names no id: it is of the part's own range
    /// (0x0149nnnn), and on the ECM it carries the code's name (ECM_IDLE_WARMUP_TIME_2_INT).
    /// </summary>
    internal static class PId
    {
        /// <summary>
        /// The idle warm-up time of the regeneration (s).
        /// </summary>
        public const string ECM_IdleWarmupTime2Int = "21561347"; // 0x01490003
    }
}
