namespace Torlalor.INSITE.VGTHysteresisTest.Helper
{
    /// <summary>
    /// The test status the ECM reports (16824380), numbered as the VGT2 hysteresis test's (019);
    /// InvalidApplicationState is the ECM's code for a request its state does not allow.
    /// </summary>
    public enum VGTHysteresisTestStatus
    {
        Inactive = 0,
        Active = 1,
        TestPassed = 2,
        TestFailed = 3,
        Error = 4,
        ECMProhibited = 5,
        CoolantTemperatureProhibited = 6,
        EngineSpeedDetected = 7,
        BatteryVoltageProhibited = 8,
        ActiveDatalinkFaults = 9,
        Unknown = 255,
        InvalidApplicationState = VGTHysteresisTestConstants.InvalidApplicationState
    }

    /// <summary>
    /// The errors the logic reports, numbered as the VGT2 hysteresis test's (019).
    /// </summary>
    public enum VGTHysteresisTestError
    {
        None = 0,
        StartOperationFailed = 15046,
        StopOperationFailed = 15047,
        FailedToReadParameterData = 48000
    }
}
