/*
 * Event data carrying a RunOperationEventError; the error is given at construction and can be
 * replaced through the Error setter.
 */
using System;

namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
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
}
