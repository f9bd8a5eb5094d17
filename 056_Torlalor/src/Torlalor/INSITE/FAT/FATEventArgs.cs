using System;

namespace Torlalor.INSITE.FAT
{
    /// <summary>
    /// What the configured test sequence reports through StatusUpdated.
    /// </summary>
    public enum FATStatus
    {
        /// <summary>The sequence runs.</summary>
        Running,

        /// <summary>A stage's condition does not hold when the stage begins.</summary>
        ConditionNotMet,

        /// <summary>A stage's advance conditions did not hold within its time-out.</summary>
        StageTimedOut,

        /// <summary>A setting could not be written to the ECM.</summary>
        WriteFailed,

        /// <summary>A parameter could not be read from the ECM.</summary>
        ReadFailed,

        /// <summary>A value read lies outside its pass/fail limits.</summary>
        OutOfLimits,

        /// <summary>A fault the product's configuration lists is active.</summary>
        FaultActive,

        /// <summary>The configuration holds no product or limits for the ECM.</summary>
        ProductNotConfigured
    }

    /// <summary>
    /// The ECM connection was lost while the test sequence ran.
    /// </summary>
    public class FATCommunicationLossEventArgs : EventArgs
    {
        public FATCommunicationLossEventArgs(string connectionId)
        {
            this.ConnectionId = connectionId;
        }

        public string ConnectionId { get; private set; }
    }

    /// <summary>
    /// The share of the test sequence completed, in percent.
    /// </summary>
    public class FATPercentageUpdatedEventArgs : EventArgs
    {
        public FATPercentageUpdatedEventArgs(int percentValue)
        {
            this.PercentValue = percentValue;
        }

        public int PercentValue { get; private set; }
    }

    /// <summary>
    /// A read the model could not make.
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
    /// A monitored parameter's new display value.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(int parameterId, string value)
        {
            this.ParameterId = parameterId;
            this.Value = value;
        }

        public int ParameterId { get; private set; }

        public string Value { get; private set; }
    }

    /// <summary>
    /// A parameter's display name, value and unit.
    /// </summary>
    public class ParameterDisplayInfo
    {
        public string DisplayName { get; set; }

        public string ValueText { get; set; }

        public string Unit { get; set; }
    }
}
