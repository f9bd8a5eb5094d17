namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System;

    /// <summary>
    /// This class holds the data for the monitor that needs to be updated..
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Backing field for parameterId.
        /// </summary>
        private string parameterId;

        /// <summary>
        /// Backing field for Value.
        /// </summary>
        private string value;

        /// <summary>
        /// Initializes a new instance of the <see cref="MonitorUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="parameterId">parameter id.</param>
        /// <param name="value">parameter value.</param>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            // Both strings are stored as given, and the presenter passes them unchanged to
            // view.UpdateMonitorValue. The setters are public, so a change made by one handler is
            // seen by the handlers after it.
            this.value = value;
            this.parameterId = parameterId;
        }

        /// <summary>
        /// Gets the Monitor value.
        /// </summary>
        public string Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Gets the parameter id.
        /// </summary>
        public string ParameterId
        {
            get
            {
                return this.parameterId;
            }

            set
            {
                this.parameterId = value;
            }
        }
    }
}
