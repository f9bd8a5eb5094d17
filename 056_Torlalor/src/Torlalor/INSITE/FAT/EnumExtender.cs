using System;

namespace Torlalor.INSITE.FAT
{
    /// <summary>
    /// The possible button statuses
    /// </summary>
    public enum ButtonStatus
    {/// <summary>
        /// Start Button.
        /// </summary>
        Start,

        /// <summary>
        /// Stop Button.
        /// </summary>
        Stop,
    }

    /// <summary>
    /// Errors raised when a run operation fails to start or stop.
    /// </summary>
    public enum RunOperationEventError : int
    {
        //Failed to Start Run Operation

        StartOperationFailed,

        //Failed to Stop Run Operation

        StopOperationFailed
    }
    /// <summary>
    /// feature errors.
    /// </summary>
    public enum FeatureError
    {
        /// <summary>
        /// No error; this is 0, while the error codes that follow begin at 48000 and
        /// FailedToReadFeatureStatusEnum is 48001.
        /// </summary>
        None,

        /// <summary>
        /// Failed To Read Parameter.
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// Failed To Read Feature Status Enum.
        /// </summary>
        FailedToReadFeatureStatusEnum
    }
}
