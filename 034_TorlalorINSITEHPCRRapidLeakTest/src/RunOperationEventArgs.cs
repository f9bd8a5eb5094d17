/*
 * Carries a run-operation error. The presenter shows StartOperationFailed as the
 * invalid-application warning and any other error as a read failure.
 */
using System;

namespace Torlalor.INSITE.HPCRRapidLeakTest;

public class RunOperationEventArgs : EventArgs
{
	private RunOperationEventError error;

	public RunOperationEventError Error
	{
		get
		{
			return error;
		}
		set
		{
			error = value;
		}
	}

	public RunOperationEventArgs(RunOperationEventError error)
	{
		this.error = error;
	}
}
