using System.Linq;

namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    /// Enumeration that contains the MessageIDs of all the messages used in the Virtual Test.
    /// </summary>
    /// <remarks>
    /// Using this prevents from having to use references when using a messageID.
    /// This enumeration will include the message IDs of all the messages used in the Virtual Test.
    /// When adding a new message to the repository, the MessageID associated with the new message
    /// will be placed in this Enumeration.
    /// </remarks>
    internal enum MessageIDs
    {
        /// <summary>
        /// Each later member takes the previous value plus one, so Subtitle is 1326 and ShowButton
        /// is 1360. Inserting or reordering a member here shifts every ID after it.
        /// </summary>
        Title = 1325,
        Subtitle,
        Instructions,
        INVALID_ARG,
        ExhaustFlow,
        RegenTimedOut,
        ECMFaults,
        AmbientTemperature,
        TestTimedOut,
        DosingActive,
        ParkingBrake,
        TestFail,
        NotRunning,
        RetarderRequest,
        AirHandling,
        ClutchorBrake,
        Transmission,
        DatalinkLost,
        Initiated,
        EngineNotRunning,
        LowTemperature,
        VehicleSpeed,
        EngineProtection,
        EngineWarmup,
        TestPass,
        Throttle,
        PTO,
        MassFlow,
        Running,
        Governor,
        DosingError,
        Date,
        Time,
        StatusHeader,
        InstructionsHeader,
        ShowButton,
        /// <summary>
        /// Explicit value that breaks the sequence. The next member, CSSJobID, starts a new run at
        /// 1362 and NA_Text follows as 1363.
        /// </summary>
        WarningInvalidApplication = 35,
        CSSJobID = 1362,
        NA_Text
    }
}
