/*
 * Event data carrying a TestStatus, which is set at construction and can be replaced through the
 * Status setter.
 */
using System;

namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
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
}
