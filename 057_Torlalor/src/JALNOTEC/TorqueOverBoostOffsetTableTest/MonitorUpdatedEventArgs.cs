using System;

namespace Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest
{
	/// <summary>
	/// Event arguments for monitored data updates so subscribers can do something when that data is updated.
	/// </summary>
	public class MonitorUpdatedEventArgs : EventArgs
	{
		/// <summary>
		/// The value is kept as raw text, and subscribers parse it according to the parameter.
		/// </summary>
		private string m_value;

		/// <summary>
		/// Gets the value associated with this monitored data update.
		/// </summary>
		public string Value
		{
            get { return m_value; }
            set { m_value = value; }
		}

        /// <summary>
        /// Compared against the string codes in TestTokens to route each update.
        /// </summary>
        private string m_parameterId;

		/// <summary>
		/// Gets the parameter ID associated with this monitored data update.
		/// </summary>
		public string ParameterId
		{
            get { return m_parameterId; }
            set { m_parameterId = value; }
		}
        
		/// <summary>
		/// The parameter ID comes first. Swapping the two strings still compiles, so the order
		/// matters.
		/// </summary>
		public MonitorUpdatedEventArgs(string parameterId, string value)
		{
			ParameterId = parameterId;
			Value = value;
		}
	}
}
