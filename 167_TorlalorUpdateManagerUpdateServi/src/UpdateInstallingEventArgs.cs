using System.Runtime.CompilerServices;
using Torlalor.UpdateManager.UpdateModel;

namespace Torlalor.UpdateManager.UpdateService
{
    /// <summary>
    /// The event arguments to pass when an update is being installed.
    /// </summary>
    sealed class UpdateInstallingEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets the Update being installed.
        /// </summary>
        public Update Update
        {
            // The value is set once in the constructor and cannot be changed from outside.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Creates a new UpdateInstallingEventArgs.
        /// </summary>
        /// <param name="update">The Update being installed.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateInstallingEventArgs(Update update) : base()
        {
            // The update is stored as given; null is not rejected here.
            this.Update = update;
        }
    }
}
