using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Represents the result of a TemplateWrite call.
    /// </summary>
    [ComVisible(true)]
    [Guid("B5D78A53-065D-4324-9BC6-9F990884D5D6")]
    public enum TemplateTransferResult
    {
        /// <summary>
        /// Specifies that the transfer succeeded; use GetTemplateTransferStatus to check the progress and result of a template transfer.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Specifies that the template could not be written.
        /// </summary>
        TemplateNotWriteable = 1,

        /// <summary>
        /// Specifies that the ECU is not in its application application software and would not be able to receive the template.
        /// </summary>
        ECUNotInApplication = 2,

        /// <summary>
        /// Specifies that the template could not be loaded.
        /// </summary>
        TemplateLoadFailure = 3,

        /// <summary>
        /// Specifies that the transfer failed for an unknown reason.
        /// </summary>
        UnknownFailure = 4,

        /// <summary>
        /// Specifies that an Engine speed was detected, and the transfer was cancelled for safety. Used for VIMUX Write EFC.
        /// </summary>
        EngineSpeedDetected = 5,

        /// <summary>
        /// Specifies that the transfer was manually interrupted and canceled.
        /// </summary>
        Interrupted = 6,

        /// <summary>No transfer result yet.</summary>
        None = 7
    }
}
