using System;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    //
    // Event arguments for events raised when a monitoring parameter is updated.
    //
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are assigned only in the constructor, so the pair stays as it was when the
        /// event was raised.
        /// </summary>
        private String m_value;
        private String m_parameterId;

        /// <summary>
        /// Raw value of the monitored parameter.
        /// </summary>
        public String Value
        {
            get
            {
                return this.m_value;
            }
            private set
            {
            }
        }

        /// <summary>
        /// ECM ID of the monitored parameter.
        /// </summary>
        public String ParameterId
        {
            get
            {
                return this.m_parameterId;
            }
            private set
            {
            }
        }

        /// <summary>
        /// The value; DBNull when the module could not supply it (an empty value).
        /// </summary>
        public object ParameterValue
        {
            get
            {
                return String.IsNullOrEmpty(this.m_value) ? (object)DBNull.Value : this.m_value;
            }
        }

        /// <summary>
        /// Sets up the arg passed with the event with the parameter ID and its value.
        /// </summary>
        public MonitorUpdatedEventArgs(String parameterId, String value)
        {
            // The constructor takes the ID first and the value second, though the fields are
            // assigned the other way round; swapping arguments at a call site would not be caught
            // because both are strings.
            this.m_value = value;
            this.m_parameterId = parameterId;
        }
    }
}
