using System;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    /// Event argument class that carries an updated monitor value.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Both the id and the value travel as strings. Nothing is parsed or checked here, so a
        /// null value passes through unchanged and the receiver must handle it.
        /// </summary>
        private string _parameterId;
        private string _value;

        /// <summary>
        /// Gets or sets the Value.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Gets or sets the Parameter Id.
        /// </summary>
        public string ParameterId
        {
            get { return _parameterId; }
            set { _parameterId = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MonitorUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="parameterId">The Parameter ID</param>
        /// <param name="value">The value</param>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            // Order of storing does not matter; each argument maps to its own field.
            _parameterId = parameterId;
            _value = value;

            return;
        }
    }
}
