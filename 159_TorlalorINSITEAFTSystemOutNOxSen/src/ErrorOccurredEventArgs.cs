/*
 * Wraps a TestError for error event handlers; it is set in the constructor and can be replaced
 * through the Error setter.
 */
using System;

namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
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
}
