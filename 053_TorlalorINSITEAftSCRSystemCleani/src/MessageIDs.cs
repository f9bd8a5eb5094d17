namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Identifiers for display text; the numbers are keys, so existing values must not change.
    /// </summary>
    internal enum MessageIDs
    {
        None = 0,

        // Title Message
        Title = 1,

        // Subtitle Message
        Subtitle = 2,

        // Instruction Message
        Instructions = 3,

        //Test is not supported message
        TestNotSupported = 4,

        StatusHeader = 5,
        MonitorsHeader = 6,
        InstructionsHeader = 7,

        // Start button label
        ShowButton = 8,

        // For status area

        Active = 9,
        Inactive = 10,
        TISComplete = 11,
        ECMFaults = 12,
        ECMProhibited=13,
        ClutchOrServiceBreak = 14,
        ParkingBrake = 15,
        Throttle = 16,
        TransmissionInGear = 17,
        PTO = 18,
        OEMSensor = 19,
        VehicleSpeed = 20,
        RetarderRequest = 21,
        AirHandling = 22,
        Governor = 23,
        EngineProtection = 24,
        EngineWarmup = 25,
        /// <summary>
        /// Has no matching TestStatus member.
        /// </summary>
        EngineOperModeNotSupported = 26,  //ECM does not support EngineMode

        //Warning message
        StartWarning = 30,

        //WarningHeader
        WarningHeader = 31,

        //Caution message
        CautionMeassage = 32,

        //CautionMessageHeader
        CautionMeassageHeader=33,

        StopTest = 34,

        WarningInvalidApplication = 35,

        ReadOperationFailed =36,

        //For Monitor Grid
        MonitorHeaderName = 37,
        MonitorHeaderValue=38,
        MonitorHeaderUnits=39
    }
}
