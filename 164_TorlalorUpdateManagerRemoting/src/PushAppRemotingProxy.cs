/*
 * Forwards IPushApp calls from this process to a Push UI application in another process over .NET
 * Remoting IPC. All instances share one static IpcChannel and a static list of live instances, and
 * both are guarded by lockObject. The constructor adds the instance to the list and Cleanup
 * removes it; when the list becomes empty, the channel is closed and the list is dropped.
 * Initialize opens the channel if needed and binds pushUiApp to the remote object, so it must run
 * after construction and before any forwarding call. Each forwarding method first rejects a
 * disposed instance, then checks that the Push UI is running, and only then makes the remote call.
 */
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.Utilities;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Windows.Forms;

namespace Torlalor.UpdateManager.Remoting
{
    /// <summary>
    /// Cleanup overrides the DisposableObject hook, and the Disposed flag it exposes is checked at
    /// the top of every IPushApp member before anything else happens.
    /// </summary>
    internal sealed class PushAppRemotingProxy : DisposableObject, IPushApp
    {
        /// <summary>
        /// Guards the proxies list and the channel lifecycle in the constructor and Cleanup. It is
        /// created in the static constructor, so it exists before any instance or static method
        /// locks on it.
        /// </summary>
        private static object lockObject;
        /// <summary>
        /// There is one channel per process for all instances, and null means closed. OpenChannel
        /// and CloseChannel test for null, so a repeated call does nothing.
        /// </summary>
        private static IpcChannel channel = null;
        /// <summary>
        /// Returns the shared list itself, which is null after Cleanup has dropped it. Callers here
        /// already hold lockObject, and taking it again works because C# locks are reentrant on the
        /// same thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<PushAppRemotingProxy> GetPushAppRemotingProxies()
        {
            lock (PushAppRemotingProxy.lockObject)
            {
                return proxies;
            }
        }

        /// <summary>
        /// Holds the live instances; Cleanup closes the shared channel when this count reaches
        /// zero. The constructor creates the list lazily and Cleanup sets it back to null after the
        /// last instance, so a later constructor starts a fresh list.
        /// </summary>
        private static List<PushAppRemotingProxy> proxies;

        // This is used to connect to the Push UI Application to the server
        private IPushApp pushUiApp;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static PushAppRemotingProxy()
        {
            PushAppRemotingProxy.lockObject = new object();
        }

        /// <summary>
        /// Registers the new instance under the lock, first creating the list if none exists or an
        /// earlier Cleanup cleared it. A failure to add is logged rather than thrown, so
        /// construction still succeeds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PushAppRemotingProxy()
        {
            lock (PushAppRemotingProxy.lockObject)
            {
                if (proxies == null)
                {
                    proxies = new List<PushAppRemotingProxy>();
                }

                try
                {
                    PushAppRemotingProxy.GetPushAppRemotingProxies().Add(this);
                }
                catch
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(ResourceStrings.StringLookup.GetString(0)));
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ClearProxies()
        {
            proxies = null;
        }

        /// <summary>
        /// Removes this instance, then in the finally block checks whether it was the last one; if
        /// the list is empty, the shared channel is closed and the list is set to null. The finally
        /// lets that check run even if removal throws. Example: with two instances, disposing the
        /// first leaves a count of 1 and the channel stays open; disposing the second leaves 0, so
        /// CloseChannel runs and proxies becomes null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Cleanup()
        {
            lock (PushAppRemotingProxy.lockObject)
            {
                try
                {
                    PushAppRemotingProxy.GetPushAppRemotingProxies().Remove(this);
                }
                finally
                {
                    if ((PushAppRemotingProxy.proxies != null) && (PushAppRemotingProxy.proxies.Count == 0))
                    {
                        if (PushAppRemotingProxy.channel != null)
                        {
                            CloseChannel();
                        }

                        ClearProxies();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the shared channel on first use, then asks Activator.GetObject for a transparent
        /// proxy to the object at PushUiUri. GetObject does not contact the remote side, so the
        /// Ping that follows is the first real call. An absent or unreachable Push UI therefore
        /// fails here rather than at a later forwarded call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (PushAppRemotingProxy.channel == null)
            {
                PushAppRemotingProxy.OpenChannel();
            }

            // pushUiApp is assigned only here, so every forwarding method below depends on
            // Initialize having run on this instance.
            this.pushUiApp = (IPushApp)Activator.GetObject(typeof(IPushApp), RemotingConstants.PushUiUri);
            this.pushUiApp.Ping();
        }

        /// <summary>
        /// Stops listening before unregistering the channel from ChannelServices, then clears the
        /// field so a later OpenChannel builds a new channel. Because it is public and static, it
        /// can close the channel while instances still exist; the next Initialize then reopens it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloseChannel()
        {
            if (PushAppRemotingProxy.channel != null)
            {
                Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(ResourceStrings.StringLookup.GetString(88)));
                PushAppRemotingProxy.channel.StopListening(null);
                ChannelServices.UnregisterChannel(PushAppRemotingProxy.channel);
                PushAppRemotingProxy.channel = null;
            }
        }

        /// <summary>
        /// Builds one IpcChannel that both sends and, with a server sink provider, listens, using
        /// names and settings from RemotingConstants; each property key comes from the string
        /// lookup. The channel is then registered with ChannelServices with ensureSecurity set to
        /// false, so only these properties shape it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OpenChannel()
        {
            if (PushAppRemotingProxy.channel == null)
            {
                Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(ResourceStrings.StringLookup.GetString(120)));
                Hashtable properties = new Hashtable();
                properties[ResourceStrings.StringLookup.GetString(152)] = RemotingConstants.PushUIClientChannelName;
                properties[ResourceStrings.StringLookup.GetString(164)] = RemotingConstants.PushUIClientPortName;
                properties[ResourceStrings.StringLookup.GetString(184)] = RemotingConstants.UseSecureChannels;
                properties[ResourceStrings.StringLookup.GetString(200)] = RemotingConstants.ProtectionLevel;
                properties[ResourceStrings.StringLookup.GetString(234)] = false;
                // Translates the well-known Authenticated Users SID to its account name on this
                // machine, so the value matches the local group name instead of a fixed string.
                NTAccount account = (NTAccount)(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null)).Translate(typeof(NTAccount));
                properties[ResourceStrings.StringLookup.GetString(276)] = account.Value;

                // The server-side binary formatter runs at TypeFilterLevel.Low, so incoming calls
                // can only deserialize the types that level permits.
                BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                serverProvider.TypeFilterLevel = TypeFilterLevel.Low;

                // Passing null as the client sink provider leaves the client side with its default
                // sinks; only the server side gets the formatter provider built above.
                PushAppRemotingProxy.channel = new IpcChannel(properties, null, serverProvider);
                ChannelServices.RegisterChannel(PushAppRemotingProxy.channel, false);
            }
        }

        /// <summary>
        /// Unlike Initialize, this checks RemotingProvider.IsPushAppRunning first and throws
        /// PushUINotRunningErrorException before any remote call. Every forwarding method below
        /// uses the same guard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Ping()
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.Ping();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowErrorDialog(int errorCode)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.ShowErrorDialog(errorCode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowErrorReminderDialog(int errorCode)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.ShowErrorReminderDialog(errorCode);
        }

        /// <summary>
        /// Both out values are filled only by the remote call. If either check throws, the method
        /// exits by exception and the caller never reads them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetProxySettings(out ProxyInfo proxyInfo, out ProxyMode proxyMode)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.GetProxySettings(out proxyInfo, out proxyMode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanCheckForUpdates()
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            return this.pushUiApp.CanCheckForUpdates();
        }

