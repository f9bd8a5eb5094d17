/*
 * Names each status a test can report; the model keeps one per TIS ID in its TestStatus map.
 */
namespace Torlalor.JALNOTEC.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// Enum specifing the Test Status
    /// </summary>
    public enum DEFDoserPumpOverrideTestStatus
    {
        INACTIVE = 0,
        ACTIVE,// = 1
        TIS_OPERATION_INITIATED,// = 2
        ENGINE_RUNNING,// = 3
        ACTIVE_FAULT,// = 4
        RETRY_LIMIT_REACHED,// = 5
        DOSER_PURGING,// = 6
        LOW_TANK_TMPTR,// = 7
        /// <summary>
        /// Explicit 9 leaves 8 to ENGINE_STOPPED_AIR_ASSISTED at the end, and the members after it
        /// count on from 9.
        /// </summary>
        LOW_TANK_LEVEL = 9,
        DOSER_PRIME_TIMEOUT,// = 10
        DOSER_PRIMED,// = 11
        DOSER_LOST_PRESSURE,// = 12
        DOSING_STATE,// = 13
        DATALINK_LOST = 44,
        Unknown = 255,
        INVALID_APPLICATION_STATE = 14,
        ENGINE_STOPPED_AIR_ASSISTED = 8
    }
}
