/*
 * Pairs a parameter identifier with its updated value, both held as plain strings with no parsing
 * or checking.
 */
using System;

namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
	public class MonitorUpdatedEventArgs : EventArgs
	{
		private string m_value;

		private string m_parameterGuid;

		public string Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
			}
		}

		/// <summary>
		/// Backed by m_parameterGuid.
		/// </summary>
		public string ParameterId
		{
			get
			{
				return m_parameterGuid;
			}
			set
			{
				m_parameterGuid = value;
			}
		}

		/// <summary>
		/// The identifier comes first and the value second; swapped arguments still compile,
		/// because both are strings.
		/// </summary>
		public MonitorUpdatedEventArgs(string parameterId, string value)
		{
			m_parameterGuid = parameterId;
			m_value = value;
		}
	}
}
