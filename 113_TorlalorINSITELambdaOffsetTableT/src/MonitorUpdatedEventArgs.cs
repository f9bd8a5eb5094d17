/*
 * Event data pairing a parameter id with its new value, both as strings; both properties stay
 * writable, so every handler sharing the instance sees any change.
 */
using System;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
	public class MonitorUpdatedEventArgs : EventArgs
	{
		private string _value;

		private string _parameterId;

		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public string ParameterId
		{
			get { return _parameterId; }
			set { _parameterId = value; }
		}

		public MonitorUpdatedEventArgs(string parameterId, string value)
		{
			_parameterId = parameterId;
			_value = value;
		}
	}
}
