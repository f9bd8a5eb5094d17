using System;

namespace Torlalor.JALNOTEC.KnockCountReset
{
    /// <summary>
    /// Enum type for KnockCountReset error types.
    /// </summary>
    public enum FeatureError
    {
        /// <summary>
        /// Zero means no error, so it works as the default value.
        /// </summary>
        None = 0,

        /// <summary>
        /// Raised while preparing the offline grid before a reset is written.
        /// </summary>
        PrepareOfflineGridBeforeReset = 40414,
        /// <summary>
        /// Raised while preparing the offline grid after a reset is written.
        /// </summary>
        PrepareOfflineGridAfterReset = 40415,

        /// <summary>
        /// Failed to write the reset parameter
        /// </summary>
        FailedToWriteResetParameter = 5201,

        /// <summary>
        /// These codes are sparse rather than sequential, so keep them unchanged because reported
        /// errors may be matched by number.
        /// </summary>
        FailedToReadParameter = 40400,

        FailedToAddParameterToMonitorService = 40403,

        BaseUnLoadFailed = 40405,

        ErrorWhileStoppingMonitor = 40406,

        ErrorWhileStartMonitor = 40407,
        // Failed to Unsubscribe events
        FailedToUnSubscribeEvents = 40410,

        FailedToGetHelper = 40411,

        FailedToReadParameterData = 48000,

        /// <summary>
        /// Raised when the knock count reset fails.
        /// </summary>
        ResetKnockCount = 40416,

        /// <summary>
        /// Raised by the FlexGrid helper.
        /// </summary>
        FlexgridHelper = 40419,
    }
}
