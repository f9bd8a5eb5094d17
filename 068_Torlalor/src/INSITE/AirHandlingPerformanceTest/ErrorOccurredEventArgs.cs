/*
 * Carries a TestError to error-event handlers; the constructor throws ArgumentNullException when
 * given null.
 */
using System;

namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
	public class ErrorOccurredEventArgs : EventArgs
	{
		private TestError _error;

		public TestError Error
		{
			get
			{
				return _error;
			}
			set
			{
				_error = value;
			}
		}

		public ErrorOccurredEventArgs(TestError error)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}
			Error = error;
		}
	}
}