        /// <summary>
        /// Returns whatever list the Push UI reports, and pushFrequency arrives through the out
        /// parameter of that same remote call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Update> GetAvailablePushUpdates(out TimeSpan pushFrequency)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            return this.pushUiApp.GetAvailablePushUpdates(out pushFrequency);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PushUpdateApplies(Update update)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            return this.pushUiApp.PushUpdateApplies(update);
        }

        /// <summary>
        /// Only the two path strings cross the channel; this process does no file work here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyFromNetwork(string sourceFileName, string destinationFileName)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.CopyFromNetwork(sourceFileName, destinationFileName);
        }

        /// <summary>
        /// The DialogResult returned is the one the Push UI produces for the given form type,
        /// update and postpone count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DialogResult ShowNotificationDialog(PushNotificationFormType type, Update update, int postponeCount)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            return this.pushUiApp.ShowNotificationDialog(type, update, postponeCount);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool LockProduct(string productId)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            return this.pushUiApp.LockProduct(productId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnlockProduct(string productId)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.UnlockProduct(productId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckProductIsRunning(string productId)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            return this.pushUiApp.CheckProductIsRunning(productId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetProductName(string productId)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            return this.pushUiApp.GetProductName(productId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowProductRunningDialog(string productName)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.ShowProductRunningDialog(productName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CloseProductRunningDialog()
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.CloseProductRunningDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DialogResult ProductRunningFormCancelled()
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            return this.pushUiApp.ProductRunningFormCancelled();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowInstallDialog()
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.ShowInstallDialog();
        }

        /// <summary>
        /// This method and the two after it each forward a single Update to the Push UI, while
        /// OnAllUpdatesInstalled passes only the someFailed flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnUpdateInstalling(Update installingUpdate)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.OnUpdateInstalling(installingUpdate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnUpdateInstalled(Update installedUpdate)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.OnUpdateInstalled(installedUpdate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnUpdateInstallationFailed(Update failedUpdate)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.OnUpdateInstallationFailed(failedUpdate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnAllUpdatesInstalled(bool someFailed)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            this.pushUiApp.OnAllUpdatesInstalled(someFailed);
        }

        /// <summary>
        /// This is the one member that does not throw when the Push UI is not running; it simply
        /// returns, so calling it after the Push UI has exited is not an error. It still throws if
        /// this instance is disposed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExitPushUI()
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (RemotingProvider.IsPushAppRunning())
            {
                this.pushUiApp.ExitPushUI();
            }
        }

        /// <summary>
        /// Uses the same guard order as the other forwarders: the disposed check comes first, so a
        /// disposed instance throws ObjectDisposedException even when the Push UI is down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsShowHistoryEnabled(string productId)
        {
            if (this.Disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.StringLookup.GetString(32));
            }

            if (!RemotingProvider.IsPushAppRunning())
            {
                throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunning);
            }

            return this.pushUiApp.IsShowHistoryEnabled(productId);
        }
    }
}
