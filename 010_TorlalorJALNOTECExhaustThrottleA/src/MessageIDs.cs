/*
 * Maps header, status-panel and warning texts to numeric message identifiers. The enum has no
 * access modifier, so it is internal to its assembly.
 */
namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
{
    enum MessageIDs
    {
        //Common Messages
        Title = 561,
        Subtitle = 562,
        Instructions = 563,
        StatusHeader = 4,
        MonitorsHeader = 421,
        InstructionsHeader = 5,
        ShowButton = 6,
        ParameterText = 208,
        ValueText = 211,
        UnitText = 212,

        //TestSpecific Messages to update the Status Panel
        Active = 564,
        Inactive = 569,
        EngineSpeedDetected = 566,
        FaultConditionsDetected = 567,
        TestPassed = 565,
        TestFailed = 570,
        /// <summary>
        /// Inactive and TestInactive share 569, so Enum.ToString or parsing back from 569 cannot
        /// tell them apart.
        /// </summary>
        TestInactive = 569,

        //Warning Messages
        InvalidArgument = 568,
        BatteryVoltageLow = 571,
        WarningInvalidApplication = 388,
    }
}
