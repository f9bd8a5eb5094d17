/*
 * Event payload that hands a RunOperationEventError to the handlers of a run operation.
 */
using System;

namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
	public class RunOperationEventArgs : EventArgs
	{
		public RunOperationEventError Error { get; set; }

		#region Constructor
		public RunOperationEventArgs(RunOperationEventError error)
		{
			this.Error = error;
		}
		#endregion Constructor
	}
}
