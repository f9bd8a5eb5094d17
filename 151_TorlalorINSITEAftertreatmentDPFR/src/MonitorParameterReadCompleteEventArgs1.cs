/*
 * Carries a parameter identifier and its value, both as strings, for an event raised when a
 * monitored parameter read completes.
 */
using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class MonitorParameterReadCompleteEventArgs1 : EventArgs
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
		/// Both arguments are stored as given, with no null or format check, and the public setters
		/// let a handler overwrite them later.
		/// </summary>
		public MonitorParameterReadCompleteEventArgs1(string parameterId, string value)
		{
			str_ParameterID = parameterId;
			str_Value = value;
		}
	}
}
