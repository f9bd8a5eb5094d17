/*
 * Lets a view handler get a yes/no answer back through RequestStatus, such as whether exit is
 * allowed.
 */
using System;

namespace Torlalor.INSITE.HPCRRapidLeakTest;

public class FuncArgs : EventArgs
{
	private bool requestStatus;

	public bool RequestStatus
	{
		get
		{
			return requestStatus;
		}
		set
		{
			requestStatus = value;
		}
	}

	public FuncArgs()
	{
	}
}
