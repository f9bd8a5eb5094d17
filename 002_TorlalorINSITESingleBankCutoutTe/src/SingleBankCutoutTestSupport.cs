using System;

namespace Torlalor.INSITE.SingleBankCutoutTest
{
    /// <summary>
    /// Specifies the status of the Single Bank Cutout Test Support PIL.
    /// </summary>
    public enum SingleBankCutoutTestSupport
    {
        /// <summary>
        /// Function is not supported
        /// </summary>
        NotSupported = 0,

        /// <summary>
        /// Function is supported and Fan control Enable
        /// </summary>
        SupportedEnable = 1,

        /// <summary>
        /// Function is supported and Fan control disable
        /// </summary>
        SupportedDisable = 2,
    }
}
