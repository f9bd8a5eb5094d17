/*
 * Carries the TestError from a model's ErrorOccurred event, which the presenter passes to the
 * error display.
 */
using System;

namespace Torlalor.INSITE.HPCRRapidLeakTest;

public class ErrorOccurredEventArgs : EventArgs
{
	private TestError error;

	public TestError Error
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

	public ErrorOccurredEventArgs(TestError error)
	{
		this.error = error;
	}
}
