namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Status values read from the controller's Test Status Enum. Order matters because the
    /// implicit values run from 0 for Inactive to 16 for EngineWarmup.
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// Indicates STATUS_INACTIVE in Test Status Enum
        /// </summary>
        Inactive,

        /// <summary>
        /// Indicates STATUS_ACTIVE in Test Status Enum 
        /// </summary>
        Active,

        /// <summary>
        /// Indicates STATUS_TIS_COMPLETE in Test Status Enum 
        /// </summary>
        TisComplete,

        /// <summary>
        /// Indicates STATUS_ECM_FAULTS in Test Status Enum 
        /// </summary>
        ECMFaults,

        /// <summary>
        /// Indicates STATUS_ECM_PROHIBITED in Test Status Enum 
        /// </summary>        
        ECMProhibited,

        /// <summary>
        /// Indicates STATUS_CLUTCH_OR_SERVICEBREAK in Test Status Enum 
        /// </summary>
        ClutchOrServiceBreak,

        /// <summary>
        /// Indicates STATUS_PARKING_BREAK in Test Status Enum  
        /// </summary>
        ParkingBreak,

        /// <summary>
        /// Indicates STATUS_TROTTLE in Test Status Enum 
        /// </summary>        
        Throttle,

        /// <summary>
        /// Indicates STATUS_TRANSMISSION_IN_GEAR in Test Status Enum 
        /// </summary>
        TransmissionInGear,

        /// <summary>
        /// Indicates STATUS_PTO in Test Status Enum  
        /// </summary>
        PTO,

        /// <summary>
        /// Indicates STATUS_OEM_SENSOR in Test Status Enum  
        /// </summary>
        OEMSensor,

        /// <summary>
        /// Indicates STATUS_VEHICLE_SPEED in Test Status Enum 
        /// </summary>        
        VehicleSpeed,

        /// <summary>
        /// Indicates STATUS_RETARDER_REQUEST in Test Status Enum 
        /// </summary>
        RetarderRequest,

        /// <summary>
        /// Indicates STATUS_AIR_HANDLING in Test Status Enum 
        /// </summary>
        AirHandling,

        /// <summary>
        /// Indicates STATUS_GOVERNOR in Test Status Enum 
        /// </summary>
        Governor,

        /// <summary>
        /// Indicates STATUS_ENGINE_PROTECTION in Test Status Enum 
        /// </summary>
        EngineProtection,

        /// <summary>
        /// Indicates STATUS_ENGINE_WARMUP in Test Status Enum 
        /// </summary>
        EngineWarmup,

        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0xff
    }
}
