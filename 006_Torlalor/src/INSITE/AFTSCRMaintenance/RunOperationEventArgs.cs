using System;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.AFTSCRMaintenance
{
    /// <summary>
    /// Event data for an error raised inside an ECM operation.
    /// </summary>
    /// <version>1.0.0</version>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Raw integer code from the operation, set only by the constructor, so every handler sees
        /// the same value.
        /// </summary>
        private int error;

        /// <summary>
        /// Gets the error code.
        /// </summary>
        /// <version>1.0.0</version>
        public int Error
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return error;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                error = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RunOperationEventArgs"/> class.
        /// </summary>
        /// <param name="error">The error code.</param>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RunOperationEventArgs(int error)
        {
            // Any int is accepted, including zero and negative codes.
            this.Error = error;
        }
    }
}
