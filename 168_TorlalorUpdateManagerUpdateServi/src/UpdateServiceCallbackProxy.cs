using System;
using System.Linq;
using System.Runtime.Remoting;

namespace Torlalor.UpdateManager.UpdateServiceShared
{
    /// <summary>
    /// The class used by the mutliple processes to get events from the <see cref="UpdateService"/>.
    /// </summary>
    public class UpdateServiceCallbackProxy : MarshalByRefObject, IUpdateServiceCallback
    {
        /// <summary>
        /// Occurs when a restart is required, it is the implimnting class responsibility 
        /// to perfrom the restart, either automatic or otherwise.
        /// </summary>
        public event EventHandler<RestartRequiredEventArgs> RestartRequired;

        /// <summary>
        /// Called when a restart is required.
        /// </summary>
        /// <param name="command">The command responsible for the restart.</param>
        public void OnRestartRequired(int command)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot throw.
            EventHandler<RestartRequiredEventArgs> handler = RestartRequired;
            if (handler != null)
            {
                // With no subscribers the notice is silently dropped.
                handler(this, new RestartRequiredEventArgs(command));
            }
        }

        /// <summary>
        /// Overridden to allow the proxy class to live forever.
        /// </summary>
        /// <returns>Null.</returns>
        public override object InitializeLifetimeService()
        {
            // Returning null gives the remoting object an infinite lease, so subscribed clients
            // never lose it to lease expiry.
            return null;
        }
    }
}
