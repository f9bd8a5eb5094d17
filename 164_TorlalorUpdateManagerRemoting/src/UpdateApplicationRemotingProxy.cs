/*
 * Calls IUpdateApplication members on the update application server through the shared
 * ServiceRemotingProxy channel. The instance registers in Providers when it is built and removes
 * itself in Cleanup before the base decides whether to close the channel.
 */
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.Utilities;

using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;

namespace Torlalor.UpdateManager.Remoting
{
    internal sealed class UpdateApplicationRemotingProxy : ServiceRemotingProxy, IUpdateApplication, IDisposable
    {
        // This is used to connect to the Update Application server
        private IUpdateApplication updateServerApplication;

        /// <summary>
        /// A failure to register is logged and swallowed, so construction succeeds anyway.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateApplicationRemotingProxy()
        {
            try
            {
                lock (ServiceRemotingProxy.lockObject)
                {
                    ServiceRemotingProxy.Providers.Add(this);
                }
            }
            catch
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ResourceStrings.StringLookup.GetString(310)));
            }
        }

        /// <summary>
        /// base.Cleanup runs in the finally block, so the empty-list check and the channel close
        /// still happen if removal throws. It must come after Remove, or this instance would still
        /// be counted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Cleanup()
        {
            try
            {
                lock (ServiceRemotingProxy.lockObject)
                {
                    ServiceRemotingProxy.Providers.Remove(this);
                }
            }
            finally
            {
                base.Cleanup();
            }
        }

        /// <summary>
        /// No ping follows GetObject, which returns a proxy without contacting the server. An
        /// unreachable server therefore shows up only at the first forwarded call, such as
        /// ResetCultureInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize()
        {
            base.Initialize();
            this.updateServerApplication = (IUpdateApplication)Activator.GetObject(typeof(IUpdateApplication), RemotingConstants.UpdateAppUri);
        }

        /// <summary>
        /// Checks disposal first, then that the service is running, before forwarding; the bool
        /// returned is the server's answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ResetCultureInfo(CultureInfo cultureInfo)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
            }

            return this.updateServerApplication.ResetCultureInfo(cultureInfo);
        }
    }
}
