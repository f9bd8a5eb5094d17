using System;

namespace Torlalor.INSITE.ASCRCatalystColdSoakOverride
{
    /// <summary>
    /// Carries the status the ECM reports for the feature.
    /// </summary>
    public class FeatureStatusUpdatedEventArgs : EventArgs
    {
        public FeatureStatusUpdatedEventArgs(FeatureStatus status)
        {
            this.Status = status;
        }

        public FeatureStatus Status { get; private set; }
    }

    /// <summary>
    /// Carries the error code of a read that failed.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(FeatureError error)
        {
            this.Error = error;
        }

        public FeatureError Error { get; private set; }
    }

    /// <summary>
    /// Carries which of the two run operations failed.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error)
        {
            this.Error = error;
        }

        public RunOperationEventError Error { get; private set; }
    }

    /// <summary>
    /// Carries a monitored parameter's new display value.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            this.ParameterId = parameterId;
            this.Value = value;
        }

        public string ParameterId { get; private set; }

        public string Value { get; private set; }
    }

    /// <summary>
    /// What the monitor grid shows of a parameter besides its value: its display name and unit,
    /// as the metadata gives them.
    /// </summary>
    public class ParameterDisplayInfo
    {
        public string DisplayName { get; set; }

        public string Unit { get; set; }
    }
}
