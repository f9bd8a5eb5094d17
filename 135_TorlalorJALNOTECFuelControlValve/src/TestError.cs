using System;

namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// Refer to documentation for troubleshooting information
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// Error to be used when not in an error state
        /// </summary>
        None = 0,
        /// <summary>
        /// Failed to read the PARAMETER_LIST_... (sae index, pgn, or spn) parameter data.
        /// </summary>
        FailedToReadParameterData = 48000,
        /// <summary>
        /// failed to read the Test Status Enum parameter from the ECM.
        /// </summary>
        FailedToReadTestStatusEnum = 48001,
        /// <summary>
        /// failed to stop the test operation.
        /// </summary>
        StopOperationFailed = 15047
    }
}
