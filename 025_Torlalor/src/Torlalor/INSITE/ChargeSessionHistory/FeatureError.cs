namespace Torlalor.INSITE.ChargeSessionHistory {
    /// <summary>
    /// Error codes raised by the charge session history feature.
    /// </summary>
    public enum FeatureError : int {
        /// <summary>
        /// The ECM's charge session log could not be read. The part names no number: it takes its
        /// range.
        /// </summary>
        FailedToReadParameterData = 0x00250100,
    }
}
