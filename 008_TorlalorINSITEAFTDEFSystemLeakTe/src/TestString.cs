/*
 * Internal enum that keys the test's strings by integer value; implicit values follow from the few
 * explicit assignments, so inserting or reordering a member shifts every later implicit value.
 */
namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    //all string coming after title is label captions so these labels needs to declared as strings
    internal enum TestString
    {
        None,
        Title,
        Subtitle,
        Instructions,
        InstructionsHeader,
        ShowButton,
        StatusHeader,
        MonitorsHeader,
        PopupMessage,
        Column1 = 8,
        Column2,
        Column3,
        Column4,
        Column5,
        Column6,
        /// <summary>
        /// Implicit values continue from Column6 at 13, so these run from 14 up to 26 for
        /// TIS5831DataLinkLost.
        /// </summary>
        TIS5831Running,
        TIS5831Stop,
        TIS5831FaultCondition,
        TIS5831Purging,
        TIS5831DEFTankTemprature,
        TIS5831LowDEFlevel,
        TIS5831FailedToPrime,
        TIS5831EngineSpeedDetected,
        TIS5831RetryLimitReached,
        TIS5831Primed,
        TIS5831LostPressure,
        TIS5831Initializing,
        TIS5831DataLinkLost,
        Aftertreatment = 98,             
        DosingValve = 99,
        AllTISDisabledMsg = 100,
        TestFailConditionMsg =101,
        EngineStopedMsgID3434 = 102
    }
}
