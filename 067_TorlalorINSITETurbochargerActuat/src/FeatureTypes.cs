using System;

namespace Torlalor.INSITE.TurbochargerActuatorCompatibility
{
    /// <summary>
    /// EventArgs containing the error that occurred.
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
    /// A monitored parameter's new value, as the ECM gives it for display.
    /// </summary>
    public class DisplayUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayUpdatedEventArgs" /> class.
        /// </summary>
        /// <param name="parameterId">The parameter's id.</param>
        /// <param name="value">The parameter's display value.</param>
        public DisplayUpdatedEventArgs(string parameterId, string value)
        {
            ParameterId = parameterId;
            Value = value;
        }

        /// <summary>
        /// Gets the parameter's id.
        /// </summary>
        public string ParameterId { get; private set; }

        /// <summary>
        /// Gets the parameter's display value.
        /// </summary>
        public string Value { get; private set; }
    }

    /// <summary>
    /// One parameter of the calibration list: its display name and the value the ECM's
    /// calibration holds.
    /// </summary>
    public class CalibrationListParameterInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationListParameterInfo" /> class.
        /// </summary>
        /// <param name="displayName">The parameter's display name.</param>
        /// <param name="value">The parameter's display value.</param>
        public CalibrationListParameterInfo(string displayName, string value)
        {
            DisplayName = displayName;
            Value = value;
        }

        /// <summary>
        /// Gets the parameter's display name.
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// Gets the parameter's display value.
        /// </summary>
        public string Value { get; private set; }
    }

    /// <summary>
    /// Controller parameter ids of the feature, as strings for the data service and the monitors.
    /// The contract names none: they carry the feature's name in the sample metadata, in the
    /// part's range 0x0067nnnn.
    /// </summary>
    internal static class FeatureTokens
    {
        /// <summary>
        /// Whether the ECM blocks the actuator's rotation (0 not blocked, 1 blocked).
        /// </summary>
        public const string TCARotationBlocked = "6750209";

        // Monitored parameters, in the rows of the monitor grid
        public const string ActuatorTypeDetected = "6750210";
        public const string ActuatorPosition = "6750211";

        // The calibration list, in the rows of the calibration list grid
        public const string ActuatorTypeCalibrated = "6750212";
        public const string CompatibilityCheckEnable = "6750213";

        public static readonly string[] MonitorParameters = { TCARotationBlocked, ActuatorTypeDetected, ActuatorPosition };

        public static readonly string[] CalibrationListParameters = { ActuatorTypeCalibrated, CompatibilityCheckEnable };

        /// <summary>
        /// Monitor rates (ms).
        /// </summary>
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;

        /// <summary>
        /// Shown for a value that cannot be read.
        /// </summary>
        public const string NotAvailable = "-";
    }
}
