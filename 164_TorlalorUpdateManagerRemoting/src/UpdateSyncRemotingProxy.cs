using System;
using System.Collections.Generic;

using System.Runtime.Remoting;
using System.Runtime.CompilerServices;
using Torlalor.UpdateManager.Utilities;
using Torlalor.UpdateManager.Errors;

namespace Torlalor.UpdateManager.Remoting
{
    /// Proxy to IUpdateSync object in server app domain
    internal sealed class UpdateSyncRemotingProxy : ServiceRemotingProxy, IUpdateSync
    {
        /// IUpdateSync reference
        private IUpdateSync updateSyncObject;

        /// Constructor for UpdateSyncRemotingProxy, to bring it symmetric with its peers
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateSyncRemotingProxy()
        {
            try
            {
                // Registration failure is logged and swallowed, so construction always succeeds
                // even if the proxy is not tracked in Providers.
                lock (ServiceRemotingProxy.lockObject)
                {
                    Providers.Add(this);
                }
            }
            catch
            {
                Logger.DefaultInstance.TryLog(this,
                    LogMessages.GetLogMessage(LogMessages.PROVIDER_ADDITION_FAILED));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Cleanup()
        {
            try
            {
                // The finally block makes base cleanup run even if removal from Providers throws.
                lock (ServiceRemotingProxy.lockObject)
                {
                    Providers.Remove(this);
                }
            }
            finally
            {
                base.Cleanup();
            }
        }


        /// Initialize the remoting proxy
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize()
        {
            // The base initialization runs first. Activator.GetObject only creates a transparent
            // proxy for the URI without contacting the server, so connection errors surface on the
            // first member call.
            base.Initialize();
            updateSyncObject = (IUpdateSync)Activator.GetObject(typeof(IUpdateSync),
                RemotingConstants.UpdateSyncUri);
        }

        #region RemotingObject Members

        /// Indicates if the underlying service is performing a push install
        public bool PushInstalling
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each member rechecks disposal and the service state before the remote call. The
                // service can stop after the proxy was handed out, and the check turns that into
                // ServiceNotRunningErrorException.
                if (Disposed) throw new ObjectDisposedException("UpdateSyncRemotingProxy");
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.RemotingServiceNotRunningException);
                }
                return updateSyncObject.PushInstalling;
            }
        }

        #endregion

        #region IUpdateSync Members



        /// Stops download of the pushed package
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopPushDownload()
        {
            if (Disposed) throw new ObjectDisposedException("UpdateSyncRemotingProxy");
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.RemotingServiceNotRunningException);
            }
            updateSyncObject.StopPushDownload();
        }

        /// Prevents any background updates from starting if they're not already in prgress.  
        /// Also marks the service as not available so if IUpdateScheduler or AddUpdates is called 
        /// those functionss will thrown the "service not running error"

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool LockUpdates()
        {
            if (Disposed) throw new ObjectDisposedException("UpdateSyncRemotingProxy");
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.RemotingServiceNotRunningException);
            }
            // The bool result comes from the remote object and is passed through unchanged.
            return updateSyncObject.LockUpdates();
        }

        /// Unlocks updates for background processing
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnlockUpdates()
        {
            if (Disposed) throw new ObjectDisposedException("UpdateSyncRemotingProxy");
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.RemotingServiceNotRunningException);
            }
            // The same service check applies here, so updates cannot be unlocked through this
            // proxy while the service is stopped.
            updateSyncObject.UnlockUpdates();
        }

        #endregion
    }
}
