/*
 * Carries a TestStatus to status-change handlers; the constructor throws ArgumentNullException
 * when given null.
 */
using System;

namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
	public class TestStatusUpdatedEventArgs : EventArgs
	{
		private TestStatus _status;

		public TestStatus Status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
			}
		}

		public TestStatusUpdatedEventArgs(TestStatus status)
		{
			if (status == null)
			{
				throw new ArgumentNullException("status");
			}
			Status = status;
		}
	}
}
