/*
 * Numbered constants that name message texts, the start or stop argument of an operation, and the
 * two ways an operation run can fail.
 */
namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    // Message IDs used in the criteria (Snapshot usage in Events)
    internal enum MessageIDs
    {
        /// <summary>
        /// Only Title is numbered; each later member is one above the one before, so inserting a
        /// member shifts every value after it.
        /// </summary>
        Title = 1,
        Subtitle,
        Instructions,
        TestNotSupported,
        StatusHeader,
        MonitorsHeader,
        InstructionsHeader,
        TestStopped,
        InvalidApplicationState,
        LowTankDuringTest,
        Purging,
        Primed,
        ShowButton,
        EngineOnDuringTest,
        DoserLostPressure,
        ActiveFaultStatus,
        FailedToPriming,
        Priming,
        FailedToPrimePopup,
        LostPressurePopup,
        RetryLimitReached,
        FailedToPrimeStatus,
        LowTemperatureDuringTest,
        TimerLabel,
        TimerUnits,
        ToolName,
        WarningInvalidApplication,
        MonitorHeaderParameter,
        MonitorHeaderValue,
        MonitorHeaderUnits,
        PumpVoltageLow,
        FileHeader,
        Date,
        Time,
        CssJobId,

        /// <summary>
        /// NAtext follows CssJobId (35), so it is 36.
        /// </summary>
        NAtext
    }

    // Input Arguments for the operation interface
    internal enum OperationInputArgument
    {
        /// <summary>
        /// Stop takes 1.
        /// </summary>
        Start = 0,
        Stop
    }

    public enum RunOperationEventError
    {
        /// <summary>
        /// ReadOperationFailed takes 1.
        /// </summary>
        StartOperationFailed = 0,
        ReadOperationFailed
    }
}
