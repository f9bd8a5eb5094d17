namespace Torlalor.INSITE.SingleBankCutoutTest
{
    /// <summary>
    /// Specifies the status of the single bank cutout test
    /// </summary>
    public enum SingleBankCutoutTestStatus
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
        /// Prohibited due to Service Maintenance required; PIL079.
        /// </summary>
        Prohibited = 2,

        /// <summary>
        /// Prohibited due to Load
        /// </summary>
        Prohibited_Load = 3,

        /// <summary>
        /// Not Supported PIL046
        /// </summary>
        NotSupported = 4,

        /// <summary>
        /// Test prohibited due to invalid Application State
        /// </summary>
        InvalidApplicationState = 5,

        /// <summary>
        /// Test prohibited due to Fan Control Enable State
        /// </summary>
        FnPDisable = 6,

        /// <summary>
        /// Unknown State
        /// </summary>
        UnKnown = 7,

        /// <summary>
        /// Test Stopped by Technician
        /// </summary>
        TestStop = 8,
    }
}
