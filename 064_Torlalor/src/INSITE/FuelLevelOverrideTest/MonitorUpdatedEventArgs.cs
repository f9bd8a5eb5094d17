using System;

namespace Torlalor.INSITE.FuelLevelOverrideTest
{
    /// <summary>
    /// Arguments for the Fuel Level Override test Monitor Updated event.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            // Both strings are stored as given. MonitorUpdate uses ParameterId as a dictionary
            // key, so a null ID would throw there.
            ParameterId = parameterId;
            Value = value;
        }

        /// <summary>
        /// The monitor parameter value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The ID of the parameter being monitored.
        /// </summary>
        public string ParameterId { get; set; }
    }

    /// <summary>
    /// Holds parameter display information.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        /// <summary>
        /// The fields are private and have only getters, so a value can only be set through the
        /// constructor. The default struct leaves both names null.
        /// </summary>
        private string displayName;
        private string displayUnits;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterDisplayInfo"/> struct.
        /// </summary>
        /// <param name="displayName">The parameter display name.</param>
        /// <param name="displayUnits">The parameter display units.</param>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnits = displayUnits;
        }

        /// <summary>
        /// Gets the parameter display name.
        /// </summary>
        public string DisplayName
        {
            get { return this.displayName; }
        }

        /// <summary>
        /// Gets the parameter display units.
        /// </summary>
        public string DisplayUnit
        {
            // DisplayUnit returns the displayUnits field; the property and the field are named
            // differently.
            get { return this.displayUnits; }
        }
    }
}
