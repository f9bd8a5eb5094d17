/*
 * Keys for the test's texts, where each member's integer value picks one string.
 */
namespace Torlalor.JALNOTEC.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// Support for FCI file strings
    /// </summary>
    internal enum TestString
    {
        None = 0,
        Title = 1,
        Subtitle = 2,
        Instructions = 3,
        StatusHeader = 4,
        MonitorsHeader = 5,
        InstructionsHeader = 6,
        ShowButton = 7,
        PopupMessage = 8,
        Column1 = 9,
        Column2 = 10,
        Column3 = 11,
        Column4 = 12,
        Column5 = 13,
        Column6 = 14,
        Column7 = 15,
        /// <summary>
        /// The Msg keys take 16 to 30 in declaration order, with Msg3382 and Msg3355 at 29 and 30.
        /// </summary>
        Msg2663 = 16,
        Msg2664 = 17,
        Msg2665 = 18,
        Msg2666 = 19,
        Msg2667 = 20,
        Msg2668 = 21,
        Msg2669 = 22,
        Msg2670 = 23,
        Msg2671 = 24,
        Msg2672 = 25,
        Msg2673 = 26,
        Msg2674 = 27,
        Msg2675 = 28,
        Msg3382 = 29,
        Msg3355 = 30,
        /// <summary>
        /// Values jump from 30 to 100 here and from 100 to 106 next, so any new member needs an
        /// explicit number that is not already taken.
        /// </summary>
        Msg2935 = 100,
        Aftertreatment = 106,
        DosingValve = 107,
        AllTISDisabledMsg  = 108,
        TestFailConditionMsg = 109
    }
}
