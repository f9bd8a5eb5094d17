using System;

namespace Torlalor.JALNOTEC.KnockCountReset
{
	/// <summary>
	/// Class used to pass knock count button state updates.
	/// </summary>
	public class KnockCountButtonStateUpdatedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets Value.
		/// </summary>
		public bool Value { get; private set; }

		/// <summary>
		/// KnockCountButtonStateUpdatedEventArgs
		/// </summary>
		/// <param name="value">Value</param>
		public KnockCountButtonStateUpdatedEventArgs(bool value)
		{
			// Set only here; the private setter keeps the reported button state fixed once the
			// event is raised, so every handler sees the same value.
			Value = value;
		}
	}
}
