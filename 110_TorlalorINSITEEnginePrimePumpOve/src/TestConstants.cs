/*
 * Holds internal enums with the numeric message ids and the start/stop and off/on argument values
 * the test uses.
 */
namespace Torlalor.INSITE.EnginePrimePumpOverrideTest
{
    /// <summary>
    /// Constants used in the test.
    /// </summary>
    internal enum MessageIDs
    {
        /// <summary>
        /// Every member has an explicit number, so reordering members is harmless, but changing a
        /// number changes the id it yields.
        /// </summary>
        Title = 301,
        Subtitle = 302,
        Instructions = 303,
        StatusHeader = 4,
        MonitorsHeader = 311,
        InstructionsHeader = 5,
        ShowButton = 6,
        Active = 306,
        Inactive = 304,
        ActiveFaults = 305,
        EngineSpeedDetected = 308,
        BatteryVolLow = 307,
        StopTest = 34,
        WarningInvalidApplication = 309,
        WarningInvalidArg = 310,
        ParameterColumnHeader = 312,
        ValueColumnHeader = 313,
        UnitColumnHeader = 314,
        ReadOperationFailed = 315
    }

    /// <summary>
    /// Input Arguments.
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// Start is 0 and Stop is 1 by declaration order, so reordering these swaps their values.
        /// </summary>
        Start,
        Stop,
    }

    /// <summary>
    /// Requested Arguments.
    /// </summary>
    internal enum RequestedStateArgument
    {
        /// <summary>
        /// Off is 0 and On is 1 by declaration order, which must be kept.
        /// </summary>
        Off,
        On,
    }
}
