using System;

namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{
    /// <summary>
    /// Event arguments for monitor updated event.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        private string parameterID;
        private string value;

        /// <summary>
        /// Gets the value for the parameter.
        /// </summary>
        public string Value
        {
            get { return value; }
            private set
            {
                // The guard only avoids a redundant assignment; the setter is private, so the
                // value is fixed after construction.
                if (this.value != value)
                {
                    this.value = value;
                }
            }
        }

        /// <summary>
        /// Gets the parameter ID of the monitor.
        /// </summary>
        public string ParameterId
        {
            get { return parameterID; }
            private set
            {
                if (parameterID != value)
                {
                    parameterID = value;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the MonitorUpdatedEventArgs class.
        /// </summary>
        /// <param name="parameterId">The parameter ID of the monitor.</param>
        /// <param name="value">The current value for the parameter.</param>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            // Both values are stored as given, with no null or empty check; handlers must cope
            // with either being null.
            ParameterId = parameterId;
            Value = value;
        }

    }
}
