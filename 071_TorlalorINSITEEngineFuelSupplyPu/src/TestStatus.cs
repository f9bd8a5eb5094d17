namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// Represents status of the Test which is retrieved from SAEJ1939 Parameter.
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// Inactive
        /// </summary>
        Inactive = 0,

        /// <summary>
        /// Active
        /// </summary>
        Active = 1,

        /// <summary>
        /// Active Fault
        /// </summary>
        Active_Fault = 3,

        /// <summary>
        /// Engine Speed Detected
        /// </summary>
        Engine_Speed_Detected = 6,

        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 255
    }
}
