using System;

namespace Torlalor.INSITE.PrelubeControl
{
    /// <summary>
    /// Event arguments indicating that an parameter status has updated.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        #region Private Fields

        /// <summary>
        /// private member for _value
        /// </summary>
        private string value = string.Empty;
        /// <summary>
        /// private member for _parameterId
        /// </summary>
        private string parameterId = string.Empty;

        #endregion

        /// <summary>
        /// Constructs a new set of MonitorUpdated event arguments
        /// </summary>
        /// <param name="parameterId">id of the updated parameter</param>
        /// <param name="value">updated value</param>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            // A null argument replaces the empty-string defaults, so Value can be null when the
            // caller passes null.
            this.Value = value;
            // A null ParameterId likewise overrides the empty-string default.
            this.ParameterId = parameterId;
        }

        /// <summary>
        /// Gets and Sets Value value
        /// </summary>
        public string Value
        {
            get { return this.value; }
            private set { this.value = value; }
        }

        /// <summary>
        /// Gets and Sets the kind of update: 0 the value the ECM reports, 1 no value could be
        /// read
        /// </summary>
        public int UpdateType { get; set; }

        /// <summary>
        /// Gets and Sets ParameterId value
        /// </summary>
        public string ParameterId
        {
            get { return this.parameterId; }
            private set { this.parameterId = value; }
        }
    }
}
