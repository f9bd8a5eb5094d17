using System;

namespace Torlalor.INSITE.HPCRRapidLeakTest;

/// <summary>
/// Carries the test status the ECM reported.
/// </summary>
public class TestStatusUpdatedEventArgs : EventArgs
{
	private TestStatus status;

	public TestStatus Status
	{
		get
		{
			return status;
		}
		set
		{
			status = value;
		}
	}

	public TestStatusUpdatedEventArgs(TestStatus status)
	{
		this.status = status;
	}
}
