/*
 * Gives ushort identifiers to the tool's message texts. The numbers are explicit and not
 * contiguous, so each member has to keep its stated value.
 */
namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
    internal enum MessageIDs : ushort
    {
        ToolTitle = 500,
        StatusHeader = 4,
        InstructionsHeader = 5,
        ShowButton = 6,
        ParameterText = 210,
        ValueText = 211,
        UnitText = 212,
        ParameterMissing = 315,
        MonitorsHeader = 421,
        /// <summary>
        /// Subtitle through PrecautionMsg run consecutively, from 601 to 618.
        /// </summary>
        Subtitle = 601,
        Instructions = 602,
        Running = 603,
        NotRunning = 604,
        EngineSpeedDetected = 605,
        Initiated = 606,
        CommunicationFailure = 607,
        PowerOutOfRange = 608,
        HeaterFailure = 609,
        StabilityFailure = 610,
        InternalFailure = 611,
        TestPassed = 612,
        SignalAccuracyFailure = 613,
        Title = 614,
        Data1 = 615,
        Data2 = 616,
        TableName = 617,
        PrecautionMsg = 618,
        CSSJobId = 1746,
        Date = 1747,
        Time = 1748,
        ToolVersion = 1932,
        NA_Text = 1751
    }
}
