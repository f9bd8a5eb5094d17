using System;

namespace Torlalor.INSITE.DutyCycleMonitorVer1
{
    /// <summary>
    /// The feature's errors; numbers other than None are feature error codes.
    /// </summary>
    public enum FeatureError
    {
        None = 0,
        FailedToReadParameterData = 48000,
        ResetMapDataFailed = 48001
    }

    /// <summary>
    /// Why a map (DM02) reset did not take place.
    /// </summary>
    public enum ResetMapErrorType
    {
        None = 0,
        ConnectionLost,
        ResetFailed
    }

    /// <summary>
    /// Carries the feature's error to the page.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(FeatureError error)
        {
            Error = error;
        }

        public FeatureError Error { get; private set; }
    }

    /// <summary>
    /// A parameter's name and unit as the metadata gives them.
    /// </summary>
    public class ParameterDisplayInfo
    {
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            DisplayName = displayName;
            DisplayUnits = displayUnits;
        }

        public string DisplayName { get; private set; }

        public string DisplayUnits { get; private set; }
    }
}
