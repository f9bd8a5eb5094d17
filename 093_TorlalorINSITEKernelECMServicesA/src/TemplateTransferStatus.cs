using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Enum listing the possible transfer statuses that an ECU can report to ECM Services.
    /// </summary>
    [Guid("04EDB756-D934-4DC8-B88F-CB74A56FA194")]
    [ComVisible(true)]
    public enum TemplateTransferStatus
    {
        /// <summary>
        /// Specifies that the transfer is still in progress.
        /// </summary>
        InProgress = 1,

        /// <summary>
        /// Specifies that the transfer succeeded.
        /// </summary>
        Succeeded = 2,

        /// <summary>
        /// Specifies that the transfer failed.
        /// </summary>
        Failed = 3
    }
}
