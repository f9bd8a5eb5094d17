/*
 * Carries one knock derate monitor reading for a bank to event handlers; neither property can be
 * changed after the constructor sets it.
 */
using System;

namespace Torlalor.JALNOTEC.KnockCountReset
{
    public class KnockDerateMonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets Value.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Gets Bank.
        /// </summary>
        public int Bank { get; private set; }

        /// <summary>
        /// Takes the bank first, then the value, which is kept as the given string without parsing.
        /// </summary>
        public KnockDerateMonitorUpdatedEventArgs(int bank, string value)
        {
            Value = value;
            Bank = bank;
        }
    }
}
