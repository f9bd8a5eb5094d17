using System;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.SingleBankCutoutTest
{
    /// <summary>
    /// Event args for a monitor updated event.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// The ID of the updated parameter.
        /// </summary>
        private string parameterId;

        /// <summary>
        /// The value of the updated parameter.
        /// </summary>
        private string value;

        /// <summary>
        /// Initializes a new instance of the MonitorUpdatedEventArgs class.
        /// </summary>
        /// <param name="parameterId">The ID of the updated parameter.</param>
        /// <param name="value">The value of the updated parameter.</param>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            // Both arguments are stored as given, with no check, so null or empty strings pass
            // through to listeners unchanged.
            this.parameterId = parameterId;
            this.value = value;
        }

        /// <summary>
        /// Gets or sets the value of the updated parameter.
        /// </summary>
        public string Value
        {
            get { return this.value; }
            // Inside this setter the bare name is the incoming value, so this.value is needed to
            // reach the field. Any listener can overwrite it, and later listeners of the same
            // event see the change.
            set { this.value = value; }
        }

        /// <summary>
        /// Gets or sets the ID of the updated parameter.
        /// </summary>
        public string ParameterId
        {
            get { return this.parameterId; }
            // Like Value, this can be reassigned by any listener.
            set { this.parameterId = value; }
        }
    }
}
