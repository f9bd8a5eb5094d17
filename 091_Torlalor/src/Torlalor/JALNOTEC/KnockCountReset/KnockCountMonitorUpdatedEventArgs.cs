using System;

namespace Torlalor.JALNOTEC.KnockCountReset
{
	/// <summary>
	/// Class used to pass knock count monitor updates.
	/// </summary>
	public class KnockCountMonitorUpdatedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets Value.
		/// </summary>
		public string Value { get; private set; }

		/// <summary>
		/// Gets Cyclinder.
		/// </summary>
		public int Cylinder { get; private set; }

		/// <summary>
		/// Gets Bank.
		/// </summary>
		public int Bank { get; private set; }

		/// <summary>
		/// KnockCountMonitorUpdatedEventArgs
		/// </summary>
		/// <param name="cylinder">Cylinder</param>
		/// <param name="bank">Bank</param>
		/// <param name="value">Value</param>
		public KnockCountMonitorUpdatedEventArgs(int cylinder, int bank, string value)
		{
			// The value is kept as a string, so handlers display it as given; nothing here parses
			// or validates it, and it may be null.
			Value = value;
			// Cylinder and bank are stored without range checks; a handler that indexes a grid
			// with them must guard against out-of-range numbers.
			Cylinder = cylinder;
			Bank = bank;
		}
	}

    /// <summary>
    /// Heavy knock derate updates are keyed by count type and bank instead of cylinder, so they
    /// cannot reuse the per-cylinder args above.
    /// </summary>
    public class HeavyKnockDerateCountMonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets Value.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Gets CountType.
        /// </summary>
        public int CountType { get; private set; }

        /// <summary>
        /// Gets Bank.
        /// </summary>
        public int Bank { get; private set; }

        /// <summary>
        /// HeavyKnockDerateCountMonitorUpdatedEventArgs
        /// </summary>
        /// <param name="countType">CountType</param>
        /// <param name="bank">Bank</param>
        /// <param name="value">Value</param>
        public HeavyKnockDerateCountMonitorUpdatedEventArgs(int countType, int bank, string value)
        {
            Value = value;
            CountType = countType;
            Bank = bank;
        }
    }
}
