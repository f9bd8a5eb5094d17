/*
 * Maps the test page's titles, headers, button and grid labels to numeric message identifiers.
 */
namespace Torlalor.INSITE.IntakeThrottleActuatorTest
{
    enum MessageIDs
    {
        Title = 921,
        Subtitle = 922,
        Instructions = 923,
        StatusHeader = 351,
        MonitorsHeader = 353,
        InstructionsHeader = 352,
        ShowButton = 6,
        ParameterText = 354,
        ValueText = 355,
        UnitText = 356,
        /// <summary>
        /// Ten consecutive identifiers, 924 through 933, follow Instructions at 923 with no gaps.
        /// </summary>
        MsgId3240 = 924,
        MsgId3241 = 925,
        MsgId3242 = 926,
        MsgId3243 = 927,
        MsgId3244 = 928,
        MsgId3245 = 929,
        MsgId3246 = 930,
        MsgId3247 = 931,
        MsgId3248 = 932,
        MsgId3249 = 933
    }


}
