using System;

namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    ///<summary>
    ///	Enum for the various test statuses.
    /// Maintaining HEX and Decimal equivalent of the values as defined in VP
    ///</summary>
    public enum TestStatus
    {
        ///<summary>
        /// the Test is not running
        ///</summary>
        NotRunning = 0,
        ///<summary>
        /// The Test is running
        ///</summary>
        Running = 1,
        /// <summary>
        /// Faults registered
        /// </summary>
        ECMFaults = 3,
        /// <summary>
        /// Engine not running
        /// </summary>
        EngineNotRunning = 4,
        /// <summary>
        /// Clutch/Service brake
        /// </summary>
        ClutchorBrake = 5,
        /// <summary>
        /// Test timed out
        /// </summary>
        TestTimedOut = 0x06,
        /// <summary>
        /// Throttle
        /// </summary>
        Throttle = 0x07,
        /// <summary>
        /// Transmission
        /// </summary>
        Transmission = 0x08,
        /// <summary>
        /// PTO
        /// </summary>
        PTO = 0x09,
        /// <summary>
        /// Vehicle speed
        /// </summary>
        VehicleSpeed = 11,
        /// <summary>
        /// Retarder
        /// </summary>
        RetarderRequest = 12,
        /// <summary>
        /// Fuel/Air Handling
        /// </summary>
        AirHandling = 13,
        /// <summary>
        /// Governor
        /// </summary>
        Governor = 14,
        /// <summary>
        /// Engine protection
        /// </summary>
        EngineProtection = 15,
        /// <summary>
        /// Engine warmup
        /// </summary>
        EngineWarmup = 16,
        /// <summary>
        /// Ambient temperature
        /// </summary>
        AmbientTemperature = 17,
        /// <summary>
        /// Parking brake
        /// </summary>
        ParkingBrake = 18,
        /// <summary>
        /// Exhaust flow not detected
        /// </summary>
        ExhaustFlow = 21,       //0x0015
        /// <summary>
        /// Test pass
        /// </summary>
        TestPass = 22,
        /// <summary>
        /// Test fail
        /// </summary>
        TestFail = 23,
        /// <summary>
        /// Dosing is active
        /// </summary>
        DosingActive = 24,
        /// <summary>
        /// Regeneration timeout
        /// </summary>
        RegenTimedOut = 25,
        /// <summary>
        /// Ambient temperature low
        /// </summary>
        LowTemperature = 26,
        /// <summary>
        /// Mass flow
        /// </summary>
        MassFlow = 37,
        /// <summary>
        /// Dosing error
        /// </summary>
        DosingError = 38,
        /// <summary>
        /// Datalink lost
        /// </summary>
        DatalinkLost = 44,
        ///<summary>
        /// Test initiated
        ///</summary>
        Initiated = 99,
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0xFF,
    }
}
