/*
 * Connects a separate update-process driver to the push-update UI, and publishes itself as a
 * remoting object with an unlimited lifetime. The constructor resolves proxy settings once and
 * stores them in the static CommunicationProvider, where later update queries and GetProxySettings
 * read them. Incoming calls either block the calling thread on a modal form through
 * Application.Run, or become UpdateProcessControllerEvent notifications raised through the
 * inherited publisher to the install window that ShowInstallDialog builds on its own thread.
 * Nearly every call sets PingReceived, and the sync lock guards that flag and the creation and
 * release of the install window. The two completion handlers block until the view calls Complete,
 * and ExitPushUI signals the exit event that the owner waits on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.OS;
using Torlalor.UpdateManager.PushApp.Properties;
using Torlalor.UpdateManager.Remoting;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.UpdateProcess;
using Torlalor.UpdateManager.Utilities;

namespace Torlalor.UpdateManager.PushApp
{
    /// <summary>
    /// Acts both as the remote push-app endpoint and as the controller the install view subscribes
    /// to, so a single instance carries the driver's calls and the view's replies.
    /// </summary>
    class PushAppController : EventPublisher<UpdateProcessControllerEvent>, IPushApp, IUpdateProcessController, IDisposable
    {
        /// <summary>
        /// Owned by the creator and only ever set, never reset, here; ExitPushUI sets it to release
        /// whoever waits for the push app to finish.
        /// </summary>
        private ManualResetEvent exitEvent;

        /// <summary>
        /// Lock object taken by the PingReceived setter, by ShowInstallDialog while it builds the
        /// window, and by ExitPushUI while it releases it, so these cannot interleave.
        /// </summary>
        private object sync;

        /// <summary>
        /// Becomes true on the first incoming UI call after construction and goes back to false
        /// only in ExitPushUI, so a reader can tell whether the driver has been in contact.
        /// </summary>
        private bool pingReceived;

        /// <summary>
        /// Writes go through the sync lock and reads do not; the constructor assigns false through
        /// the setter, so sync must be created before that assignment.
        /// </summary>
        public bool PingReceived
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return pingReceived;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                lock (sync)
                {
                    pingReceived = value;
                }
            }
        }

        /// <summary>
        /// Install window, or null when none is shown; ShowErrorDialog checks it to decide between
        /// raising an event and showing a standalone dialog, and ShowInstallDialog checks it to
        /// avoid opening a second window.
        /// </summary>
        private IUpdateProcessView updateProcessView;

        /// <summary>
        /// UI thread that runs the install window's message loop; it is started once for each
        /// window that ShowInstallDialog creates.
        /// </summary>
        private Thread updateProcessThread;

        /// <summary>
        /// Handshake between the driver and the view: the completion handlers wait on it after
        /// firing their event and Complete sets it. Auto-reset means each Set releases exactly one
        /// wait and then closes again.
        /// </summary>
        private AutoResetEvent updateProcessCompletedStatusRead;

        /// <summary>
        /// Answer from the product-running dialog, polled by the driver through
        /// ProductRunningFormCancelled; None means no cancel has been received since the dialog was
        /// last requested.
        /// </summary>
        private DialogResult productRunningFormInvocationResult;        

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PushAppController(ManualResetEvent exitEvent)
        {
            sync = new object();
            PingReceived = false;

            this.exitEvent = exitEvent;

            // Starts unsignaled so the first completion handler blocks until the view calls
            // Complete.
            this.updateProcessCompletedStatusRead = new AutoResetEvent(false);

            this.productRunningFormInvocationResult = DialogResult.None;

            // Copied into a local because the default branch below may replace it, and the
            // adjusted value is the one published.
            ProxyMode proxyMode = Settings.Default.ProxyMode;
            ProxyInfo proxy;

            switch (proxyMode)
            {
                // No proxy: an empty ProxyInfo, with whatever defaults that type sets.
                case ProxyMode.NoProxy:
                    proxy = new ProxyInfo();
                    break;
                // Manual mode takes address, port and credentials straight from the saved settings
                // without validation.
                case ProxyMode.Manual:
                    proxy = new ProxyInfo();
                    proxy.Address = Settings.Default.ProxyAddress;
                    proxy.Password = Settings.Default.ProxyPassword;
                    proxy.Port = Settings.Default.ProxyPort;
                    proxy.Username = Settings.Default.ProxyUsername;
                    break;
                // Automatic mode asks the system default proxy which proxy serves the update
                // definitions URL, so the result is specific to that one address rather than
                // global.
                case ProxyMode.Automatic:
                    proxy = new ProxyInfo();
                    IWebProxy ieProxy = WebRequest.DefaultWebProxy;
                    string unknownFormatUrl = UpdateProvider.GetUpdateDefinitionsUrl();
                    if (!ieProxy.IsBypassed(new Uri(unknownFormatUrl)))
                    {
                        Uri ieProxyUri = ieProxy.GetProxy(new Uri(unknownFormatUrl));
                        proxy.Address = ieProxyUri.Host;
                        proxy.Port = ieProxyUri.Port;
                    }
                    else
                    {
                        // Bypassed URL: an empty address and the NoPortDefined marker record that
                        // traffic goes direct while the mode stays Automatic.
                        proxy.Address = string.Empty;
                        proxy.Port = ProxyInfo.NoPortDefined;
                    }

                    // Credentials come from settings in automatic mode as well, since the system
                    // proxy lookup provides only the address.
                    proxy.Username = Settings.Default.ProxyUsername;
                    proxy.Password = Settings.Default.ProxyPassword;
                    break;
                // Any unrecognised stored mode is treated as no proxy, and the local mode is
                // overwritten so CommunicationProvider never receives a mode that disagrees with
                // the empty ProxyInfo.
                default:
                    proxy = new ProxyInfo();
                    proxyMode = ProxyMode.NoProxy;
                    break;
            }

            // Static, process-wide state: everything that reads CommunicationProvider after
            // construction sees these values, and a second controller would overwrite them.
            CommunicationProvider.Proxy = proxy;
            CommunicationProvider.ProxyMode = proxyMode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Ping()
        {
            PingReceived = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ShowErrorDialog(int errorCode)
        {
            PingReceived = true;

            string errorDescription = LocaleManager.GetErrorDescription(errorCode);
            string errorDetails = LocaleManager.GetErrorDetails(errorCode);

            if (updateProcessView != null)
            {
                // Wraps the numeric code in an ErrorException inside the event args, so
                // ErrorOccurred subscribers receive the code itself and look up any text they
                // need.
                FireEvent(UpdateProcessControllerEvent.ErrorOccurred, new ErrorOccurredEventArgs(new ErrorException(errorCode)));
            }
            else
            {
                ErrorDialog.Show(null, errorCode, errorDescription, errorDetails);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ShowErrorReminderDialog(int errorCode)
        {
            PingReceived = true;

            string errorDescription = LocaleManager.GetErrorDescription(errorCode);
            string errorDetails = LocaleManager.GetErrorDetails(errorCode);

            ErrorReminderDialog dialog = new ErrorReminderDialog(errorCode, errorDescription, errorDetails, true);
            Application.Run(dialog);

            // Only the Update exit state has a follow-up; any other way of closing the dialog ends
            // the call with nothing else done.
            if (ReminderDialogExitState.Update == dialog.ExitState)
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                // Builds the full path of the manager executable by joining the application base
                // directory and the file name with a backslash, and passes the argument that opens
                // it on its settings page.
                psi.FileName = UpdateManagerConstants.ApplicationBase + "\u005c" + "" + UpdateManagerConstants.UpdateManagerFileName;
                psi.Arguments = UpdateManagerConstants.OpenToSettings;
                // The using block only releases the Process handle; it does not wait for the
                // launched program to exit.
                using (Process process = Process.Start(psi))
                {
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetProxySettings(out ProxyInfo proxyInfo, out ProxyMode proxyMode)
        {
            proxyInfo = CommunicationProvider.Proxy;
            proxyMode = CommunicationProvider.ProxyMode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CanCheckForUpdates()
        {
            if (Settings.Default.UpdateLocationForSilentChecks == UpdateLocation.Internet && !CommunicationProvider.ConnectedToInternet)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<Update> GetAvailablePushUpdates(out TimeSpan pushFrequency)
        {
            List<Update> updatesList;
            List<string> bundleIDsWithNoUpdates;

            // Get the list of available updates
            updatesList = UpdateProvider.GetAvailableUpdates(new UpdateRequest(ProductTypes.All, Settings.Default.UpdateLocationForSilentChecks, true, false), out bundleIDsWithNoUpdates);

            // Add all the prerequisites for the available updates
            List<Update> finalUpdatesList = new List<Update>();
            // Every update found is passed to AddPrerequisitesRecursively together with the one
            // shared list, so the returned list is whatever that call has put there, not the raw
            // query result; the list of bundle IDs that have no updates is not used.
            foreach (Update update in updatesList)
            {
                UpdateProvider.AddPrerequisitesRecursively(update, ref finalUpdatesList);
            }
            if (finalUpdatesList != null)
            {
                updatesList = finalUpdatesList;
            }

            // Read after GetAvailableUpdates so it reflects whatever that query last set on the
            // provider.
            pushFrequency = UpdateProvider.PushFrequency;

            return updatesList;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool PushUpdateApplies(Update update)
        {
            return UpdateProvider.UpdateApplies(update);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CopyFromNetwork(string sourceFileName, string destinationFileName)
        {
            // If the destination file exists, remove the readonly attribute first. If we don't do
            // this, the copy fails when trying to copy a file to a destination that is readonly.
            if (File.Exists(destinationFileName))
            {
                FileInfo destinationFileInfo = new FileInfo(destinationFileName);
                // Clears only the ReadOnly bit and keeps every other attribute, such as Hidden or
                // Archive, as it was.
                destinationFileInfo.Attributes = destinationFileInfo.Attributes & ~FileAttributes.ReadOnly;
            }
            File.Copy(sourceFileName, destinationFileName, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DialogResult ShowNotificationDialog(PushNotificationFormType type, Update update, int postponeCount)
        {
            PingReceived = true;

            Form form = new NotificationForm(type, update, postponeCount);
            Application.Run(form);
            return form.DialogResult;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool LockProduct(string productId)
        {
            return ProductController.LockProduct(productId);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UnlockProduct(string productId)
        {
            ProductController.UnlockProduct(productId);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckProductIsRunning(string productId)
        {
            return ProductController.CheckProductIsRunning(productId);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetProductName(string productId)
        {
            return ProductController.GetProductName(productId);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsShowHistoryEnabled(string productId)
        {
            return ProductController.IsShowHistoryEnabled(productId);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ShowProductRunningDialog(string productName)
        {
            PingReceived = true;

            // Reset before the event fires so a Cancel left over from an earlier dialog cannot be
            // read as this dialog's answer; for example a previous Cancel followed by a new
            // request reads None until the user cancels again.
            productRunningFormInvocationResult = DialogResult.None;

            ProductCloseRequiredEventArgs e = new ProductCloseRequiredEventArgs(productName);
            FireEvent(UpdateProcessControllerEvent.ProductCloseRequired, e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CloseProductRunningDialog()
        {
            FireEvent(UpdateProcessControllerEvent.ProductRunningDialogCloseRequired, new EventArgs());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ShowInstallDialog()
        {
            PingReceived = true;

            /* a second thread off of the main thread is needed to redirect all of the events to the
             * PushAppUI.  All windows controls require to be on the main thread
             */
            lock(sync)
            {
                if (null != updateProcessView)
                {
                    return;
                }

                // The view is created inside the new thread so that its window belongs to that
                // thread, and Application.Run then keeps that thread in the window's message loop
                // until the form closes.
                this.updateProcessThread = new Thread(new ThreadStart((()=> {
                    
                            // A second null check on the UI thread itself, read after the thread
                            // has started.
                            if (null == updateProcessView)
                            {
                                updateProcessView = new UpdateProcessManager().CreateView(this);
                            }
                            Application.Run(this.updateProcessView as Form);
                        })));
                this.updateProcessThread.Name = EncDec.decode("i07.qM_j@6cheRz");
                this.updateProcessThread.Priority = ThreadPriority.Normal;
                // Background, so this thread alone does not keep the process running once
                // foreground threads have ended.
                this.updateProcessThread.IsBackground = true;
                this.updateProcessThread.Start();

                // The UI thread assigns the field; polling every 100 ms while still holding sync
                // means no other locked caller can act before the view exists.
                while (null == this.updateProcessView)
                {
                    // Busy wait until the main screen shows.
                    // This is needed before sending any messages to it.
                    Thread.Sleep(100);
                }

                // Fired only after the view exists, so the view can receive the start
                // notification.
                FireEvent(UpdateProcessControllerEvent.UpdateProcessStarted, EventArgs.Empty);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnUpdateInstalling(Update installingUpdate)
        {
            if (null != installingUpdate)
            {
                PingReceived = true;

                List<Update> updates = new List<Update>();
                updates.Add(installingUpdate);

                // The install list is always a single update, so each call replaces what the view
                // shows rather than adding to it.
                FireEvent(UpdateProcessControllerEvent.InstallListPopulated, new UpdateListPopulatedEventArgs(updates));

                // Order matters: the restart warning is raised before UpdateInstalling, so the
                // view knows a restart is needed by the time the update is shown as installing.
                if (installingUpdate.RestartRequired)
                {
                    FireEvent(UpdateProcessControllerEvent.UpdateInstallingRestartRequired, new UpdateEventArgs(installingUpdate));
                }

                FireEvent(UpdateProcessControllerEvent.UpdateInstalling, new UpdateEventArgs(installingUpdate));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnUpdateInstalled(Update installedUpdate)
        {
            if (null != installedUpdate)
            {
                PingReceived = true;

                // on UpdateProcess 1.2.2+, this event provides both success and failure events for install
                // successful if return code is 0, failure if return code > 0
                FireEvent(UpdateProcessControllerEvent.UpdateInstalled, new UpdateStatusEventArgs(installedUpdate, installedUpdate.UpdateResult == UpdateResult.Success, (int)installedUpdate.UpdateResult));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnUpdateInstallationFailed(Update failedUpdate)
        {
            PingReceived = true;

            FireEvent(UpdateProcessControllerEvent.UpdateInstalled, new UpdateStatusEventArgs(failedUpdate, false, 1004));

            // Blocks the driver's call until the view calls Complete, so the driver cannot move on
            // before the view has read the status.
            this.updateProcessCompletedStatusRead.WaitOne();

            // don't prevent UpdateProcess.exe closure/cleanup
            updateProcessView = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnAllUpdatesInstalled(bool someFailed)
        {
            PingReceived = true;

            // Fire only the Update Process Complete event alone
            FireEvent(UpdateProcessControllerEvent.UpdateProcessCompleted, new UpdateProcessCompletedEventArgs(someFailed));

            // Same acknowledgement as for a failed install; each Complete releases one of these
            // waits.
            this.updateProcessCompletedStatusRead.WaitOne();

            // don't prevent UpdateProcess.exe closure/cleanup
            this.updateProcessView = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ExitPushUI()
        {
            PingReceived = false;

            // unset the event handles in case the release sequence calls events after this call
            lock (sync)
            {
                this.updateProcessView = null;
                // Vital to stop CLR from finalizing (and thus exiting) before the event can be set
                GC.Collect();

                // Set while still holding sync, so a ShowInstallDialog running at the same moment
                // either finishes first or finds the view already cleared.
                this.exitEvent.Set();
            }
        }

        #region Member classes

        #region Events

        /// <summary>Occurs when an update is downloaded and just before it is selected to being installed</summary>
        public event EventHandler<UpdateEventArgs> UpdateInstalling
        {
            // Each event stores its handlers in the inherited publisher under the matching
            // UpdateProcessControllerEvent key, and FireEvent with that key invokes them; events
            // this class never fires still accept subscribers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateInstalling, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateInstalling, value); }
        }

        /// <summary>Occurs when the user asks to see history from the UpdateManager UI, UpdateProcessController will indicate to the consumer to close any active UI related to the specified update.</summary>
        public event EventHandler<UpdateEventArgs> UpdateInstallCancelled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateInstallCancelled, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateInstallCancelled, value); }
        }

        /// <summary>Occurs when a specified update has been installed</summary>
        public event EventHandler<UpdateStatusEventArgs> UpdateInstalled
        {
            // Raised by OnUpdateInstalled and also by OnUpdateInstallationFailed, so subscribers
            // must read the success flag rather than assume success.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateInstalled, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateInstalled, value); }
        }

        /// <summary>Occurs when a product in the install list must be closed to proceed with the install</summary>
        public event EventHandler<ProductCloseRequiredEventArgs> ProductCloseRequired
        {
            // Raised only by ShowProductRunningDialog, which carries the product name in the event
            // args.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.ProductCloseRequired, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.ProductCloseRequired, value); }
        }

        /// <summary>Occurs when the product running dialog must dismiss itself</summary>
        public event EventHandler<EventArgs> ProductRunningDialogCloseRequired
        {
            // Raised only by CloseProductRunningDialog, with empty EventArgs.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.ProductRunningDialogCloseRequired, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.ProductRunningDialogCloseRequired, value); }
        }

        /// <summary>Occurs when an update is starting the downloading process</summary>
        public event EventHandler<UpdateEventArgs> UpdateDownloading
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateDownloading, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateDownloading, value); }
        }

        /// <summary>Occurs when the user asks to see history from the UpdateManager UI, UpdateDownloadController will indicate to the consumer to close any active UI.</summary>
        public event EventHandler<UpdateEventArgs> UpdateDownloadCancelled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadCancelled, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadCancelled, value); }
        }

        /// <summary>Occurs when the progress of the current update has changed </summary>
        public event EventHandler<UpdateDownloadProgressUpdatedEventArgs> UpdateDownloadProgressUpdated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadProgressUpdated, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadProgressUpdated, value); }
        }

        /// <summary>Occurs when the current download rate is measured</summary>
        public event EventHandler<DownloadRateUpdatedEventArgs> DownloadRateUpdated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.DownloadRateUpdated, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.DownloadRateUpdated, value); }
        }

        /// <summary>Occurs when the current download is paused</summary>
        public event EventHandler<UpdateEventArgs> UpdateDownloadPaused
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadPaused, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadPaused, value); }
        }

        /// <summary>Occurs when the current download is resumed after having been paused</summary>
        public event EventHandler<UpdateEventArgs> UpdateDownloadResumed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadResumed, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadResumed, value); }
        }

        /// <summary>Occurs when an update has been downloaded</summary>
        public event EventHandler<UpdateStatusEventArgs> UpdateDownloaded
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateDownloaded, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateDownloaded, value); }
        }

        /// <summary>Occurs when the install list is populated</summary>
        public event EventHandler<UpdateListPopulatedEventArgs> InstallListPopulated
        {
            // Raised by OnUpdateInstalling with a one-element list each time.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.InstallListPopulated, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.InstallListPopulated, value); }
        }

        /// <summary>Occurs when the download list is populated</summary>
        public event EventHandler<UpdateListPopulatedEventArgs> DownloadListPopulated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.DownloadListPopulated, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.DownloadListPopulated, value); }
        }

        /// <summary>Occurs when the update process has commenced</summary>
        public event EventHandler UpdateProcessStarted
        {
            // Raised once for each window, at the end of ShowInstallDialog after the view exists.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateProcessStarted, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateProcessStarted, value); }
        }

        /// <summary>Occurs when all update processing is done</summary>
        public event EventHandler<UpdateProcessCompletedEventArgs> UpdateProcessCompleted
        {
            // Raised by OnAllUpdatesInstalled, after which the driver blocks until Complete; a
            // subscriber that never calls Complete leaves that call waiting.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateProcessCompleted, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateProcessCompleted, value); }
        }

        /// <summary>Occurs when this update process is cancelled, most likely by the product cancel button</summary>
        public event EventHandler UpdateProcessCancelled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateProcessCancelled, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateProcessCancelled, value); }
        }

        /// <summary>Occurs when the selected update process has indicated it is wants to destroy itself.</summary>
        public event EventHandler Finished
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.Finished, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.Finished, value); }
        }

        /// <summary>This event is fired when an error dialog needs to be shown</summary>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            // Raised by ShowErrorDialog only while an install window is open.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.ErrorOccurred, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.ErrorOccurred, value); }
        }

        /// <summary>Occurs when device is waken up from system standby, user has selected wired connection, and there is no wired connection in this point.</summary>
        public event EventHandler NoConnectionOnResumeFromSystemStandby
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.NoConnectionOnResumeFromSystemStandby, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.NoConnectionOnResumeFromSystemStandby, value); }
        }

        /// <summary>
        /// Not raised anywhere in this class.
        /// </summary>
        public event EventHandler SelfUpdateInstalling
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.SelfUpdateInstalling, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.SelfUpdateInstalling, value); }
        }

        /// <summary>Occurs when a specified self-update that requires restart has been installing.  In such case, SelfUpdateInstallingRestartRequired and SelfUpdateInstalling events are fired back to back.</summary>
        public event EventHandler SelfUpdateInstallingRestartRequired
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.SelfUpdateInstallingRestartRequired, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.SelfUpdateInstallingRestartRequired, value); }
        }

        /// <summary>
        /// Raised by OnUpdateInstalling for updates that require a restart; the args passed are
        /// UpdateEventArgs, so a handler can cast them to reach the update.
        /// </summary>
        public event EventHandler UpdateInstallingRestartRequired
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.UpdateInstallingRestartRequired, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateInstallingRestartRequired, value); }
        }

        /// <summary>Occurs when the exit request is received from the view</summary>
        public event EventHandler<ExitRequiredEventArgs> ExitRequired
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.ExitRequired, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.ExitRequired, value); }
        }

        /// <summary>Occurs when a specified self-update that requires restart has been installed.</summary>
        public event EventHandler<SelfUpdateRestartRequiredStatusEventArgs> SelfUpdateInstallingRestartRequiredStatus
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.SelfUpdateInstallingRestartRequiredStatus, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.SelfUpdateInstallingRestartRequiredStatus, value); }
        }

        /// <summary>Occurs when the update requires download and the download size is calculated.</summary>
        public event EventHandler<DownloadSizeCalculatedEventArgs> DownloadSizeCalculated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.DownloadSizeCalculated, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.DownloadSizeCalculated, value); }
        }

        /// <summary>Occurs when the pushed event that requires restart has been installed.</summary>
        public event EventHandler<EventArgs> RestartRequired
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add { AddEventSubscriber(UpdateProcessControllerEvent.RestartRequired, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove { RemoveEventSubscriber(UpdateProcessControllerEvent.RestartRequired, value); }
        }

        #endregion

        #region User/UI interactions

        /// <summary>Sets the current download to paused, at the client's request</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PauseDownloads()
        {
            // pausing not supported
        }

        /// <summary>Resumes the current download</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResumeDownloads()
        {
            // pausing not supported
        }

        /// <summary>Cancels the current download</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Cancel()
        {
            // cancelling not supported
        }

        /// <summary>Cancels the installation for a locked product</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CancelFromProductRunningForm()
        {
            // The Cancel stays recorded until the next ShowProductRunningDialog resets it to None.
            productRunningFormInvocationResult = DialogResult.Cancel;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DialogResult ProductRunningFormCancelled()
        {
            return productRunningFormInvocationResult;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Complete()
        {
            this.updateProcessCompletedStatusRead.Set();
        }

        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartUpdateProcess(IList<Update> updatesRequiringDownload, IList<Update> updatesReadyToInstall, int maxDownloads, IUpdateQuery updateQuery)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #endregion
    }
}
