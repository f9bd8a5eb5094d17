using System;

namespace Torlalor.INSITE.AftertreatmentSCRSystemTest
{
    /// <summary>
    /// Monitor updated event arguments class.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        private string m_value;
        private string m_parameterId;

        /// <summary>
        /// Gets or sets the monitor value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value
        {
            // Value is settable, so a handler can change what later handlers of the same event
            // receive.
            get { return m_value; }
            set { m_value = value; }
        }


        /// <summary>
        /// Gets or sets the monitor parameter ID.
        /// </summary>
        /// <value>
        /// The parameter ID.
        /// </value>
        public string ParameterId
        {
            get { return m_parameterId; }
            set { m_parameterId = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MonitorUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="parameterId">The monitor parameter ID.</param>
        /// <param name="value">The monitor value.</param>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            // The constructor takes parameterId first, then value. Both are strings, so swapped
            // arguments still compile.
            m_parameterId = parameterId;
            m_value = value;
        }
    }
}
