using System;
using System.Runtime.CompilerServices;
using Torlalor.JALNOTEC.AFTSCRMaintenance;

namespace Torlalor.INSITE.AFTSCRMaintenance
{
    /// <summary>
    /// Event data for an error raised by the feature model.
    /// </summary>
    /// <version>1.0.0</version>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Set only through the constructor, so the error cannot change after the event has been
        /// raised.
        /// </summary>
        private FeatureError error;

        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <version>1.0.0</version>
        public FeatureError Error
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
        /// Initializes a new instance of the <see cref="ErrorOccurredEventArgs"/> class.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrorOccurredEventArgs(FeatureError error)
        {
            // Stored as given, with no check that the value is a defined FeatureError member.
            this.Error = error;
        }
    }
}
