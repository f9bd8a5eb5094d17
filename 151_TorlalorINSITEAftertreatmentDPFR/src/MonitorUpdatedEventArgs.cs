/*
 * Pairs a parameter identifier with its new value as strings for a monitor-update event. It has
 * the same shape as the read-complete arguments but is a separate type.
 */
using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class MonitorUpdatedEventArgs : EventArgs
	{
		private string str_ParameterID;

		private string str_Value;

		public string Value
		{
			get
			{
				return str_Value;
			}
			set
			{
				str_Value = value;
			}
		}

		public string ParameterId
		{
			get
			{
				return str_ParameterID;
			}
			set
			{
				str_ParameterID = value;
			}
		}

		/// <summary>
		/// Arguments are stored unchanged, so empty or null strings reach subscribers as they were
		/// passed.
		/// </summary>
		public MonitorUpdatedEventArgs(string parameterId, string value)
		{
			str_ParameterID = parameterId;
			str_Value = value;
		}
	}
}
