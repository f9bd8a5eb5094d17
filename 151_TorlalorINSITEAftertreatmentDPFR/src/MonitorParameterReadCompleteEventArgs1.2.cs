/*
 * Holds a parameter identifier and its value text for an event's handlers. Both strings are stored
 * as given, null included, and the public setters let a handler replace either one.
 */
using System;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class MonitorParameterReadCompleteEventArgs1 : EventArgs
	{
		private string valueText;

		private string parameterIdText;

		public string Value
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return valueText;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				valueText = value;
			}
		}

		public string ParameterId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return parameterIdText;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				parameterIdText = value;
			}
		}

		/// <summary>
		/// The identifier comes first and the value second.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MonitorParameterReadCompleteEventArgs1(string parameterId, string value)
		{
			parameterIdText = parameterId;
			valueText = value;
		}
	}
}
