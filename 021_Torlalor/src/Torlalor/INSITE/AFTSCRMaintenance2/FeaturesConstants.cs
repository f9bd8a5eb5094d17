namespace Torlalor.INSITE.AFTSCRMaintenance2
{
    /// <summary>
    /// The ECM's tokens of the feature. The contract names none, so they carry the feature's own
    /// name (AFT_SCR_MAINTENANCE_*) in the sample ECM and metadata.
    /// </summary>
    internal static class FeaturesConstants
    {
        /// <summary>
        /// The feature status (a FeatureStatus value) the ECM reports.
        /// </summary>
        public const int FeatureStatusToken = 0x00210001;

        /// <summary>
        /// The reset operation's argument: the replaced component (a ReplacementType value).
        /// </summary>
        public const int ReplacementTypeToken = 0x00210002;

        /// <summary>
        /// The reset operation.
        /// </summary>
        public const int ResetOperationId = 0x00210004;

        /// <summary>
        /// The response of a reset the ECM accepted.
        /// </summary>
        public const int PositiveResponse = 0;

        /// <summary>
        /// PerformReset's answer when no response came from the ECM.
        /// </summary>
        public const int NoResponse = -1;
    }
}
