/*
 * Passes a parameter identifier and its updated value text to the handlers of an update event.
 * Nothing is checked or converted, so empty or null strings reach the handler unchanged, and
 * either field may be reassigned later.
 */
using System;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class MonitorUpdatedEventArgs : EventArgs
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
		/// The order is identifier, then value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MonitorUpdatedEventArgs(string parameterId, string value)
		{
			parameterIdText = parameterId;
			valueText = value;
		}
	}
}
