/*
 * Numbers of the test's texts in the application message file. MessageHandler casts each member to
 * int to build the message ID, so changing a value changes which text is shown.
 */
namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    internal enum MessageIDs
    {
        Title = 901,
        Subtitle = 902,
        Instructions = 903,
        StatusHeader = 351,
        MonitorsHeader = 353,
        InstructionsHeader = 352,
        ShowButton = 6,
        ParameterText = 354,
        ValueText = 355,
        UnitText = 356,
        MsgId3228 = 904,
        MsgId3229 = 905,
        MsgId3230 = 906,
        MsgId3231 = 907,
        MsgId3232 = 908,
        MsgId3233 = 909,
        MsgId3234 = 910,
        MsgId3235 = 911,
        MsgId3236 = 912,
        MsgId3237 = 913,
        ReadOperationFailed = 36,
    }
}
