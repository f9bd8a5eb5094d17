using System;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// Class containing the event args of monitor update.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// from where the Event is triggered
        /// </summary>
        private string _parameterid;
        /// <summary>
        /// value of the event args
        /// </summary>
        private string _value;

        /// <summary>
        /// Property for storing and retrieving the value
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
		/// <summary>
        /// Property for storing and retrieving parameter id
        /// </summary>
        public string ParameterId
        {
            // Compared against TestTokens string ids in the presenter, so ids must match those
            // exact digits.
            get { return _parameterid; }
            set { _parameterid = value; }
        }
        
        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="parameterId"></param>
        /// <param name="value"></param>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            // Both values are stored as given; the presenter ignores updates whose id is null or
            // empty.
            this._parameterid = parameterId;
            // Value is passed into a format string as text; no parsing or unit conversion happens
            // here.
            this._value = value;   
        }
    }
}
