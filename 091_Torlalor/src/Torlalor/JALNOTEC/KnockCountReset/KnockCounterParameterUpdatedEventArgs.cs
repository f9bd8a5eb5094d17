using System;

namespace Torlalor.JALNOTEC.KnockCountReset
{
	/// <summary>
	/// Class used to pass knock counter parameter value updates.
	/// </summary>
	public class KnockCounterParameterUpdatedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets SourceAddress.
		/// </summary>
		public int SourceAddress { get; private set; }

		/// <summary>
		/// Gets pid value.
		/// </summary>
		public int CounterParameterId { get; private set; }

		/// <summary>
		/// Gets value.
		/// </summary>
		public int Value { get; private set; }

		/// <summary>
		/// KnockCounterParameterUpdatedEventArgs
		/// </summary>
		/// <param name="sourceAddress">sourceAddress</param>
		/// <param name="counterParameterId">pid</param>
		/// <param name="value">value</param>
		public KnockCounterParameterUpdatedEventArgs(int sourceAddress, int counterParameterId, int value)
		{
			// Source address and parameter id together identify which counter the value belongs
			// to; a handler matching on the id alone could mix up counters from different sources.
			SourceAddress = sourceAddress;
			// The value is an int, so any scaling or range check belongs to the publisher or the
			// handler, not to this class.
			CounterParameterId = counterParameterId;
			Value = value;
		}
	}
}
