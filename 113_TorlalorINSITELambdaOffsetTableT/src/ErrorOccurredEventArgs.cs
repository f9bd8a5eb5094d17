/*
 * Event data carrying a TestError, which a handler can replace through the public setter after
 * construction.
 */
using System;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
	public class ErrorOccurredEventArgs : EventArgs
	{
		private TestError _error;

		public TestError Error
		{
			get { return _error; }
			set { _error = value; }
		}

		public ErrorOccurredEventArgs(TestError error)
		{
			_error = error;
		}
	}
}
