/*
 * Three groups of row positions, each numbered from 1, reuse the same values for different grids,
 * so a row index alone does not say which grid it targets.
 */
namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory
{
    #region Enum Grid Row Index
    /// <summary>
    /// Row positions used in the feature grids.
    /// </summary>
    public enum GridRowIndex
    {
        /// <summary>
        /// First group: six opportunity counts and percentages, rows 1 to 6.
        /// </summary>
        EngineStopOpportunitiesRow = 1,
        TorlalorAllowedEngineStopOpportunitiesRow = 2,
        EngineStopOpportunitiesTakenRow = 3,
        PercentTorlalorAllowedEngineStopOpportunitiesRow = 4,
        PercentTorlalorAllowedEngineStopsRow = 5,
        PercentOverallEngineStopsTakenRow = 6,

        /// <summary>
        /// Second group: twelve inhibit reasons, rows 1 to 12.
        /// </summary>
        AftertreatmentProtectionRow = 1,
        AftertreatmentColdRow = 2,
        DieselParticulateFilterRegenerationRow = 3,
        BatteryChargeInsufficientRow = 4,
        EngineFanRequestRow = 5,
        EngineProtectionRow = 6,
        EngineLoadHighRow = 7,
        EngineColdRow = 8,
        ServiceInhibitRow = 9,
        AutomaticStopFrequencyHighRow = 10,
        EngineOilDistributionIncompleteRow = 11,
        EngineSpeedHighRow = 12,

        /// <summary>
        /// Third group: four ECM counter and key-on time rows, rows 1 to 4.
        /// </summary>
        ECMTimeAtLastResetRow = 1,
        ECMAutomaticEngineStopOpportunityRow = 2,
        ECMSuccessfulAutomaticEngineStopRow = 3,
        KeyOnTimeRow = 4,
    }
    #endregion
}
