/*
 * Shared base for proxies that talk to a service over .NET Remoting IPC, holding one static
 * IpcChannel and one static list of registered proxies for all subclasses. The base constructor
 * only makes sure the list exists. Subclasses add themselves through Providers and must remove
 * themselves before calling base.Cleanup, which closes the channel and drops the list once it is
 * empty. Initialize opens the channel on first use, and subclasses extend it to bind their remote
 * object. This state is separate from PushAppRemotingProxy's, which keeps its own channel and
 * list.
 */
using Torlalor.UpdateManager.Utilities;

using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;

namespace Torlalor.UpdateManager.Remoting
{
    internal abstract class ServiceRemotingProxy : DisposableObject
    {
        /// <summary>
        /// Protected so that subclasses can lock it around Providers changes. Because these fields
        /// are static in the base, every derived type shares them.
        /// </summary>
        protected static object lockObject;
        private static IpcChannel channel = null;

        /// <summary>
        /// Lazily creates the list under the lock, so it never returns null, even after
        /// ClearProxies. It returns the live list, so callers that add or remove must hold
        /// lockObject, as the subclass does.
        /// </summary>
        protected static List<ServiceRemotingProxy> Providers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (ServiceRemotingProxy.lockObject)
                {
                    return proxies ?? (proxies = new List<ServiceRemotingProxy>());
                }
            }
        }

        private static List<ServiceRemotingProxy> proxies;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ServiceRemotingProxy()
        {
            ServiceRemotingProxy.lockObject = new object();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceRemotingProxy()
        {
            lock (ServiceRemotingProxy.lockObject)
            {
                if (proxies == null)
                {
                    proxies = new List<ServiceRemotingProxy>();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ClearProxies()
        {
            proxies = null;
        }

        /// <summary>
        /// Removes nothing itself and acts only when the list is already empty. Example: if the
        /// only subclass instance has removed itself, the count is 0, so this closes the channel
        /// and sets the list to null; with two instances, the first cleanup leaves a count of 1 and
        /// nothing closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Cleanup()
        {
            lock (ServiceRemotingProxy.lockObject)
            {
                if ((ServiceRemotingProxy.proxies != null) && (ServiceRemotingProxy.proxies.Count == 0))
                {
                    if (ServiceRemotingProxy.channel != null)
                    {
                        CloseChannel();
                    }

                    ClearProxies();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Initialize()
        {
            if (this.Disposed)
            {
                throw new System.ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (ServiceRemotingProxy.channel == null)
            {
                ServiceRemotingProxy.OpenChannel();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloseChannel()
        {
            if (ServiceRemotingProxy.channel != null)
            {
                Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(ResourceStrings.StringLookup.GetString(88)));
                ServiceRemotingProxy.channel.StopListening(null);
                ChannelServices.UnregisterChannel(ServiceRemotingProxy.channel);
                ServiceRemotingProxy.channel = null;
            }
        }

        /// <summary>
        /// Built the same way as the Push UI proxy's channel but with ClientChannelName and
        /// ClientPortName from RemotingConstants. The Low type filter limits what incoming calls
        /// may deserialize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenChannel()
        {
            if (ServiceRemotingProxy.channel == null)
            {
                Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(ResourceStrings.StringLookup.GetString(120)));
                Hashtable properties = new Hashtable();
                properties[ResourceStrings.StringLookup.GetString(152)] = RemotingConstants.ClientChannelName;
                properties[ResourceStrings.StringLookup.GetString(164)] = RemotingConstants.ClientPortName;
                properties[ResourceStrings.StringLookup.GetString(184)] = RemotingConstants.UseSecureChannels;
                properties[ResourceStrings.StringLookup.GetString(200)] = RemotingConstants.ProtectionLevel;
                properties[ResourceStrings.StringLookup.GetString(234)] = false;
                NTAccount account = (NTAccount)(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null)).Translate(typeof(NTAccount));
                properties[ResourceStrings.StringLookup.GetString(276)] = account.Value;

                BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                serverProvider.TypeFilterLevel = TypeFilterLevel.Low;

                ServiceRemotingProxy.channel = new IpcChannel(properties, null, serverProvider);
                ChannelServices.RegisterChannel(ServiceRemotingProxy.channel, false);
            }
        }
    }
}
