/*
 * Event data wrapping a TestStatus; the public setter lets handlers change the status on the
 * shared instance.
 */
using System;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
	public class TestStatusUpdatedEventArgs : EventArgs
	{
		private TestStatus _status;

		public TestStatus Status
		{
			get { return _status; }
			set { _status = value; }
		}

		public TestStatusUpdatedEventArgs(TestStatus status)
		{
			_status = status;
		}
	}
}
