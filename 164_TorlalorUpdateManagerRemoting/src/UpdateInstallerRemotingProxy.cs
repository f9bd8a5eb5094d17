using System;
using System.Collections.Generic;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.Utilities;


namespace Torlalor.UpdateManager.Remoting
{
    internal sealed class UpdateInstallerRemotingProxy : ServiceRemotingProxy, IUpdateInstaller, IDisposable
    {
        private IUpdateInstaller updateInstaller;

        public UpdateInstallerRemotingProxy()
        {
            // If registration throws, the failure is only logged and construction still completes;
            // the scheduler proxy's constructor instead lets such an exception escape.
            try
            {
                lock (ServiceRemotingProxy.lockObject)
                {
                    Providers.Add(this);
                }
            }
            catch
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("15"));
            }
        }

        protected override void Cleanup()
        {
            try
            {
                lock (ServiceRemotingProxy.lockObject)
                {
                    Providers.Remove(this);
                }
            }
            finally
            {
                // This runs in finally, so base cleanup still happens even if removing the
                // instance from Providers throws.
                base.Cleanup();
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // Activator.GetObject only builds a transparent proxy for the URI, so the service is
            // not contacted until the first forwarded call.
            updateInstaller = (IUpdateInstaller)Activator.GetObject(
                typeof(IUpdateInstaller), RemotingConstants.UpdateInstallerUri);
        }

        public UpdateResult InstallUpdate(Update update, out int returnCode)
        {
            if (Disposed)
            {
                throw new ObjectDisposedException("UpdateInstallerRemotingProxy");
            }
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
            }
            // The remote call fills returnCode. Because the disposed check comes first, a disposed
            // proxy throws ObjectDisposedException even when the service is down.
            return updateInstaller.InstallUpdate(update, out returnCode);

        }

        public bool StartSelfUpdate(Update update, int procId)
        {
            if (Disposed)
            {
                throw new ObjectDisposedException("UpdateInstallerRemotingProxy");
            }
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
            }
            return updateInstaller.StartSelfUpdate(update, procId);
        }

        public bool OnSelfUpdateCompleted(string selfUpdateFilenameToDelete, int procId)
        {
            if (Disposed)
            {
                throw new ObjectDisposedException("UpdateInstallerRemotingProxy");
            }
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
            }
            return updateInstaller.OnSelfUpdateCompleted(selfUpdateFilenameToDelete, procId);
        }

    }

}
