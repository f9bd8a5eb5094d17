namespace Torlalor.INSITE.ChargeSessionHistory {
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Type that holds information about an error.
    /// </summary>
    public class ErrorOccurredEventArgs : System.EventArgs {
        /// <summary>
        /// The error has no setter outside this constructor, so handlers cannot swap it while the
        /// event is dispatched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrorOccurredEventArgs(FeatureError error) {
            // A null error is not rejected here, so handlers should expect Error may be null.
            this.Error = error;
        }
        
        /// <summary>
        /// Gets the feature error.
        /// </summary>
        /// <value>The feature error.</value>
        public FeatureError Error { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
    }
}
