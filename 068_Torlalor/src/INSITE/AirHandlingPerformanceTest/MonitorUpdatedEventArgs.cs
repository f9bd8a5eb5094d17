/*
 * Event payload pairing a parameter identifier with its latest value, both held as text.
 */
using System;

namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
	public class MonitorUpdatedEventArgs : EventArgs
	{
		private string _value;

		private string _parameterId;

		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		public string ParameterId
		{
			get
			{
				return _parameterId;
			}
			set
			{
				_parameterId = value;
			}
		}

		/// <summary>
		/// Only value is checked for null; parameterId is stored as given, null included.
		/// </summary>
		public MonitorUpdatedEventArgs(string parameterId, string value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			Value = value;
			ParameterId = parameterId;
		}
	}
}
