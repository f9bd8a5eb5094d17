/*
 * Gives each localized message a named integer identifier, so code can request UI text such as
 * headers, fault details and test results by member instead of by raw number.
 */
namespace Torlalor.JALNOTEC.WastegateControlValveOverrideTest
{
    /// <summary>
    /// Message IDs That is used for language localization.
    /// </summary>
    internal enum MessageIDs : int
    {
        StatusHeader               = 4,
        InstructionsHeader         = 5,
        ShowButtonnInstructions= 56,
        FaultCode = 852,
        FaultCounts = 853,
        FaultStatus = 854,        
        FaultActive = 857,
        FaultInactive = 858,
        CSSJobId = 1746,
        NA_Text = 1751,
        Date = 1747,
        Time = 1748,
        MinFormate = 2002,
        DateFormate = 2003,
        ToolVersion = 1932,
        ToolTitle = 500,
        Title = 2021,
        Subtitle = 2022,
        Instructions = 2023,
        /// <summary>
        /// Every member has an explicit value, so declaration order does not matter; NotRunning
        /// below Running still keeps its lower number.
        /// </summary>
        Running = 2025,
        NotRunning = 2024,
        ActiveFaultCode = 2026,
        BatteryVoltageInvalid = 2027,
        EngineSpeedDetected = 2028,        
        BothTestPassed = 2029,
        ResponseFailed = 2030,
        FunctionalFailed = 2031,
        BothTestFailed = 2032,
        ReadOperationFailed=999
    }
}
