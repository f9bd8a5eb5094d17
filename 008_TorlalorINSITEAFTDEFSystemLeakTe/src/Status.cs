namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// Status enumeration for AF TDEF System leak test
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// INACTIVE - Status enum
        /// </summary>
        INACTIVE = 0,

        /// <summary>
        /// ACTIVE - Status enum
        /// </summary>
        ACTIVE = 1,

        /// <summary>
        /// TIS_OPERATION_INITIATED - Status enum
        /// </summary>
        TIS_OPERATION_INITIATED = 2,

        /// <summary>
        /// ENGINE_RUNNING - Status enum
        /// </summary>
        ENGINE_RUNNING = 3,

        /// <summary>
        /// ACTIVE_FAULT - Status enum
        /// </summary>
        ACTIVE_FAULT = 4,

        /// <summary>
        /// RETRY_LIMIT_REACHED - Status enum
        /// </summary>
        RETRY_LIMIT_REACHED = 5,

        /// <summary>
        /// DOSER_PURGING - Status enum
        /// </summary>
        DOSER_PURGING = 6,

        /// <summary>
        /// LOW_TANK_TMPTR - Status enum
        /// </summary>
        LOW_TANK_TMPTR = 7,

        /// <summary>
        /// LOW_TANK_LEVEL - Status enum
        /// </summary>
        LOW_TANK_LEVEL = 9,

        /// <summary>
        /// DOSER_PRIME_TIMEOUT - Status enum
        /// </summary>
        DOSER_PRIME_TIMEOUT = 10,

        /// <summary>
        /// DOSER_PRIMED - Status enum
        /// </summary>
        DOSER_PRIMED = 11,

        /// <summary>
        /// DOSER_LOST_PRESSURE - Status enum
        /// </summary>
        DOSER_LOST_PRESSURE = 12,

        /// <summary>
        /// DATALINK_LOST - Status enum
        /// </summary>
        DATALINK_LOST = 44,

        /// <summary>
        /// Unknown - Status enum
        /// </summary>
        Unknown = 255,

        /// <summary>
        /// INVALID_APPLICATION_STATE - Status enum
        /// </summary>
        INVALID_APPLICATION_STATE = 13,

        /// <summary>
        /// ENGINE_STOPPED_AIR_ASSISTED - Status enum
        /// </summary>
        ENGINE_STOPPED_AIR_ASSISTED = 8
    }
}
