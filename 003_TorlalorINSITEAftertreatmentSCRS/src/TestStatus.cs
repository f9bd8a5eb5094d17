namespace Torlalor.INSITE.AftertreatmentSCRSystemTest
{
    /// <summary>
    /// Values of the test status parameter (TestConstants.TestStatus); TestConstants.TIS_Complete
    /// is TisComplete. The values follow the SCR performance test's status enumeration.
    /// </summary>
    public enum TestStatus
    {
        Inactive,
        Active,
        TisComplete,
        ECMFaults,
        ECMProhibited,
        ClutchOrServiceBrake,
        ParkingBrake,
        Throttle,
        TransmissionInGear,
        PTO,
        OEMSensor,
        VehicleSpeed,
        RetarderRequest,
        AirHandling,
        Governor,
        EngineProtection,
        EngineWarmup,
        BedTemperatureRange = 20,
        ExhaustFlowRange,
        EngineOutNOxRange,
        DEFDosingFailure,
        AmbientConditions,
        RegenTimedOut,
        Unknown = 0xFF
    }
}
