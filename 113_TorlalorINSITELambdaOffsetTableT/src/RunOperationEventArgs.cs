/*
 * Event data holding a RunOperationEventError that a handler may overwrite through the public
 * setter.
 */
using System;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
	public class RunOperationEventArgs : EventArgs
	{
		private RunOperationEventError _error;

		public RunOperationEventError Error
		{
			get { return _error; }
			set { _error = value; }
		}

		public RunOperationEventArgs(RunOperationEventError error)
		{
			_error = error;
		}
	}
}
