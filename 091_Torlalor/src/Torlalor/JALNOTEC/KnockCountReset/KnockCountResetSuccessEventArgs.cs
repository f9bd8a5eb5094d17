using System;

namespace Torlalor.JALNOTEC.KnockCountReset
{
    /// <summary>
    /// Class used to pass reset success updates.
    /// </summary>
    public class KnockCountResetSuccessEventArgs : EventArgs
    {
        /// <summary>
        /// Gets Value.
        /// </summary>
        public ResetSuccessfulFor Value { get; private set; }

        /// <summary>
        /// KnockCountResetSuccessEventArgs
        /// </summary>
        /// <param name="value">Value</param>
        public KnockCountResetSuccessEventArgs(ResetSuccessfulFor value)
        {
            // Tells handlers which reset succeeded; the value is fixed at construction, so one
            // args object reports exactly one outcome.
            Value = value;
        }
    }
}
