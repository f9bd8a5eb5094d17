using System.Runtime.CompilerServices;
using Torlalor.UpdateManager.UpdateModel;

namespace Torlalor.UpdateManager.UpdateService
{
    /// <summary>
    /// The event arguments to pass when an update is installed.
    /// </summary>
    sealed class UpdateInstalledEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets the Update installed.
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
        /// Creates a new UpdateInstalledEventArgs.
        /// </summary>
        /// <param name="update">The Update installed.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateInstalledEventArgs(Update update) : base()
        {
            // The update is stored as given; null is not rejected here.
            this.Update = update;
        }
    }
}
