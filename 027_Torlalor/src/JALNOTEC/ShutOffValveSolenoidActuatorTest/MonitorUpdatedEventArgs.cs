using System;

namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// Event argument for Monitor updates
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Values
        /// </summary>
        private string _Values;

        /// <summary>
        /// Parameter Identifier
        /// </summary>
        private string _ParameterIdentifier;

        /// <summary>
        /// Values Property
        /// </summary>
        public string Value
        {
            // Already formatted text; the presenter shows it without parsing.
            get { return _Values; }
            set { _Values = value; }
        }

        /// <summary>
        /// Parameter Value Property
        /// </summary>
        public string ParameterId
        {
            // Used by the presenter as a localization key for the row name.
            get { return _ParameterIdentifier; }
            set { _ParameterIdentifier = value; }
        }

        /// <summary>
        /// The constructor for MonitorUpdatedEventArgs
        /// </summary>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            // Initialise fields
            this.ParameterId = parameterId;
            // No checks here, so null values reach the view unchanged.
            this.Value = value;
        }
    }
}
