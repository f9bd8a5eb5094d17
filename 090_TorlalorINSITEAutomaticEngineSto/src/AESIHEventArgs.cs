using System;

namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory
{
    /// <summary>
    /// An error of the feature: a value it could not read.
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
    /// An operation of the feature the ECM did not take.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error)
        {
            Error = error;
        }

        public RunOperationEventError Error { get; private set; }
    }

    /// <summary>
    /// A monitored parameter's new display value.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            ParameterId = parameterId;
            Value = value;
        }

        public string ParameterId { get; private set; }

        public string Value { get; private set; }
    }

    /// <summary>
    /// A parameter as the page shows it: its name and unit from the metadata and its value as
    /// the ECM gives it.
    /// </summary>
    public class ParameterDisplayInfo
    {
        public string DisplayName { get; set; }

        public string Unit { get; set; }

        public string ValueText { get; set; }
    }

    /// <summary>
    /// One record of the external devices' short term inhibit log: the device and how often it
    /// inhibited the automatic engine stop.
    /// </summary>
    public class AESIHLogParameter
    {
        public string Device { get; set; }

        public string Count { get; set; }
    }
}
