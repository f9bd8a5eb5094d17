using System;

namespace Torlalor.UpdateManager.UpdateServiceShared
{
    /// <summary>
    /// Event Args for the <see cref="UpdateServiceCallbackProxy.RestartRequired"/> event.
    /// </summary>
    public sealed class RestartRequiredEventArgs : EventArgs
    {
        /// <summary>
        /// The command the restart is required for.
        /// </summary>
        public int Command
        {
            // The setter is private, so the command ID is fixed at construction and handlers
            // cannot change it for one another.
            get;
            private set;
        }

        /// <summary>
        /// Initailizes a new instance of the <see cref="RestartRequiredEventArgs"/> class.
        /// </summary>
        /// <param name="command">The command the restart is required for.</param>
        public RestartRequiredEventArgs(int command)
        {
            // The value is copied unchecked, so any integer, including zero or negative, reaches
            // handlers.
            Command = command;
        }
    }
}
