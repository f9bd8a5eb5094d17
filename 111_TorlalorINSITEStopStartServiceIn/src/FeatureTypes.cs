using System;

namespace Torlalor.INSITE.StopStartServiceInhibit
{
    /// <summary>
    /// EventArgs containing the error that occurred in the feature.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorOccurredEventArgs" /> class.
        /// </summary>
        /// <param name="error">The error.</param>
        public ErrorOccurredEventArgs(FeatureError error)
        {
            Error = error;
        }

        /// <summary>
        /// Gets the error that occurred.
        /// </summary>
        public FeatureError Error { get; private set; }
    }

    /// <summary>
    /// EventArgs containing the run operation (start or stop) that failed.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RunOperationEventArgs" /> class.
        /// </summary>
        /// <param name="error">The operation that failed.</param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            Error = error;
        }

        /// <summary>
        /// Gets the operation that failed.
        /// </summary>
        public RunOperationEventError Error { get; private set; }
    }

    /// <summary>
    /// EventArgs containing a monitored parameter and its new value.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MonitorUpdatedEventArgs" /> class.
        /// </summary>
        /// <param name="parameterId">The monitored parameter's id.</param>
        /// <param name="value">Its value, as text.</param>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            ParameterId = parameterId;
            Value = value;
        }

        /// <summary>
        /// Gets the monitored parameter's id.
        /// </summary>
        public string ParameterId { get; private set; }

        /// <summary>
        /// Gets the parameter's value, as text.
        /// </summary>
        public string Value { get; private set; }
    }

    /// <summary>
    /// A parameter's display name and units, from the metadata.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterDisplayInfo" /> struct.
        /// </summary>
        /// <param name="displayName">The parameter's display name.</param>
        /// <param name="displayUnits">The units of its value.</param>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            DisplayName = displayName;
            DisplayUnits = displayUnits;
        }

        /// <summary>
        /// Gets the parameter's display name.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Gets the units of the parameter's value.
        /// </summary>
        public string DisplayUnits { get; }
    }

    /// <summary>
    /// Controller parameter ids and the operation of the feature. The contract names none: they
    /// carry the feature's name in the sample metadata, in the part's range 0x0111nnnn.
    /// </summary>
    internal static class FeatureTokens
    {
        /// <summary>
        /// The inhibit's status: a FeatureStatus number.
        /// </summary>
        public const string Status = "17891329";

        /// <summary>
        /// The operation that starts (test state 0) or stops (1) the inhibit.
        /// </summary>
        public const int Operation = 0x01110002;

        public const int TestState = 16788037;
        public const int Start = 0;
        public const int Stop = 1;

        /// <summary>
        /// The exit code of an operation the ECM took.
        /// </summary>
        public const int OperationSuccess = 0;

        /// <summary>
        /// The status is read once a second.
        /// </summary>
        public const int MonitorUpdateRate = 1000;

        /// <summary>
        /// The monitor grid's row of the status, under the header row.
        /// </summary>
        public const int StatusRow = 1;

        /// <summary>
        /// Shown for a value that cannot be read.
        /// </summary>
        public const string NotAvailable = "-";
    }
}
