using System;

namespace Torlalor.JALNOTEC.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// Enum for the ErrorMessageID for the CNL
    /// </summary>
    public enum ErrorMessageIDs
    {
        /// <summary>
        /// Specifies no error message
        /// </summary>
        None = 0,

        /// <summary>
        /// Specifies that the CNL has failed to read the Monitoring Data
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// Specifies that the CNL has failed to read the Feature Status parameter.
        /// </summary>
        FailedToReadFeatureStatusEnum = 48001,
    }
}
