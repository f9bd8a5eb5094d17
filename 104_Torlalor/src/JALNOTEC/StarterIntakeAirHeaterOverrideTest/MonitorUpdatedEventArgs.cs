namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    using System;

    /// <summary>
    /// Defines the <see cref="MonitorUpdatedEventArgs" />
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are strings; the ID matches the keys of the monitor grid dictionary and the
        /// value is shown as given, with no numeric parsing.
        /// </summary>
        private string m_ParameterId;
        private string m_Value;

        /// <summary>
        /// Gets or sets the Value
        /// </summary>
        public string Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }
        /// <summary>
        /// Gets or sets the ParameterId
        /// </summary>
        public string ParameterId
        {
            get
            {
                return m_ParameterId;
            }
            set
            {
                m_ParameterId = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MonitorUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="parameterId">The parameterId<see cref="string"/></param>
        /// <param name="value">The value<see cref="string"/></param>
        public MonitorUpdatedEventArgs(String parameterId, String value)
        {
            ParameterId = parameterId;
            Value = value;
        }
    }
}
