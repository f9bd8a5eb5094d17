using System;

namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
	/// <summary>
	/// Event payload that carries the doser state reported by the model to the presenter's
	/// doser-state handler.
	/// </summary>
	public class TestDoserStateUpdatedEventArgs : EventArgs
	{
		public DoserState State { get; set; }

		#region Constructor
		public TestDoserStateUpdatedEventArgs(DoserState state)
		{
			this.State = state;
		}
		#endregion Constructor
	}
}
