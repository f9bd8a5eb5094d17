/*
 * Carries one monitor's parameter id and its new display value. The presenter finds the id in the
 * model's supported monitors and ignores any id it does not find.
 */
using System;

namespace Torlalor.INSITE.HPCRRapidLeakTest;

public class MonitorUpdatedEventArgs : EventArgs
{
	private string value;

	private string parameterId;

	public string Value
	{
		get
		{
			return value;
		}
		set
		{
			this.value = value;
		}
	}

	public string ParameterId
	{
		get
		{
			return parameterId;
		}
		set
		{
			parameterId = value;
		}
	}

	/// <summary>
	/// The id comes first, then the value.
	/// </summary>
	public MonitorUpdatedEventArgs(string parameterId, string value)
	{
		this.parameterId = parameterId;
		this.value = value;
	}
}
