/*
 * Runs push updates end to end for a service that talks to a separate user-facing push app over
 * remoting. Process is the entry point and needs Initialize to have succeeded first. It connects
 * to the push app, applies its proxy settings and asks it for the offered updates. It then filters
 * them by activation data, registry-based version checks and installed software, and turns the
 * survivors into cached jobs. ProcessAllPushUpdates works the cache from the front: it fetches
 * each job by BITS download or network copy, verifies hashes, asks the user where required and
 * installs through the injected installer. A lock object guards flags shared with the ping thread,
 * BITS callbacks and remoting callers, two ManualResetEvents hand control between the download
 * loop and StopPushDownload, and static lists of failed and already-notified updates outlive each
 * run and block dependent installs.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Security.AccessControl;
using System.Security.Principal;

using SharpBits.Base;

using Torlalor.UpdateManager.Remoting;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.ToolLicensing.Tll;
using Torlalor.UpdateManager.Utilities;
using Torlalor.UpdateManager.UpdateProcess;
using Torlalor.UpdateManager.Unmanaged;

namespace Torlalor.UpdateManager.PushLib
{
    /// <summary>
    /// Class that processes push updates
    /// </summary>
    public sealed class PushManager : DisposableMarshalByRefObject, IUpdateSync
    {
        #region static
        /// <summary>
        /// Delay Time in minutes
        /// </summary>
        public static readonly int PushSchedulerDelayTime = 10;   

        /// <summary>
        /// Updates whose BITS job ended in a non-recoverable state. It is static, so it spans every
        /// instance and run, and nothing in this class clears it. InstallNonSelfPushUpdates refuses
        /// any update that lists one of these as a prerequisite.
        /// </summary>
        private static List<Update> _failedUpdates = new List<Update>();

        /// <summary>
        /// Failed updates that we have already notified the user about.
        /// </summary>
        private static List<Update> _alreadyNotifiedUpdates = new List<Update>();

        /// <summary>
        /// Error number raised when the update check fails and shown by the reminder dialog; it is
        /// passed unchanged to ErrorException and ShowErrorReminderDialog.
        /// </summary>
        private const int CheckForUpdatesError = 6003;
        /// <summary>
        /// Error number shown and thrown for BITS download failures: a job already in the error
        /// state, three transient errors in a row, or a terminal job state.
        /// </summary>
        private const int BitsDownloadError = 6500;
        /// <summary>
        /// Trust flag an activation record must carry for its update to be kept. Any other value, a
        /// disabled record or a missing record drops the update in CheckForUpdates.
        /// </summary>
        private const uint ActivationCompletedTrustFlag = 7;
        #endregion

        #region Public Events

        /// <summary>
        /// This event is raised when Push Updates wants to lunch Push UI
        /// </summary>
        public event EventHandler PusAppLaunchRequested
        {
            // Subscriptions go through _padlock so handlers added and removed from remoting
            // threads can't race; raising the event reads the field without the lock.
            add { lock (_padlock) { _launchRequested += value; } }
            remove { lock (_padlock) { _launchRequested -= value; } }
        }

        private void OnPusAppLaunchRequested()
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call can't make the call throw
            // NullReferenceException.
            EventHandler pusAppLaunchRequested = _launchRequested;
            if (pusAppLaunchRequested != null)
            {
                pusAppLaunchRequested(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This event is raised when Push Updates wants to delay its processing
        /// </summary>
        public event EventHandler<PushDelayRequestedEventArgs> PushDelayRequested
        {
            add { lock (_padlock) { _delayRequested += value; } }
            remove { lock (_padlock) { _delayRequested -= value; } }
        }

        /// <summary>
        /// Asks subscribers to postpone push processing for the given span. CheckForUpdates raises
        /// it with PushSchedulerDelayTime minutes when the push app says checking isn't allowed
        /// now.
        /// </summary>
        private void OnPushDelayRequested(TimeSpan delay)
        {
            EventHandler<PushDelayRequestedEventArgs> pushDelayRequested = _delayRequested;
            if (pushDelayRequested != null)
            {
                pushDelayRequested(this, new PushDelayRequestedEventArgs(delay));
            }
        }

        /// <summary>
        /// This event is raised when a push update fails to download, install
        /// </summary>
        public event EventHandler PushAttemptFail
        {
            add { lock (_padlock) { _pushAttemptFail += value; } }
            remove { lock (_padlock) { _pushAttemptFail -= value; } }
        }

        /// <summary>
        /// Raised only after a BITS download is abandoned following three transient errors in a
        /// row; other failure paths don't raise it.
        /// </summary>
        private void OnPushAttemptFail()
        {
            EventHandler pushAttemptFail = _pushAttemptFail;
            if (pushAttemptFail != null)
            {
                pushAttemptFail(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Private Fields


        /// <summary>
        /// Push update jobs cache
        /// </summary>
        private PushUpdateJobCache _pushUpdateJobs = null;

        /// <summary>
        /// Indicating how many job failed
        /// </summary>
        private int _failIndex = 0;

        /// <summary>
        /// Wakes the download loop in DownloadAndValidate. The BITS transfer and error callbacks
        /// and StopPushDownload set it; it is reset before each wait and when Process ends.
        /// </summary>
        private ManualResetEvent _semaphore = null;
        /// <summary>
        /// Set by the download loop once it has cancelled a job at StopPushDownload's request,
        /// which lets that caller return.
        /// </summary>
        private ManualResetEvent _acknoledge = null;
        /// <summary>
        /// Stays null when the BITS service can't be reached in the constructor, which keeps
        /// Initialize from marking the instance ready.
        /// </summary>
        private BitsManager _manager = null;
        private bool _initialized = false;
        /// <summary>
        /// Guards the flags, the current BITS job and the event delegates shared between Process,
        /// the ping thread, the BITS callbacks and remoting callers.
        /// </summary>
        private object _padlock = null;
        private bool _currentlyProcessing = false;
        private IUpdateInstaller _installer = null;
        private EventHandler _launchRequested = null;
        private EventHandler<PushDelayRequestedEventArgs> _delayRequested = null;
        private EventHandler _pushAttemptFail = null;
        /// <summary>
        /// Remoting proxy to the push app. ConnectToUI obtains it, every dialog, lookup and network
        /// copy goes through it, and Process's finally block releases it.
        /// </summary>
        private IPushApp _pushUI = null;
        private bool _quitPingThread = false;
        private bool _lockUpdates = false;
        /// <summary>
        /// Ping interval returned by Process. CheckForUpdates sets it from the push app's reply;
        /// otherwise it keeps the undefined constant.
        /// </summary>
        private TimeSpan _pingDuration = UpdateManagerConstants.UndefinedPushFrequency;
        /// <summary>
        /// True while DownloadAndValidate is waiting on a BITS job. StopPushDownload runs its
        /// handshake only while this is set.
        /// </summary>
        private bool _closeBITSCommunication = false;
        private BitsJob _updateJob;
        /// <summary>
        /// Stop request from StopPushDownload. The download loop checks it after each wake, cancels
        /// the job and clears it.
        /// </summary>
        private bool _lockDownload;
        private UpdateManagerInstallationLogs _updateManagerInstallationLogs = null;
        /// <summary>
        /// Last answer from the running-product dialog. It is a field rather than a local, so both
        /// waiting loops and the checks after them share it.
        /// </summary>
        private DialogResult userResult;
        /// <summary>
        /// Set by InstallNonSelfPushUpdates when a prerequisite of the current update is in either
        /// static failure list. It is read later in the same call to choose the failure
        /// notification.
        /// </summary>
        private bool _predecessorFailed = false;
        /// <summary>
        /// Set by CheckForUpdates when the push app defers the check, so Process returns quietly
        /// instead of treating the false result as an error.
        /// </summary>
        private bool _checkDelayed = false;

        #endregion

        #region Public members

        /// <summary>
        /// True for the whole of a Process call; a second call arriving meanwhile throws instead of
        /// running alongside it.
        /// </summary>
        public bool CurrentlyProcessing
        {
            get { return _currentlyProcessing; }
            private set { lock (_padlock) { _currentlyProcessing = value; } }
        }


        private bool _installing = false;
        /// <summary>
        /// True while ProcessSingleUpdate runs, so LockUpdates refuses to lock updates in the
        /// middle of an install.
        /// </summary>
        public bool PushInstalling
        {
            get { lock (_padlock) { return _installing; } }
            private set { lock (_padlock) { _installing = value; } }
        }


        #endregion

        #region Standard Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="installer">Installer used to install push updates</param>
        public PushManager(IUpdateInstaller installer)
        {
            // Builds the events, lock and job cache. A BITS failure only logs and leaves _manager
            // null, while any other failure logs and surfaces as InvalidOperationException. The
            // instance is not ready until Initialize is called.
            try
            {
                _semaphore = new ManualResetEvent(false);
                _acknoledge = new ManualResetEvent(false);
                _padlock = new object();
                _currentlyProcessing = false;
                _installer = installer;
                _pushUI = null;
                _failIndex = 0;
                _pingDuration = UpdateManagerConstants.UndefinedPushFrequency;
                try
                {
                    _manager = new BitsManager();
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.BitsServiceError));
                    Logger.DefaultInstance.TryLog(this, ex);
                }
                

                _pushUpdateJobs = new PushUpdateJobCache();

                // Readiness is granted only by Initialize, after the cache has been bound to the
                // BITS manager.
                _initialized = false;
                
            }
            catch (Exception ex)
            {
                _initialized = false;
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushManagerNotInititalized));
                Logger.DefaultInstance.TryLog(this, ex);
                throw new InvalidOperationException(LogMessages.PushManagerNotInititalized);
            }
        }

        /// <summary>
        /// Initializes PushManager instance
        /// </summary>
        public void Initialize()
        {
            
            // Both the cache and the BITS manager must exist. With the manager missing the flag
            // stays false and every later Process call throws.
            if (_pushUpdateJobs != null && _manager != null)
            {
                _pushUpdateJobs.Initialize(_manager);
                _initialized = true;
                
            }
            else
                _initialized = false;

            
        }

        /// <summary>
        /// Processes the pending push updates.
        /// </summary>
        /// <returns>Ping duration</returns>
        public TimeSpan Process()
        {
            
            // Preconditions come first. An uninitialised instance throws, with an extra log when
            // BITS was the cause; a call while another is running throws; a locked instance
            // returns the last ping duration without contacting the push app.
            if (!_initialized)
            {
                if (_manager == null)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.BitsServiceError));
                }
                throw new InvalidOperationException(LogMessages.PushManagerNotInititalized);
            }

            if (CurrentlyProcessing)
            {
                throw new InvalidOperationException(LogMessages.PushProcessingAlreadyInProgress);
            }
            
            if (UpdatesLocked)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushProcessingInterrupted));
                return _pingDuration;
            }
            try
            {

                // From here on, the finally block clears the processing flag, stops the ping
                // thread, closes the push app proxy and saves the cache, whichever way the steps
                // below end.
                CurrentlyProcessing = true;
                // The steps run in a fixed order. The push app must be connected before its proxy
                // settings can be read, and the proxy must be applied before the update check and
                // downloads go out.
                if (ConnectToUI())
                {
                    if (InitializeProxy())
                    {
                        bool updatesAvailable = true;
                        _checkDelayed = false;
                        // A false result is either a deferral, which ends the run with the current
                        // ping duration, or a real failure. A real failure is thrown so the
                        // general catch below shows the not-attempted reminder.
                        if (!CheckForUpdates())
                        {
                            if (_checkDelayed)
                            {
                                return _pingDuration;
                            }
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.CheckForUpdatesFailed));
                            updatesAvailable = false;
                            throw new ErrorException(CheckForUpdatesError);
                        }
                        
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.CheckForUpdatesSuccessful));
                        if (updatesAvailable)
                        {
                            if (_pushUpdateJobs != null && _pushUpdateJobs.Count > 0)
                            {
                                // Only the first job in the cache is reordered against its
                                // prerequisites before processing starts; ProcessAllPushUpdates
                                // then sorts the cache by priority.
                                if(_pushUpdateJobs[0].Update.Prerequisites != null && _pushUpdateJobs[0].Update.Prerequisites.Count > 0)
                                    UpdatePrerequisites(_pushUpdateJobs[0],_pushUpdateJobs);
                            }
                            this.ProcessAllPushUpdates();
                        }
                    }
                    else
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.InitializeProxyFailed));
                    }
                }
                else
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.ConnectToUIFailed));
                }
            }
            catch (NoActiveUserException)
            {
                throw new NoActiveUserException(LogMessages.NoActiveUserMessage);
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushJobExceptionEncountered));
                Logger.DefaultInstance.TryLog( this, ex);

                // The reminder goes through the remote proxy, so a failure to show it is logged
                // rather than allowed to escape the catch block.
                if (_pushUI != null)
                {
                    try
                    {
                        _pushUI.ShowErrorReminderDialog((int)WinUpdateManagerErrors.PushUpdateNotAttempted);
                    }
                    catch (Exception ex1)
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushUIReferenceUnavailable));
                        Logger.DefaultInstance.TryLog(this, ex1);
                    }
                }
            }
            finally
            {
                // Resetting the event here keeps a late BITS notification from this run from
                // waking the next run's first wait early.
                this._semaphore.Reset();

                CurrentlyProcessing = false;
                // Stops the ping thread started by ConnectToUI. Nulling _pushUI below also ends
                // it, because that thread exits once the field no longer matches its copy.
                QuitPingThread = true;
                if (_pushUI != null)
                {
                    _pushUI.ExitPushUI();
                    IDisposable d = _pushUI as IDisposable;
                    if (d != null)
                    {
                        d.Dispose();
                    }
                    _pushUI = null;
                }
                // Saves the job cache on every exit path, so the jobs' state is kept for the next
                // run.
                _pushUpdateJobs.Save();
            }
            return _pingDuration;
        }

        /// <summary>
        /// Works on the job at index 0 on each pass. A job leaves that slot by being deleted,
        /// removed, or rotated to the back by OnFailedJob, which counts rotations in _failIndex.
        /// The loop ends when the cache is empty, when rotations equal the job count, or on a lock,
        /// a decline or a false return from ProcessSingleUpdate. Example: three jobs whose
        /// downloads all fail are rotated once each, so after the third _failIndex is 3, equal to
        /// Count, and the loop stops.
        /// </summary>
        private void ProcessAllPushUpdates()
        {
             _pushUpdateJobs.SortByPriority();
            // The rotation count restarts on each run, so failures from an earlier run don't
            // shorten this one.
            _failIndex = 0;

            while (_pushUpdateJobs.Count > 0 && _pushUpdateJobs.Count != _failIndex)
            {
                // The lock is checked before each job, again after the download and again after
                // the user's answer, so LockUpdates takes effect at the next of these points.
                if (UpdatesLocked)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushProcessingInterrupted));
                    break;
                }
                PushUpdateJob updateJob = _pushUpdateJobs[0];
                // A job marked Failed by an earlier install error is cleaned up and rotated to the
                // back rather than attempted again in this run.
                if (updateJob.Failed)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushUpdateFailed));
                    updateJob.Delete();
                    this.OnFailedJob(updateJob);
                }
                else if (!_pushUI.PushUpdateApplies(updateJob.Update))
                {
                    this.CleanUpAndDeleteJob(updateJob);
                }
                else
                {
                    bool bDownloaded = false;

                    // Network-drive updates whose files are not flagged as on the network drive
                    // skip copying and count as fetched. Any other location leaves bDownloaded
                    // false, and the job is rotated as failed.
                    if (updateJob.Update.UpdateLocation == UpdateLocation.Download)
                    {
                        bDownloaded = DownloadAndValidate(updateJob);
                    }
                    else if (UpdateLocation.NetworkDrive == updateJob.Update.UpdateLocation)
                    {
                        if (updateJob.Update.IsOnNetworkDrive)
                        {
                            bDownloaded = CopyFromNetworkDrive(updateJob);
                        }
                        else
                        {
                            bDownloaded = true;
                        }

                    }

                    if (bDownloaded)
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UpdateDownloadSucceeded) + updateJob.Update.Name);
                        if (UpdatesLocked)
                        {
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushProcessingInterrupted));
                            break;
                        }

                        //Check if the update still applies to the user, the user machine could have changed and this could no longer apply
                        if (!_pushUI.PushUpdateApplies(updateJob.Update))
                        {
                            this.CleanUpAndDeleteJob(updateJob);
                        }
                        else
                        {
                            bool userConfirmed = true;
                            // Updates that don't notify the user install without asking. Otherwise
                            // the user's answer decides, and a decline ends this run with the job
                            // still at the front of the cache.
                            if (updateJob.Update.PushInformation.NotifyUser)
                            {
                                userConfirmed = PresentUpdateToUser(updateJob);
                            }

                            if (!userConfirmed)
                            {
                                break;
                            }
                            else if (UpdatesLocked)
                            {
                                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushProcessingInterrupted));
                                break;
                            }
                            else if (!ProcessSingleUpdate(updateJob))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A download failure rotates the job to the back so the next job gets a
                        // turn.
                        this.OnFailedJob(updateJob);
                    }
                }
            }
        }
        #endregion

        #region Downloading

        /// <summary>
        /// Copies each file of a network-drive update into its local directory through the push
        /// app, which runs as the user. It first checks free space on the download directory's
        /// drive, then creates or re-secures the local directory so the user can write to it.
        /// Returns true only when every copy call completes without throwing. A space shortfall
        /// returns false with no dialog, while directory and copy failures show a reminder.
        /// </summary>
        private bool CopyFromNetworkDrive(PushUpdateJob updateItem)
        {
            bool fCopied = true;
            bool copySucceeded = false;

            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownoadFromNetwork));

            DirectoryInfo downloadDir = new DirectoryInfo(UpdateManagerConstants.DownloadDirectory);
            DriveInfo driveInfo = new DriveInfo(downloadDir.Root.FullName);
            // Compares the bytes free on the drive holding the download directory with the
            // update's declared size; for example, 40 MB free against a 50 MB update fails here.
            if (driveInfo.AvailableFreeSpace < updateItem.Update.Size)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadNotEnoughSpace));
                fCopied = false;
            }
            else
            {
                try
                {
                    // The World SID is translated to its account name, so the rule names that
                    // group whatever its localized name is.
                    string identity = new SecurityIdentifier(WellKnownSidType.WorldSid, null).Translate(typeof(NTAccount)).Value;
                    DirectorySecurity sec = new DirectorySecurity();
                    // The PushApp copies the files in as the user.
                    sec.AddAccessRule(new FileSystemAccessRule(identity, FileSystemRights.Modify, AccessControlType.Allow));

                    DirectoryInfo localDir = new DirectoryInfo(updateItem.Update.LocalDirectory);
                    if (!localDir.Exists)
                    {
                        // A new directory is created with the rule already in place; an existing
                        // directory has the new security applied to it.
                        localDir.Create(sec);
                    }
                    else
                    {
                        localDir.SetAccessControl(sec);
                    }

                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadNotEnoughSpace));
                    Logger.DefaultInstance.TryLog(this, ex);

                    _pushUI.ShowErrorReminderDialog((int)WinUpdateManagerErrors.PushDownloadFailed);

                    fCopied = false;
                }

                // Copies are attempted only when the directory could be prepared. The first
                // failing file stops the loop, and files already copied stay where they are.
                if (fCopied)
                {
                    copySucceeded = true;
                    try
                    {
                        foreach (FileInformation f in updateItem.Update.Files)
                        {
                            // The destination is a plain concatenation, so LocalDirectory must end
                            // with a path separator; a directory of C:\Updates\ and a file of
                            // a.msi give C:\Updates\a.msi.
                            _pushUI.CopyFromNetwork(f.Location, updateItem.Update.LocalDirectory + f.FileName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadError));
                        Logger.DefaultInstance.TryLog(this, ex);


                        _pushUI.ShowErrorReminderDialog((int)PushErrors.CopyFromNetworkDriveFailure);

                        copySucceeded = false;
                    }
                }

            }
            return copySucceeded;
        }

        /// <summary>
        /// Reads the user's proxy setup from the push app and records it on the static
        /// CommunicationProvider, which later update queries and CreateBITSDownloadJob read. A PAC
        /// script setup becomes a manual proxy when an address came back, and no proxy otherwise.
        /// An unrecognised mode returns false, and Process then logs the failure without checking
        /// for updates.
        /// </summary>
        private bool InitializeProxy()
        {
            bool success = false;
            ProxyInfo proxyInfo;
            ProxyMode proxyMode;
            _pushUI.GetProxySettings(out proxyInfo, out proxyMode);

            switch (proxyMode)
            {
                case ProxyMode.NoProxy:
                    CommunicationProvider.ProxyMode = ProxyMode.NoProxy;
                    success = true;
                    break;
                case ProxyMode.ManualProxy:
                    CommunicationProvider.ProxyMode = ProxyMode.ManualProxy;
                    CommunicationProvider.Proxy = proxyInfo;
                    success = true;
                    break;
                case ProxyMode.PACScript:
                    if (!String.IsNullOrEmpty(proxyInfo.Address))
                    {
                        CommunicationProvider.ProxyMode = ProxyMode.ManualProxy;
                        CommunicationProvider.Proxy = proxyInfo;
                    }
                    else
                    {
                        CommunicationProvider.ProxyMode = ProxyMode.NoProxy;
                    }
                    success = true;
                    break;
                default:
                    success = false;
                    break;
            }

            return success;
        }

        /// <summary>
        /// Maps the current thread culture to its region's English name; for example, en-AU gives
        /// Australia. A culture with no region, such as a neutral or invariant name, makes
        /// RegionInfo throw ArgumentException, and the result stays empty.
        /// </summary>
        private string GetCountry()
        {
            string country = String.Empty;

            try
            {
                country = new RegionInfo(Thread.CurrentThread.CurrentCulture.Name).EnglishName;
            }
            catch (ArgumentException)
            { }

            return country;
        }

        /// <summary>
        /// Loads the activation table from an encrypted file in the settings folder, decrypted by a
        /// native call that returns 0 on success. The XML's key and value elements are paired by
        /// position into a dictionary. A missing file, a failed decryption, no key or value
        /// elements, or any exception returns null, which makes CheckForUpdates drop every update.
        /// A repeated key, or fewer values than keys, throws inside the try and also yields null.
        /// </summary>
        private Dictionary<string, string> GetActivaionInfo()
        {
            Dictionary<string, string> hashTable = null;
            string decryptedContent;


            try
            {
                if (File.Exists(Path.Combine(UpdateManagerConstants.SettingsFolder, "ii.a")))
                {
                    if (DllImports.FileDecrypt(Path.Combine(UpdateManagerConstants.SettingsFolder, "ii.a"), out decryptedContent) == 0)
                    {
                        if (decryptedContent.Contains(@"<?xml") && decryptedContent.Contains(@"<root>"))
                        {
                            int index = decryptedContent.IndexOf(@"<root>") + "<root>".Length;
                            int index1 = decryptedContent.IndexOf(@"<?xml");
                            decryptedContent = decryptedContent.Substring(0, index1 + index + 1);
                        }
                        hashTable = new Dictionary<string, string>();
                        XmlDocument xmlDocument = new XmlDocument();

                        xmlDocument.LoadXml(decryptedContent);
                        XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("key");
                        XmlNodeList xmlNodeList1 = xmlDocument.GetElementsByTagName("value");
                        // Both lists must be non-empty. The loop reads values by key position, so
                        // it depends on keys and values appearing in matching order.
                        if (xmlNodeList.Count > 0 & xmlNodeList1.Count > 0)
                        {
                            for (int nodeCount = 0; nodeCount < xmlNodeList.Count; nodeCount++)
                            {
                                hashTable.Add(xmlNodeList[nodeCount].InnerText, xmlNodeList1[nodeCount].InnerText);
                            }
                        }
                        else
                        {
                            Logger.DefaultInstance.TryLog(this, "Error : No entries in file");
                            hashTable = null;
                        }
                    }
                    else
                    {
                        Logger.DefaultInstance.TryLog(this, "Error : File could not be decrypted please check in policy servers");
                        hashTable = null;
                    }
                }
                else
                {
                    Logger.DefaultInstance.TryLog(this, "Error : File could not be found please check in policy servers");
                    hashTable = null;
                }
            }
            catch (Exception exp)
            {
                Logger.DefaultInstance.TryLog(this, "Error: File Could not be decrypted Exception occured ->" + exp.Message + ".Please check in settings folder");
                hashTable = null;
            }
            return hashTable;

        }
        /// <summary>
        /// Accepts exactly one hard-coded product name and returns the product id and trial notice
        /// text that CheckForUpdates passes to GetActivationInfo. Any other name returns false with
        /// both outputs null.
        /// </summary>
        private bool IsValidProduct(string product, out string productId, out string balloonText)
        {
            bool isValidproduct = false;
            productId = null;
            balloonText = null;
            if (product == "Guidanz")
            {
                productId = "00000000-0000-0000-0000-000000000000";
                balloonText = "The Guidanz software is Trialware and is not licensed to run beyond "+UpdateManagerConstants.Guidanz_Trial_Period+" days or "+UpdateManagerConstants.Guidanz_Trial_Run_Count+" runs of the tool, whichever comes first.";
                isValidproduct = true;
            }
            else
            {
                productId = null;
                balloonText = null;
                isValidproduct = false;
                return isValidproduct;
            }
            return isValidproduct;
        }

        /// <summary>
        /// True for the tool names in the listed constants. CheckForUpdates uses it to drop
        /// data-pack updates for those tools when a particular product is not found among installed
        /// software.
        /// </summary>
        private bool IsValidProduct(string product)
        {
            bool isValidProduct = false;
            switch (product)
            {
                case UpdateManagerConstants.Cible:
                case UpdateManagerConstants.DigiTest3:
                case UpdateManagerConstants.DigiTestII:
                case UpdateManagerConstants.INSITE:
                case UpdateManagerConstants.INSITEU:
                case UpdateManagerConstants.INSITES:
                case UpdateManagerConstants.INSITEU6:
                case UpdateManagerConstants.INSITES6:
                case UpdateManagerConstants.LSAT:
                case UpdateManagerConstants.Manuals:
                case UpdateManagerConstants.PLDS:
                case UpdateManagerConstants.TechConnect:
                    isValidProduct = true;
                    break;
                default:
                    isValidProduct = false;
                    break;
            }
            return isValidProduct;
        }


        /// <summary>
        /// Queries the available push updates, filters them by licensing and target version, and refreshes the push job cache
        /// </summary>
        /// <returns>True, on success. Otherwise, false.</returns>
        private bool CheckForUpdates()
        {
            // Jobs built from the filtered list. They are added to the cache and also used to find
            // cached jobs that are no longer offered.
            List<PushUpdateJob> tempPushUpdateJobs = new List<PushUpdateJob>();

            bool b = false;
            List<Update> tempList = null;
            List<Update> updatesList = null;
            // Collects updates to take out of tempList after prerequisite and OS processing, so
            // every entry added here is excluded from the result.
            List<Update> torlalorUpdats = new List<Update>();
            // Updates dropped from the raw list before prerequisite processing: those with no
            // activation table at all or with a failed activation check.
            List<Update> removeList = new List<Update>();
            ToolLicensingLibrary tllLibrary = null;
            try
            {
                //Check if its okay to check for updates
                if (_pushUI.CanCheckForUpdates())
                {
                    
                    // The push app returns the offered updates and, through the out parameter, the
                    // ping interval that Process hands back to its caller.
                    updatesList = _pushUI.GetAvailablePushUpdates(out _pingDuration);


                    Logger.DefaultInstance.TryLog(this, "Created TLL Object");
                    tllLibrary = new ToolLicensingLibrary();
                    Logger.DefaultInstance.TryLog(this, "Geeting Activation Info***");
                    // Read once per check; a null table removes every update in the loop below.
                    Dictionary<string, string> hashTable = GetActivaionInfo();
                    foreach (Update update in updatesList)
                    {
                        Logger.DefaultInstance.TryLog(this, "Checking Update for ->" + update.Name);
                        if (hashTable != null)
                        {
                            string toolName = _pushUI.GetProductName(update.ProductId);
                            Logger.DefaultInstance.TryLog(this, "GetProductName for ->" + toolName);
                            // Several versioned tool names are folded into one shared name so it
                            // can match the activation table's keys.
                            switch (toolName)
                            {
                                case "INSITES6":
                                case "INSITES7":
                                    toolName = "INSITE S";
                                    break;
                                case "INSITEU6":
                                case "INSITEU7":
                                    toolName = "INSITE U";
                                    break;
                                case "TechConnect4":
                                    toolName = "TechConnect";
                                    break;
                            }

                            // The key test is case-sensitive against the upper-cased name, but the
                            // loop then matches every key that contains the name regardless of
                            // case. Each matching entry is checked, and any failing one adds the
                            // update to removeList, possibly more than once.
                            if (hashTable.Keys.Contains(toolName.ToUpper()))
                            {
                                foreach (KeyValuePair<string, string> pr in hashTable)
                                {
                                    string key = pr.Key;
                                    string value = pr.Value;
                                    if (key.ToUpper().Contains(toolName.ToUpper()))
                                    {
                                        ActivationInfo info = null;

                                        if (tllLibrary != null)
                                        {
                                            Logger.DefaultInstance.TryLog(this, "=========Tll lib was not null==========");
                                            Logger.DefaultInstance.TryLog(this, "*************product name:"+key+ "Product version:"+value);
                                            info = tllLibrary.GetActivationInfo(key, value);
                                            Logger.DefaultInstance.TryLog(this, "=========Got activation info==========");
                                            // For this entry the update survives only when an
                                            // enabled activation record carries a trust flag equal
                                            // to ActivationCompletedTrustFlag.
                                            if (info == null || info.IsDisabled || info.TrustFlag != ActivationCompletedTrustFlag)
                                            {
                                                Logger.DefaultInstance.TryLog(this, "Remove Update for >" + toolName);
                                                removeList.Add(update);
                                            }
                                        }
                                        else
                                        {
                                            Logger.DefaultInstance.TryLog(this, "****No tll lib***");
                                            torlalorUpdats.Add(update);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Names missing from the table are checked against the single
                                // product IsValidProduct accepts, using its fixed id and trial
                                // text for the activation lookup. Names that pass neither test
                                // keep their update.
                                string productId, productText;

                                if (IsValidProduct(toolName, out productId, out productText))
                                {
                                    ActivationInfo info = null;

                                    if (tllLibrary != null)
                                    {
                                        Logger.DefaultInstance.TryLog(this, "=========Tll lib was not null==========");
                                        Logger.DefaultInstance.TryLog(this, "*************product name:" + productId + "Product version:" + productText);
                                        info = tllLibrary.GetActivationInfo(productId, productText);
                                        Logger.DefaultInstance.TryLog(this, "=========Got activation info==========");
                                        if (info == null || info.IsDisabled || info.TrustFlag != ActivationCompletedTrustFlag)
                                        {
                                            Logger.DefaultInstance.TryLog(this, "Remove Update for >" + toolName);
                                            removeList.Add(update);
                                        }
                                    }
                                    else
                                    {
                                        Logger.DefaultInstance.TryLog(this, "****No tll lib***");
                                        torlalorUpdats.Add(update);
                                    }
                                }
                                else if (IsValidProduct(toolName) && !IsSoftwareInstalled(UpdateManagerConstants.Guidanz) && update.Name.Contains(UpdateManagerConstants.Guidanz_Data_Pack))
                                {
                                    // Data-pack updates for the listed tools are dropped when no
                                    // installed program's display name contains the expected
                                    // product name.
                                    torlalorUpdats.Add(update);
                                }
                            }
                        }
                        else
                        {
                            // Without an activation table no update can be verified, so each one
                            // is removed.
                            Logger.DefaultInstance.TryLog(this, "No activation info found, removing update");
                            removeList.Add(update);
                        }
                    }


                    if (removeList.Count > 0)
                    {
                        foreach (Update removeUpdate in removeList)
                        {
                            updatesList.Remove(removeUpdate);
                        }
                    }

                    //Collect Prerequisites of each update and validate if applied to end user.
                    tempList =UpdateProvider.AddPrerequisites(
                        UpdateProvider.collectOSCompatibleUpdates(
                            UpdateProvider.ProcessPrerequisiteUpdates(updatesList)));


                    // Third-party executables are kept only when the installed product's version
                    // matches and the name-and-country test below is false. A version mismatch
                    // drops them, and so does a matching version whose name fits the country rule.
                    foreach (Update torlalorUpdate in tempList)
                    {
                        if (torlalorUpdate.Type == UpdateType.Third_Party_EXE)
                        {
                            if(IsTargetProductVersionMatch(torlalorUpdate))
                            {
                                // GetCountry is compared by its upper-cased English name, so a
                                // thread culture whose region is Australia selects one branch, and
                                // every other culture, including one with no region, selects the
                                // other.
                                if (GetCountry().ToUpper() == "AUSTRALIA" && torlalorUpdate.Name.Contains("Russian") || GetCountry().ToUpper() != "AUSTRALIA" && torlalorUpdate.Name.Contains("Australian"))
                                {
                                    torlalorUpdats.Add(torlalorUpdate);
                                }
                            }
                            else
                            {
                                torlalorUpdats.Add(torlalorUpdate);
                            }
                            
                        }
                    }


                    // Entries are removed by equality, so only those present in tempList have any
                    // effect.
                    foreach (Update removeUpdate in torlalorUpdats)
                    {
                        tempList.Remove(removeUpdate);
                    }
                    
                    b = true;

                }
                else
                {
                    // A refused check asks the host to retry after PushSchedulerDelayTime minutes,
                    // 10 as declared, and flags the deferral for Process.
                    OnPushDelayRequested(TimeSpan.FromMinutes(PushSchedulerDelayTime));
                    _checkDelayed = true;
                    b = false;
                }
            }
            catch (ErrorException ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.CheckForPushUpdatesFailed));
                Logger.DefaultInstance.TryLog(this, ex);
                // Only BITS, query and server-connection errors are shown to the user; other
                // ErrorException numbers just fail the check.
                if ((int)PushErrors.BITSServiceFailure == ex.ErrorNumber || (int)PushErrors.ErrorWhileQueryingForUpdates == ex.ErrorNumber || (int)PushErrors.ServerConnectionFailure == ex.ErrorNumber)
                {
                    _pushUI.ShowErrorReminderDialog(ex.ErrorNumber);
                    b = false;
                }
                else
                {
                    b = false;
                }
            }
            catch (Exception e)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.CheckForPushUpdatesFailedEx));
                Logger.DefaultInstance.TryLog(this, e);
                Logger.DefaultInstance.TryLog(this, e.Message);
                // Unexpected exceptions, including those from the activation or registry lookups,
                // fail the whole check and show the generic reminder.
                _pushUI.ShowErrorReminderDialog(CheckForUpdatesError);
                b = false;
            }

            //Create CacheItems From List
            if (b == true)
            {
                
                // Jobs are built only when the check succeeded; on failure the cache is left as it
                // was.
                foreach (Update update in tempList)
                {
                    PushUpdateJob tempPushUpdateJob = new PushUpdateJob(update);
                    tempPushUpdateJobs.Add(tempPushUpdateJob);
                }

                foreach (PushUpdateJob pushUpdateJob in tempPushUpdateJobs)
                {
                    _pushUpdateJobs.Add(pushUpdateJob);
                }

                //Check for old jobs that do not appear on this list and remove them
                foreach (PushUpdateJob pushUpdateJob in _pushUpdateJobs.Subtract(tempPushUpdateJobs))
                {
                    // Jobs for updates that are no longer offered leave the cache first, then are
                    // deleted and disposed, in that order.
                    _pushUpdateJobs.Remove(pushUpdateJob);
                    pushUpdateJob.Delete();
                    pushUpdateJob.Dispose();
                }
            }
            return b;
        }

        /// <summary>
        /// Scans HKLM's uninstall entries for a DisplayName containing the given text, using
        /// ordinal case-sensitive matching; a query for "Suite" matches "Suite 2 Pro". Entries
        /// without a DisplayName are skipped, and a missing uninstall key returns false. A 32-bit
        /// process reads the redirected 32-bit view of that key.
        /// </summary>
        public static bool IsSoftwareInstalled(string softwareName)
        {
            string uninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(uninstallKey))
            {
                if (rk != null)
                {
                    foreach (string skName in rk.GetSubKeyNames())
                    {
                        using (RegistryKey sk = rk.OpenSubKey(skName))
                        {
                            if (sk != null)
                            {
                                string displayName = sk.GetValue("DisplayName") as string;
                                if (displayName != null)
                                {
                                    if (displayName.Contains(softwareName))
                                        return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the job, takes it out of the cache and disposes it, and the job must not be used
        /// afterwards. Callers in the processing loop rely on the removal to move on to the next
        /// job.
        /// </summary>
        private void CleanUpAndDeleteJob(PushUpdateJob item)
        {
            item.Delete();
            _pushUpdateJobs.Remove(item);
            item.Dispose();
        }

        /// <summary>
        /// Cleans up managed and unmanaged objects
        /// </summary>
        protected override void Cleanup()
        {
            // Disposes the job cache and the BITS manager and tells the push app to exit. Each
            // reference is nulled, so a repeated cleanup does nothing further.
            if (_pushUpdateJobs != null)
            {
                _pushUpdateJobs.Dispose();
                _pushUpdateJobs = null;
            }

            if (_manager != null)
            {
                _manager.Dispose();
                _manager = null;
            }

            if (_pushUI != null)
            {
                _pushUI.ExitPushUI();
                _pushUI = null;
            }
        }

        /// <summary>
        /// Returns true when the installed product's file version matches the update's version
        /// data. The product's registry key is looked up in the current-user hive, then the
        /// local-machine hive, each under the plain and the Wow6432Node path, and the first that
        /// opens is used. Only update names starting with one specific six-character prefix get an
        /// install path built from that key. Any other name leaves the path empty, no file is found
        /// and the result is false.
        /// </summary>
        private bool IsTargetProductVersionMatch(Update update)
        {

            RegistryKey registryKey = null;
            bool bFindCheck = false;
            string registryURL32bit = string.Empty;
            string registryURL64bit = string.Empty;
            string productVersion = string.Empty;
            string installPath = string.Empty;
            bool status = false;


            registryURL32bit = @"SOFTWARE\Torlalor";
            registryURL64bit = @"SOFTWARE\Wow6432Node\Torlalor";

            #region "RegistryKey For Native 32 MachineS"
            registryKey = Registry.CurrentUser.OpenSubKey(registryURL32bit, false);
            if (registryKey != null)
            {
                bFindCheck = true;
            }
            else
            {
                registryKey = Registry.CurrentUser.OpenSubKey(registryURL64bit, false);
                if (registryKey != null)
                {
                    bFindCheck = true;
                }
                else
                {
                    //Get Record from local machine 32 Native

                    registryKey = Registry.LocalMachine.OpenSubKey(registryURL32bit, false);

                    if(registryKey != null)
                    { 
                       bFindCheck = true;
                    }
                    else
                    {
                        registryKey = Registry.LocalMachine.OpenSubKey(registryURL64bit, false);
                        if (registryKey != null)
                        {
                            bFindCheck = true;
                        }
                        else
                        {
                            bFindCheck = false;
                        }
                    }
                }
            }
            #endregion

            if (bFindCheck == true)
            {
                if ("SEP400" == update.Name.Substring(0, 6))
                {
                    installPath = registryKey.GetValue("InstallPath", null) as string;
                    installPath += "sep5.exe";
                }
                // A missing installed file returns false, which drops the third-party update in
                // CheckForUpdates.
                if (installPath != null && System.IO.File.Exists(installPath) == true)
                { 
                    // A file without a ProductVersion gets placeholder text, which is then
                    // compared like a real version.
                    FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(installPath);
                    if (fvi == null)
                       {
                            productVersion = "No File Version Information";
                       }
                       else
                       {
                            if (string.IsNullOrEmpty(fvi.ProductVersion))
                            {
                                 productVersion = "No File Version Information";
                            }
                            else
                           {
                                 productVersion = fvi.ProductVersion;
                           }
                       }
                 }
                 else
                 {
                     return status;
                 }
            }

            else
            {
                return status;
            }
            //Pattern 1 , Exact match on target product version
            if (!string.IsNullOrEmpty(update.CurrentProductVersion))
            {
                // CurrentProductVersion takes precedence and is a comma-separated list matched
                // exactly without trimming, so "1.0,1.1" matches a file version of 1.1 but "1.0,
                // 1.1" does not. Only when it is empty is TargetProductVersion compared as a
                // single exact value.
                status = (update.CurrentProductVersion.Split(',').ToList()).Contains(productVersion);
            }
            else if (!string.IsNullOrEmpty(update.TargetProductVersion) && update.TargetProductVersion == productVersion)
            {
                status = true;
            }
            return status;
        }
        #endregion

        #region Lock/Unlock Related Methods

        /// <summary>
        /// Cancels an in-progress BITS download and waits until the download loop confirms it. It
        /// raises LockDownloadJob, wakes the loop through _semaphore and blocks on _acknoledge,
        /// which the loop sets after cancelling and disposing the job. When no download is waiting
        /// it returns at once.
        /// </summary>
        public void StopPushDownload()
        {
            if (CloseBITSCommunicationThread)
            {
                // Reset before signalling, so an acknowledgement left over from an earlier stop
                // can't release this wait early.
                _acknoledge.Reset();
                LockDownloadJob = true;
                _semaphore.Set();
                _acknoledge.WaitOne();
                _semaphore.Reset();
            }
        }

        /// <summary>
        /// Sets the flag that Process and ProcessAllPushUpdates check between steps. It returns
        /// false without locking while an install is running, so callers must check the result.
        /// </summary>
        public bool LockUpdates()
        {
            if (PushInstalling)
            {
                return false;
            }
            UpdatesLocked = true;
            return true;
        }

        
        /// <summary>
        /// Clears the lock, so the next Process call or loop checkpoint proceeds normally.
        /// </summary>
        public void UnlockUpdates()
        {
            UpdatesLocked = false;
        }


        #endregion

        #region Private Properties

        /// <summary>
        /// Writes take the lock but reads don't. The ping thread reads it each minute, and
        /// ConnectToUI clears it before starting a new thread.
        /// </summary>
        private bool QuitPingThread
        {
            get { return _quitPingThread; }
            set { lock (_padlock) { _quitPingThread = value; } }
        }

        /// <summary>
        /// Read without the lock at each checkpoint; LockUpdates and UnlockUpdates set it from
        /// remoting callers.
        /// </summary>
        private bool UpdatesLocked
        {
            get { return _lockUpdates; }
            set { lock (_padlock) { _lockUpdates = value; } }
        }

        private bool CloseBITSCommunicationThread
        {
            get { lock (_padlock) { return _closeBITSCommunication; } }
            set { lock (_padlock) { _closeBITSCommunication = value; } }
        }

        /// <summary>
        /// The BITS job currently being waited on. It is held behind the lock and nulled when the
        /// loop ends the job, whether it finished, failed or was cancelled.
        /// </summary>
        private BitsJob UpdateJob
        {
            get { lock (_padlock) { return _updateJob; } }
            set { lock (_padlock) { _updateJob = value; } }
        }
        #endregion

        #region IUpdateSync Members

        /// <summary>
        /// Returning null gives this remoted object an infinite lease, so remoting never
        /// disconnects it for inactivity.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private bool LockDownloadJob
        {
            get { lock (_padlock) { return _lockDownload; } }
            set { lock (_padlock) { _lockDownload = value; } }
        }


        /// <summary>
        /// Brings an update's files into its local directory and verifies them. Files already
        /// present with the right size and hash are skipped, and the rest go into one BITS job. The
        /// method then blocks, waking at least once a minute, until the job completes, fails, is
        /// stopped by StopPushDownload or hits three transient errors in a row. CheckFileHashCodes
        /// then checks every file again and deletes bad ones, and any failure there makes the
        /// result false. Low disk space and a job created in the error state are thrown as
        /// ErrorException.
        /// </summary>
        private bool DownloadAndValidate(PushUpdateJob updateItem)
        {
            bool fSucceeded = false;
            // Check if the file exists and download does not need to be reattempted.
            List<FileInformation> filesToCopy = new List<FileInformation>(updateItem.Update.Files);
            // Iterates over a copy because matching files are removed from filesToCopy inside the
            // loop.
            foreach (FileInformation f in new List<FileInformation>(filesToCopy))
            {
                if (File.Exists(updateItem.Update.LocalDirectory + f.FileName))
                {

                    FileInfo fileInfo = new FileInfo(updateItem.Update.LocalDirectory + f.FileName);
                    if (fileInfo.Length == f.Size)
                    {
                        bool hashMatches;
                        // The strongest hash present is used: SHA-256 first, then SHA-1, then MD5.
                        if (f.SHA2Hash != null)
                        {
                            hashMatches = SHA2Generator.DefaultInstance.GenerateSHA2Hash(fileInfo.FullName) == f.SHA2Hash;
                        }
                        else if (f.SHA1Hash != null)
                        {
                            hashMatches = SHA1Generator.DefaultInstance.GenerateSHA1Hash(fileInfo.FullName) == f.SHA1Hash;
                        }
                        else
                        {
                            hashMatches = MD5Generator.DefaultInstance.GenerateMD5Hash(fileInfo.FullName) == f.MD5Hash;
                        }

                        if (hashMatches)
                        {
                            filesToCopy.Remove(f);
                        }
                        else
                        {
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UpdateFileMd5HashInvalid) + f.FileName);
                        }
                    }
                    else
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UpdateFileSizeInvalid) + f.FileName);
                    }
                }
            }


            // When nothing needs fetching, the transfer counts as successful without creating a
            // BITS job.
            if (filesToCopy.Count == 0)
            {
                updateItem.DownloadResult = DownloadResult.FileTransferSuccessful;
                fSucceeded = true;
            }
            else
            {
                // The full update size is required even when only some files are missing.
                if (new DriveInfo(UpdateManagerConstants.DownloadDirectory).AvailableFreeSpace < updateItem.Update.Size)
                {

                    fSucceeded = false;
                    updateItem.DownloadResult = DownloadResult.InsufficientDiskSpaceOnClient;


                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadNotEnoughSpace) + updateItem.Update.Name);
                    // Thrown rather than returned, so the processing loop stops and Process shows
                    // the not-attempted reminder.
                    throw new ErrorException((int)PushErrors.NotEnoughDiskSpaceForDownload);
                }

                string identity = new SecurityIdentifier(WellKnownSidType.WorldSid, null).Translate(typeof(NTAccount)).Value;
                DirectorySecurity sec = new DirectorySecurity();
                // The service's BITS job writes the files; users only read them.
                sec.AddAccessRule(new FileSystemAccessRule(identity, FileSystemRights.ReadAndExecute, AccessControlType.Allow));

                DirectoryInfo localDir = new DirectoryInfo(updateItem.Update.LocalDirectory);
                if (!localDir.Exists)
                {
                    localDir.Create(sec);
                }
                else
                {
                    localDir.SetAccessControl(sec);
                }

                // Reuses a job already attached to the update when there is one, so an earlier
                // transfer is resumed rather than recreated.
                BitsJob bitsJob = CreateBITSDownloadJob(updateItem, filesToCopy);

                if (JobState.Error == bitsJob.State)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadErrorWhileDownloading) + updateItem.Update.Name + LogMessages.GetLogMessage(LogMessages.PushDownloadNotEnoughDiskError));
                    fSucceeded = false;
                    throw new ErrorException(BitsDownloadError);
                }

                // Marks a download as in flight so StopPushDownload will run its handshake, and
                // clears any stale stop request before the job starts.
                CloseBITSCommunicationThread = true;
                LockDownloadJob = false;
                UpdateJob = bitsJob;
                // BITS creates jobs suspended, so nothing transfers until Resume is called.
                UpdateJob.Resume();
                updateItem.BitsJobId = UpdateJob.JobId;
                bool jobSuccessful = false, restarted = false;
                int retryCount = 0;
                // Each pass resets the event and waits up to 60*1000 ms, one minute, so the job
                // state is polled at least that often even when BITS sends no notification.
                while (!jobSuccessful)
                {
                    _semaphore.Reset();
                    _semaphore.WaitOne(60*1000,false);
                    // A stop request cancels and disposes the job, clears its id from the update,
                    // reports failure and releases the waiting StopPushDownload caller.
                    if (LockDownloadJob)
                    {
                        UpdateJob.Cancel();
                        UpdateJob.Dispose();
                        UpdateJob = null;
                        updateItem.BitsJob = null;
                        updateItem.BitsJobId = Guid.Empty;
                        jobSuccessful = true;
                        fSucceeded = false;
                        LockDownloadJob = false;
                        CloseBITSCommunicationThread = false;
                        _acknoledge.Set();
                    }
                    else  
                    {
                        // restarted drives a count of consecutive transient errors: a transient
                        // poll adds one and any other poll resets it to zero. For example,
                        // transient, transient, transferring, transient gives 1, 2, 0, 1; three
                        // transient polls in a row reach 3 and abandon the job.
                        jobSuccessful = CheckBITSJobStatus(updateItem, out restarted, out fSucceeded);
                        if (restarted)
                        {
                            retryCount++;
                        }
                        else
                        {
                            retryCount = 0;
                        }

                        // Abandoning the job shows the BITS error reminder, cancels and disposes
                        // the job, clears its id and raises PushAttemptFail.
                        if (retryCount >= 3)
                        {
                            _pushUI.ShowErrorReminderDialog(BitsDownloadError);
                            UpdateJob.Cancel();
                            UpdateJob.Dispose();
                            updateItem.BitsJob = null;
                            updateItem.BitsJobId = Guid.Empty;
                            fSucceeded = false;
                            jobSuccessful = true;
                            CloseBITSCommunicationThread = false;
                            UpdateJob = null;
                            OnPushAttemptFail();
                        }
                    }
                }
            }

            // Runs on every path, including a cancelled or abandoned download. Any invalid file
            // forces a false result and writes a failure entry to the server log.
            int[] hashResults = CheckFileHashCodes(updateItem.Update);
            // CheckFileHashCodes signals success with a one-element array holding 0.
            if (!(hashResults.Length == 1 && hashResults[0] == 0))
            {
                fSucceeded = false;
                this._updateManagerInstallationLogs = new UpdateManagerInstallationLogs();
                if (_updateManagerInstallationLogs != null && _pushUI != null)
                {
                    String productName = _pushUI.GetProductName(updateItem.Update.ProductId);
                    _updateManagerInstallationLogs.WriteInstallationLogsOnServer(updateItem.Update, productName, false, true, true);
                }
            }
            return fSucceeded;
        }

        /// <summary>
        /// Maps the current BITS job state to the loop's next step. A finished transfer is
        /// completed so BITS releases the files to their destinations, and the job is disposed and
        /// cleared. Active states keep waiting, a transient error is reported through restarted,
        /// and a suspended job is resumed. Any other state ends the job as failed, records the
        /// update in _failedUpdates when BITS reports an error, and shows the BITS error reminder.
        /// </summary>
        private bool CheckBITSJobStatus(PushUpdateJob updateItem, out bool restarted, out bool fSucceeded)
        {
            bool jobSuccessful = false;
            restarted = false;
            JobState state = UpdateJob.State;
            if (state == JobState.Transferred || state == JobState.Acknowledged)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushBITSJobTransferComplete));

                updateItem.BitsJob = null;
                updateItem.BitsJobId = Guid.Empty;
                updateItem.DownloadResult = DownloadResult.FileTransferSuccessful;
                fSucceeded = true;
                // An acknowledged job has already been completed, so Complete is called only in
                // the transferred state.
                if (state != JobState.Acknowledged)
                    UpdateJob.Complete();
                UpdateJob.Dispose();
                jobSuccessful = true;
                CloseBITSCommunicationThread = false;
                UpdateJob = null;
            }
            else if (state == JobState.Transferring || state == JobState.Connecting || state == JobState.Queued)
            {
                jobSuccessful = false;
                fSucceeded = false;
            }
            else if (state == JobState.TransientError)
            {
                restarted = true;
                jobSuccessful = false;
                fSucceeded = false;
            }
            else if (state == JobState.Suspended)
            {
                //resume the job
                UpdateJob.Resume();
                jobSuccessful = false;
                fSucceeded = false;
            }
            else
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("BITS Job state: ") + state);

                BitsError jobError = UpdateJob.Error;
                if (jobError != null)
                { 
                    // Recording the update here makes InstallNonSelfPushUpdates refuse later
                    // updates that list it as a prerequisite.
                    AddFailedUpdate(updateItem.Update);
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("Failed Update: ") + updateItem.Update.Name);
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("BITS error code: ") + jobError.ErrorCode.ToString(CultureInfo.InvariantCulture));
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("BITS error description: ") + jobError.Description);
                }
                else
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("BITS job error was null."));
                }
                
                //display error
                _pushUI.ShowErrorReminderDialog(BitsDownloadError);
                UpdateJob.Cancel();
                UpdateJob.Dispose();
                updateItem.BitsJob = null;
                updateItem.BitsJobId = Guid.Empty;
                fSucceeded = false;
                jobSuccessful = true;
                CloseBITSCommunicationThread = false;
                UpdateJob = null;
            }
            return jobSuccessful;
        }

        /// <summary>
        /// Returns the job already attached to the update when there is one. Otherwise it creates a
        /// download job, adds one source-to-destination pair per file and applies the proxy mode
        /// stored by InitializeProxy. Handlers are attached on both paths, so either kind of job
        /// can wake the waiting loop.
        /// </summary>
        private BitsJob CreateBITSDownloadJob(PushUpdateJob updateItem,List<FileInformation> fileNames)
        {
            string displayName = updateItem.Update.Name; 
            // The BITS display name is cut to its first 255 characters.
            if (displayName.Length > 255) //not to exceed 255 characters
            {
                displayName = displayName.Substring(0, 255);
            }
            BitsJob bitsJob = null;

            // An attached job keeps its existing files, priority and proxy settings; only the
            // handlers below are added to it.
            if (updateItem.BitsJob != null)
            {

                bitsJob = updateItem.BitsJob;
            }
            else
            {
                bitsJob = _manager.CreateJob(displayName, JobType.Download);
                updateItem.BitsJob = bitsJob;
                // Files are added only to a new job, and each destination is LocalDirectory plus
                // the file name.
                foreach (FileInformation update in fileNames)
                {
                    bitsJob.AddFile(update.Location,  updateItem.Update.LocalDirectory + update.FileName); 
                }


                bitsJob.Priority = JobPriority.Normal;
                // Notifications are limited to completion and error, the two events whose handlers
                // wake the download loop.
                bitsJob.NotificationFlags = NotificationFlags.TransferComplete | NotificationFlags.Error;

                ProxyInfo proxy = CommunicationProvider.Proxy;
                ProxyMode proxyMode = CommunicationProvider.ProxyMode;
                switch (proxyMode)
                {
                    case ProxyMode.NoProxy:
                        bitsJob.ProxySettings.ProxyUsage = ProxyUsage.NoProxy;
                        break;
                    case ProxyMode.ManualProxy:
                        // A manual proxy overrides BITS's own proxy detection and receives Basic
                        // credentials for the proxy. The stored password is passed through
                        // Cryption.Crypt before use.
                        bitsJob.ProxySettings.ProxyUsage =ProxyUsage.Override;
                        bitsJob.ProxySettings.ProxyList = proxy.Address;
                        bitsJob.ProxySettings.Update();

                        //add proxy credentials
                        BitsCredentials creds = new BitsCredentials();

                        creds.UserName = proxy.Username;
                        creds.Password = Cryption.Crypt(proxy.Password,15);
                        creds.AuthenticationTarget = AuthenticationTarget.Proxy;
                        creds.AuthenticationScheme =AuthenticationScheme.Basic;
                        bitsJob.AddCredentials(creds);


                        break;
                    case ProxyMode.PACScript:
                        bitsJob.ProxySettings.ProxyUsage = ProxyUsage.AutoDetect;
                        break;
                    default:

                        bitsJob.ProxySettings.ProxyUsage = ProxyUsage.NoProxy;

                        break;
                }
            }

            bitsJob.OnJobTransferred += new EventHandler<JobNotificationEventArgs>(OnJobTransferred);
            bitsJob.OnJobError += new EventHandler<JobErrorNotificationEventArgs>(OnJobError);

            return bitsJob;
        }

        /// <summary>
        /// Runs on a BITS notification thread. It only logs and wakes the download loop, which then
        /// reads the job state itself through CheckBITSJobStatus.
        /// </summary>
        private void OnJobError(object sender, JobErrorNotificationEventArgs args)
        {
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushBITSJobError));
            _semaphore.Set();
        }

        /// <summary>
        /// Gives the same wake-up as OnJobError for a finished transfer; completing the job is left
        /// to CheckBITSJobStatus.
        /// </summary>
        private void OnJobTransferred(object sender, JobNotificationEventArgs args)
        {
           Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushBITSJobTransferComplete));
            _semaphore.Set();
        }

        /// <summary>
        /// Chooses the notification form from the update's postpone and deadline settings, shows it
        /// through the push app and returns whether to install. The branches are tested in order:
        /// no postponing allowed, no limits at all, postpone limit reached, deadline passed, and
        /// otherwise a Yes/No form chosen by which limit is set. Only a No answer on a Yes/No form
        /// counts as a postponement. Example: with a limit of 3 and no deadline, a count of 1 shows
        /// the form without a force option and a No raises the count to 2; at a count of 3 the
        /// forced form appears and only OK installs.
        /// </summary>
        private bool PresentUpdateToUser(PushUpdateJob updateItem)
        {
            if (updateItem == null)
            {
                throw new ArgumentNullException("updateItem");
            }


            bool fInstall = true;

            try
            {
                PushInformation pushInfo = updateItem.Update.PushInformation;
                if (pushInfo.PostponeLimit == PushInformation.NoPostponeAllowed)
                {
                    DialogResult dialogResult = _pushUI.ShowNotificationDialog(PushNotificationFormType.OnlyOKToInstall, updateItem.Update, updateItem.PostponeCount);
                    if (DialogResult.OK != dialogResult)
                    {
                        fInstall = false;
                    }
                    else
                    {
                        fInstall = true;
                    }
                }
                else if (pushInfo.PostponeLimit == PushInformation.UnlimitedPostponement &&
                        pushInfo.ForceAfterDate == PushInformation.UnlimitedForceAfterDate)
                {
                    DialogResult dialogResult = _pushUI.ShowNotificationDialog(PushNotificationFormType.YesNo, updateItem.Update, updateItem.PostponeCount);
                    if (DialogResult.Yes == dialogResult)
                    {
                        fInstall = true;
                    }
                    else if (DialogResult.No == dialogResult)
                    {
                        updateItem.PostponeCount++;
                        fInstall = false;
                    }
                    else
                    {
                        fInstall = false;
                    }
                }
                else if (pushInfo.PostponeLimit != PushInformation.UnlimitedPostponement &&
                   updateItem.PostponeCount >= pushInfo.PostponeLimit)
                {
                    DialogResult dialogResult = _pushUI.ShowNotificationDialog(PushNotificationFormType.ForcedInstallNoPostpone, updateItem.Update, updateItem.PostponeCount);
                    if (DialogResult.OK == dialogResult)
                    {
                        fInstall = true;
                    }
                    else
                    {
                        fInstall = false;
                    }
                }
                else if (pushInfo.ForceAfterDate != PushInformation.UnlimitedForceAfterDate &&
                       DateTime.Now > pushInfo.ForceAfterDate)
                {
                    DialogResult dialogResult = _pushUI.ShowNotificationDialog(PushNotificationFormType.ForcedInstallUntilDate, updateItem.Update, updateItem.PostponeCount);
                    if (DialogResult.OK == dialogResult)
                    {
                        fInstall = true;
                    }
                    else
                    {
                        fInstall = false;
                    }
                }
                else
                {
                    DialogResult dialogResult;
                    if (pushInfo.PostponeLimit == PushInformation.UnlimitedPostponement)
                    {
                        dialogResult = _pushUI.ShowNotificationDialog(PushNotificationFormType.YesNoNoPostpone, updateItem.Update, updateItem.PostponeCount);
                    }
                    else if (pushInfo.ForceAfterDate == PushInformation.UnlimitedForceAfterDate)
                    {
                        dialogResult = _pushUI.ShowNotificationDialog(PushNotificationFormType.YesNoNoForce, updateItem.Update, updateItem.PostponeCount);
                    }
                    else
                    {
                        dialogResult = _pushUI.ShowNotificationDialog(PushNotificationFormType.YesNo, updateItem.Update, updateItem.PostponeCount);
                    }

                    if (DialogResult.Yes == dialogResult)
                    {
                        fInstall = true;
                    }
                    else if (DialogResult.No == dialogResult)
                    {
                        updateItem.PostponeCount++;
                        fInstall = false;
                    }
                    else
                    {
                        fInstall = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure showing the form, including a lost push app connection, is logged
                // and rethrown as a notification-failed ErrorException, which ends the run through
                // Process's handler.
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.NotificationResultException));
                Logger.DefaultInstance.TryLog(this, ex);
                fInstall = false;
                throw new ErrorException((int)WinUpdateManagerErrors.PushUpdateNotificationFailed);
            }

            return fInstall;
        }
        #endregion

        #region Install Methods

        /// <summary>
        /// Installs one fetched update and returns whether the loop should move on to the next job.
        /// PushInstalling stays set for the whole call. A running product is handled here for three
        /// named tools and through ProcessIndividualProductsUpdates for the rest. The install is
        /// then either a self-update, which stops the loop, or a product update, which lets it
        /// continue.
        /// </summary>
        private bool ProcessSingleUpdate(PushUpdateJob updateItem)
        {
            PushInstalling = true;
            bool fInstall = true;
            bool fRetryLater = true;
            try
            {
                if (updateItem.Update.PushInformation.NotifyUser)
                {
                    _pushUI.ShowInstallDialog();
                    _pushUI.OnUpdateInstalling(updateItem.Update);
                }
                #region "Process Products Push updates"
                if (ProductTypes.None != updateItem.Update.Product)
                {
                    string productName = _pushUI.GetProductName(updateItem.Update.ProductId);
                    // For these three products, conflicts are detected through
                    // SoftwareConflictMonitor rather than the push app's running check.
                    if (productName == "INSITEU" || productName == "LSAT" || productName == "Manuals")
                    {
                        if (updateItem.Update.PushInformation.NotifyUser)
                        {
                            if (SoftwareConflictMonitor.HasConflict())
                            {
                                _pushUI.ShowProductRunningDialog(_pushUI.GetProductName(updateItem.Update.ProductId));
                                // Polls every UpdateManagerConstants.TimeStamp until the conflict
                                // clears or the user cancels the running-product dialog.
                                while (SoftwareConflictMonitor.HasConflict())
                                {
                                    userResult = _pushUI.ProductRunningFormCancelled();
                                    if (DialogResult.Cancel == userResult)
                                    {
                                        // A cancel counts as a postponement only under a finite
                                        // limit that has not been reached, so the count never goes
                                        // past the limit.
                                        if (updateItem.Update.PushInformation.PostponeLimit != PushInformation.UnlimitedPostponement
                                            &&
                                            updateItem.PostponeCount < updateItem.Update.PushInformation.PostponeLimit)
                                        {
                                            updateItem.PostponeCount++;
                                        }
                                        // Cancelling stops the install and makes the method return
                                        // false, which ends the whole run.
                                        fInstall = false;
                                        fRetryLater = false;
                                        break;
                                    }
                                    Thread.Sleep(UpdateManagerConstants.TimeStamp);
                                }
                                if (DialogResult.Cancel != userResult)
                                {
                                    _pushUI.CloseProductRunningDialog();
                                    fInstall = true;
                                }
                            }
                        }
                        else
                        {
                            //push update applies but its not silent and the product is running
                            if (SoftwareConflictMonitor.HasConflict())
                            {
                                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushUpdateInstallDelayedProductRunning) + updateItem.Update.Name);

                                // Without notification the install is skipped and counted. The
                                // true return sends the loop back to this same job, and the third
                                // skip resets the counter, records the update as notified and
                                // takes its job out of the cache so the loop moves on.
                                fInstall = false;
                                updateItem.InstallAttempts++;
                                if (updateItem.InstallAttempts >= 3)
                                {
                                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushUpdateInstallSkipUpdate) + updateItem.Update.Name);
                                    // There is no successful reporting to Policy Server. Otherwise you need to set InstallAttempts /DownloadResult property of updateItem
                                    updateItem.InstallAttempts = 0;
                                    if (!_alreadyNotifiedUpdates.Contains(updateItem.Update))
                                    {
                                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushUpdateInstallNotify) + updateItem.Update.Name);
                                        _alreadyNotifiedUpdates.Add(updateItem.Update);

                                        if (_pushUpdateJobs.Contains(updateItem))
                                        {
                                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushRemoveUpdateFromPushJobs) + updateItem.Update.Name);
                                            _pushUpdateJobs.Remove(updateItem);
                                        }
                                    }
                                    else
                                    {
                                        if (_pushUpdateJobs.Contains(updateItem))
                                        {
                                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushRemoveUpdateFromPushJobs) + updateItem.Update.Name);
                                            _pushUpdateJobs.Remove(updateItem);
                                        }
                                    }
                                }
                            }

                        }
                    }
                    // Other products always go through ProcessIndividualProductsUpdates; the three
                    // named ones do only when the conflict check above allowed installing.
                    if (fInstall || productName != "INSITEU" && productName != "LSAT" && productName != "Manuals")
                    {
                        ProcessIndividualProductsUpdates(updateItem, ref fInstall, ref fRetryLater);
                    }
                }
                #endregion
                if (fInstall)
                {
                    // Each attempt is counted before installing, so ShouldOutputErrorBalloon sees
                    // this attempt when judging a failure.
                    updateItem.InstallAttempts++;
                    if (ProductTypes.None == updateItem.Update.Product)
                    {
                        // A self-update returns false, so nothing else runs after the updater is
                        // launched.
                        InstallSelfPushUpdates(updateItem);
                        fRetryLater = false;
                    }
                    else
                    {
                        InstallNonSelfPushUpdates(updateItem);
                        fRetryLater = true;
                    }
                }
                return fRetryLater;
            }
            finally
            {
                PushInstalling = false;
            }
        }

        /// <summary>
        /// Launches the update manager's own updater through the installer. On success it writes
        /// local history and a server log entry. On failure it shows an error only when
        /// ShouldOutputErrorBalloon allows, as a dialog for notifying updates and as a reminder
        /// otherwise. The job stays in the cache either way.
        /// </summary>
        private void InstallSelfPushUpdates(PushUpdateJob updateItem)
        {

            bool exeLaunched;


            exeLaunched = _installer.StartSelfUpdate(updateItem.Update, -1);
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushSelfUpdateLaunchExe));
            if (exeLaunched)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushSelfUpdateLaunchSuccessful));
                if (ProductTypes.None == updateItem.Update.Product)
                {
                    new CsvWriter().WriteInstallationHistory(updateItem.Update, UpdateManagerConstants.TorlalorUpdateManagerTitle, false, true);
                    new UpdateManagerInstallationLogs().WriteInstallationLogsOnServer(updateItem.Update, UpdateManagerConstants.TorlalorUpdateManagerTitle, false, true, false);
                }

                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushSelfUpdateDeleteSchedulerEntry));
            }
            else if (ShouldOutputErrorBalloon(updateItem, false))
            {
                if (updateItem.Update.PushInformation.NotifyUser)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushSelfUpdateCouldNotLaunchExe));
                    _pushUI.ShowErrorDialog((int)PushErrors.FailedToInstallSelfUpdate);
                }
                else
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushSelfUpdateCouldNotLaunchExe));
                    _pushUI.ShowErrorReminderDialog((int)PushErrors.FailedToInstallSelfUpdate);
                }
            }
        }

        #region "Process Individual Products Push updates"
        /// <summary>
        /// Installs a product update unless one of its prerequisites is in the static failed or
        /// already-notified lists. The steps run in order: lock the product, record the version to
        /// be installed, run the installer, then run the post-install handlers, and any exception
        /// goes to HandleInstallException. History, server logs and the product unlock are written
        /// in every case. The result then decides between deleting the job and adding the update to
        /// the notified list, which blocks updates that depend on it.
        /// </summary>
        private void InstallNonSelfPushUpdates(PushUpdateJob updateItem)
        {
            bool fInstall = true;
            try
            {
                _predecessorFailed = false; //true=conflict, so do not install. if found any predecessor updates in failed updates list or in already notified updates list

                if (updateItem.Update != null)
                {
                    // Each prerequisite id is compared with both static lists, and the first match
                    // stops the search.
                    foreach (string successorId in updateItem.Update.PrerequisitesId)
                    {
                        if (successorId != null)
                        {
                            if(_failedUpdates != null && _failedUpdates.Count > 0)
                            {
                                //find out whether this update has predecessor. 
                                foreach(Update failedUpdate in _failedUpdates)
                                {
                                    if(failedUpdate != null && successorId == failedUpdate.UpdateId)
                                    {
                                        Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(LogMessages.PushUpdateCheckPredcessorInFailedUpdates) + successorId);
                                        _predecessorFailed = true;

                                        break;
                                    }
                                }
                            }

                            if (_predecessorFailed)
                            {
                                break;
                            }
        
                            if(_alreadyNotifiedUpdates != null && _alreadyNotifiedUpdates.Count > 0)
                            {
                                foreach(Update failedNotifiedUpdate in _alreadyNotifiedUpdates)
                                {
                                    if(failedNotifiedUpdate != null && successorId == failedNotifiedUpdate.UpdateId)
                                    {
                                        Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(LogMessages.PushUpdateCheckPredcessorInAlreadyNotifiedUpdates) + successorId);
                                        _predecessorFailed = true;
                                        break;
                                    }
                                }
                            }

                            if (_predecessorFailed)
                            {
                                break;
                            }
                        }
                    }

                }

                if (!_predecessorFailed)
                {
                    SetProductLock(updateItem);

                    updateItem.Update.VersionToBeInstalled = GetProductVersion(updateItem.Update);

                    RunPushPreInstallActions(updateItem);
                    RunPushPostInstallActions(updateItem);
                    fInstall = true;
                }
                else
                {
                    fInstall = false;
                    // Thrown so the shared catch reports the unmet prerequisite like any other
                    // install error.
                    throw new ErrorException((int)UpdateManagerErrors.PrerequisiteNotSatisfied);
                }
            }
            catch (Exception ex)
            {
                HandleInstallException(updateItem, ex);
                fInstall = false;
            }
            finally
            {
                // These run even when locking failed or was skipped for a third-party executable.
                WriteInstallationHistory(updateItem.Update, false, true);
                WriteInstallationLogsOnServer(updateItem.Update, false, true);
                _pushUI.UnlockProduct(updateItem.Update.ProductId);
            }

            if (fInstall)
            {
                // Only Success and RebootRequested count as installed; any other result fails the
                // update.
                if (updateItem.Update.UpdateResult == UpdateResult.Success || updateItem.Update.UpdateResult == UpdateResult.RebootRequested)
                {
                    fInstall = true;
                }
                else
                {
                    if (ShouldOutputErrorBalloon(updateItem, false))
                    {
                        // Among the other results, only the value -3 gets its own dialog here. All
                        // of them mark the job Failed when a message is allowed, or rotate it
                        // otherwise.
                        if (-3 == (int)updateItem.Update.UpdateResult)
                        {
                            if (updateItem.Update.PushInformation.NotifyUser)
                            {
                                _pushUI.ShowErrorDialog((int)updateItem.Update.UpdateResult);
                            }
                            else
                            {
                                _pushUI.ShowErrorReminderDialog((int)updateItem.Update.UpdateResult);
                            }
                        }
                        updateItem.Failed = true;
                    }
                    else
                    {
                        OnFailedJob(updateItem);
                    }
                    fInstall = false;
                }
            }

            // The closing notification is sent only when a message is allowed: a success or
            // failure summary, or a failed-install notice when a prerequisite blocked the install.
            if (ShouldOutputErrorBalloon(updateItem, fInstall))
            {
                _pushUI.ShowInstallDialog();

                if (!_predecessorFailed)
                {    
                    _pushUI.OnUpdateInstalled(updateItem.Update);
                    _pushUI.OnAllUpdatesInstalled(!fInstall);
                    
                }
                else //if any prerequisite of this update is in the failed updates list or already notified updates list
                {
                    _pushUI.OnUpdateInstallationFailed(updateItem.Update);
                }
            }
            if (fInstall)
            {
                CleanUpAndDeleteJob(updateItem);
            }
            else 
            {
                // Failed updates are remembered so dependent updates later in this run or a later
                // one are refused.
                if (!_alreadyNotifiedUpdates.Contains(updateItem.Update))
                {
                    _alreadyNotifiedUpdates.Add(updateItem.Update);
                }
                

            }
        }

        /// <summary>
        /// Writes Installation History
        /// </summary>
        /// <param name="update">Currently installing update</param>
        /// <param name="autoInstall">True if update is m_blnAutoInstalled</param>
        /// <param name="pushInstall">True if update is push</param>
        public void WriteInstallationHistory(Update update, bool autoInstall, bool pushInstall)
        {
            // Writes a CSV history entry under the product's name only when the push app has
            // history enabled for that product; a null update writes nothing.
            if (null == update)
            {
                return;
            }

            if (_pushUI.IsShowHistoryEnabled(update.ProductId))
            {
                string logFromID = _pushUI.GetProductName(update.ProductId);
                CsvWriter csvWriter = new CsvWriter();
                csvWriter.WriteInstallationHistory(update, logFromID, autoInstall, pushInstall);
            }
        }

        /// <summary>
        /// Writes Installation Logs On Server
        /// </summary>
        /// <param name="update">Currently installing update</param>
        /// <param name="autoInstall">True if update is m_blnAutoInstalled</param>
        /// <param name="pushInstall">True if update is push</param>
        public void WriteInstallationLogsOnServer(Update update, bool autoInstall, bool pushInstall)
        {
            // A new log writer is created on every call and kept in
            // _updateManagerInstallationLogs, and entries are filed under the product name the
            // push app reports.
            _updateManagerInstallationLogs = new UpdateManagerInstallationLogs();
            if (_updateManagerInstallationLogs != null && _pushUI != null)
            {
                String productName = _pushUI.GetProductName(update.ProductId);
                _updateManagerInstallationLogs.WriteInstallationLogsOnServer(update, productName, autoInstall, pushInstall, false);
            }

        }

        /// <summary>
        /// Gets the version of the module installed by the update
        /// </summary>
        /// <returns>ModuleVersion</returns>
        public string GetProductVersion(Update update)
        {
            // Returns the file's product version for update types that carry one. Installer,
            // batch, third-party and application-specific types get the not-applicable constant,
            // and a file with no product version gets the no-version constant. Reading the version
            // of a missing file throws FileNotFoundException, which InstallNonSelfPushUpdates
            // catches as an install error.
            if (update == null)
            {
                throw new ArgumentNullException("update");
            }

            string moduleVersion = UpdateManagerConstants.NoFileVersion;
            // PrimaryFile must be set, and its name is appended directly to LocalDirectory.
            string moduleFileName = update.LocalDirectory + update.PrimaryFile.FileName;

            if (string.IsNullOrEmpty(moduleFileName))
            {
                return moduleVersion;
            }
            if (UpdateType.Batch_File == update.Type || UpdateType.MSP == update.Type ||
            UpdateType.MSI == update.Type || UpdateType.Third_Party_EXE == update.Type || UpdateType.Application_Specific == update.Type)
            {
                moduleVersion = UpdateManagerConstants.NAFileVersion;
            }
            else
            {
                FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(moduleFileName);
                if (fvi == null)
                {
                    moduleVersion = UpdateManagerConstants.NoFileVersion;
                }
                else
                {
                    if (string.IsNullOrEmpty(fvi.ProductVersion))
                    {
                        moduleVersion = UpdateManagerConstants.NoFileVersion;
                    }
                    else
                    {
                        moduleVersion = fvi.ProductVersion;
                    }
                }
            }
            return moduleVersion;
        }

        /// <summary>
        /// Connects to client user interface
        /// </summary>
        /// <returns>True, if connection was established. Otherwise, false.</returns>
        private bool ConnectToUI()
        {
            // When the push app isn't running, the launch event asks the host to start it. A
            // missing user session propagates as NoActiveUserException, and any other handler
            // failure becomes InvalidOperationException. If no proxy is held yet, it waits five
            // seconds before fetching one, then starts a background ping thread. With no
            // subscribers the event does nothing, and the proxy fetch goes ahead anyway.
            bool fSuccess = true;


            //This Controls If the sequence Lunchs PushAPP when both the push app and push app are down
            if (!RemotingProvider.IsPushAppRunning())
            {
                try
                {
                    OnPusAppLaunchRequested();
                    fSuccess = true;
                }
                catch (NoActiveUserException)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushConnectToUIEventhandlerCouldNotStartPushApp));
                    throw new NoActiveUserException(LogMessages.NoActiveUserMessage);
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushConnectToUIEventhandlerFail));
                    Logger.DefaultInstance.TryLog(this, ex);
                    fSuccess = false;
                    throw new InvalidOperationException(LogMessages.PushConnectToUIEventhandlerNullP);
                }
            }
            //Control ends here



            if (fSuccess)
            {
                try
                {
                    if (_pushUI == null)
                    {
                        // The 5000 ms pause gives a freshly launched push app time to register
                        // before the proxy is requested. It happens whenever no proxy is held,
                        // even if the app was already running.
                        System.Threading.Thread.Sleep(5000);
                        _pushUI = RemotingProvider.GetProvider<IPushApp>();
                        fSuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushConnectToUIEventhandlerFail));
                    Logger.DefaultInstance.TryLog(this, ex);
                    fSuccess = false;
                    throw new ErrorException((int)WinUpdateManagerErrors.CouldNotAttachToRemoteUI);
                }
            }

            if (fSuccess)
            {
                QuitPingThread = false;
                // A new ping thread starts on each call; as a background thread it won't keep the
                // process alive.
                Thread pingThread = new Thread(this.PingThreadProc);
                pingThread.Name = "Ping thread";
                pingThread.Priority = ThreadPriority.BelowNormal;
                pingThread.IsBackground = true;
                pingThread.Start();
            }

            return fSuccess;
        }

        /// <summary>
        /// Pings the client interface to determine if still alive
        /// </summary>
        private void PingThreadProc()
        {
            // Works on a copy of the proxy taken at start and stops once QuitPingThread is set,
            // the field points elsewhere, or a ping throws. Pings are one minute apart, so a stop
            // takes effect within 60 seconds.
            IPushApp pushUI = _pushUI;
            while (!QuitPingThread && pushUI == _pushUI)
            {
                if (pushUI == null)
                {
                    break;
                }

                try
                {
                    pushUI.Ping();
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushUIReferenceUnavailable));
                    Logger.DefaultInstance.TryLog(this, ex);
                    break;
                }
                Thread.Sleep(60000);
            }
        }

        /// <summary>
        /// Checks all prerequisites files ensuring that their prerequisites override any duplicates.
        /// </summary>
        /// <param name="job"></param>
        /// <param name="updateCache"></param>
        private void UpdatePrerequisites(PushUpdateJob job, PushUpdateJobCache updateCache)
        {
            // Reorders the cache around one job's prerequisite links using Remove followed by Add.
            // When the job is itself a prerequisite, each cached update that depends on it is
            // re-added after its own prerequisites other than this job. Otherwise the job is
            // re-added once for each prerequisite id that matches a cached prerequisite. Index
            // errors and other exceptions are logged and swallowed, leaving the order as far as it
            // got.
            try
            {
                    if (job.Update.IsPrerequisite)
                    {
                        //Iterate all updates checking the individual prerequisites.
                        //prerequisite found

                        for (int i = 0; i < updateCache.Count - 1; i++)
                        {
                            PushUpdateJob update = updateCache[i];
                            //Search for any update that has this update as a prerequisite and move that one ahead of this one

                            if (update.Update != null && update.Update.Prerequisites != null && update.Update.Prerequisites.Count > 0)
                            {
                                Boolean foundPredecessor = false;
                                foreach (string predecessorId in update.Update.PrerequisitesId)
                                {
                                    if (predecessorId != null && predecessorId == job.Update.UpdateId)
                                    {
                                        foundPredecessor = true;
                                        break;
                                    }
                                }
                                if (foundPredecessor)
                                {
                                    UpdatePrerequisitesForJobInCache(update, job, updateCache);
                                }
                            }
                        }
                    }
                    else if (job.Update.Prerequisites != null && job.Update.Prerequisites.Count > 0)
                    {
                        //Ensure that any prerequisites are moved in front of this item
                        //move all prerequisites ahead of this one (by simply removing and adding)
                        foreach (string successorId in job.Update.PrerequisitesId)
                        {
                            if (successorId != null)
                            {
                                for (int i = 0; i < updateCache.Count; i++)
                                {
                                    if (updateCache[i].Update.IsPrerequisite)
                                    {
                                        if (successorId == updateCache[i].Update.UpdateId)
                                        {
                                            //Remove and add
                                            _pushUpdateJobs.Remove(job);
                                            _pushUpdateJobs.Add(job);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushUpdatePredecessorExceptionMessageArgumentOutOfRangeException));
                Logger.DefaultInstance.TryLog(this, ex);
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushUpdatePredecessorExceptionMessageGeneralException));
                Logger.DefaultInstance.TryLog(this, ex);
            }
        }

        /// <summary>
        /// Moves the prerequisites of the given item and the item itself to the end of the cache
        /// </summary>
        /// <param name="predecessor"></param>
        /// <param name="addItem"></param>
        /// <param name="updateCache"></param>
        private void UpdatePrerequisitesForJobInCache(PushUpdateJob predecessor, PushUpdateJob addItem, PushUpdateJobCache updateCache)
        {
            // Re-adds each cached prerequisite of the dependent job except addItem, then re-adds
            // the dependent itself, so the dependent is added after them.
            foreach (string predecessorId in predecessor.Update.PrerequisitesId)
            {
                if (predecessorId != null)
                {
                    //Find update with guid matching this one
                    for (int i = 0; i < updateCache.Count; i++)
                    {
                        //Match update guid
                        if (updateCache[i] != null && predecessorId == updateCache[i].Update.UpdateId)
                        {
                            if (predecessorId != addItem.Update.UpdateId)
                            {
                                PushUpdateJob prerequisite = updateCache[i];
                                _pushUpdateJobs.Remove(prerequisite);
                                _pushUpdateJobs.Add(prerequisite);
                            }
                        }
                    }

                }
            }

            _pushUpdateJobs.Remove(predecessor);
            _pushUpdateJobs.Add(predecessor);
        }


      

        /// <summary>
        /// Post installation tasks
        /// </summary>
        /// <param name="updateItem">Item to be installed</param>
        private void RunPushPostInstallActions(PushUpdateJob updateItem)
        {
            // Runs the update's post-install handler. Every exception, an ErrorException included,
            // is rethrown wrapped with the post-install error number, so HandleInstallException
            // reports that stage.
            try
            {
                updateItem.Update.OnInstalled();
            }
            catch (ErrorException ex)
            {
                throw new ErrorException(PushErrors.ErrorInvokingPostInstallHandlers, ex);
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushPostInstallExceptionEncountered));
                Logger.DefaultInstance.TryLog(this, ex);
                throw new ErrorException(PushErrors.ErrorInvokingPostInstallHandlers, ex);
            }
        }

        /// <summary>
        /// Installs the automatic update.
        /// </summary>
        /// <param name="updateItem">The push update item.</param>
        private void RunPushPreInstallActions(PushUpdateJob updateItem)
        {
            // Performs the actual install through the injected installer. It stores the result on
            // the update for InstallNonSelfPushUpdates to judge and, for executable updates, the
            // process return code. An ErrorException keeps its own number; anything else is
            // wrapped with the pre-install error number.
            int commandLineReturnValue = 0;
            try
            {
                UpdateResult updateResult = _installer.InstallUpdate(updateItem.Update, out commandLineReturnValue);
                updateItem.Update.UpdateResult = updateResult;
                if (updateItem.Update is ExecutableUpdate)
                {
                    ((ExecutableUpdate)(updateItem.Update)).ReturnCode = commandLineReturnValue;
                }
            }
            catch (ErrorException ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.PushPreActionsErrorException + ex.ErrorNumber);
                throw;
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushPreActionsException));
                Logger.DefaultInstance.TryLog(this, ex);
                throw new ErrorException(PushErrors.ErrorInvokingPreInstallHandlers, ex);
            }
        }

        /// <summary>
        /// Sets a lock against the currently running product instance
        /// </summary>
        /// <param name="updateItem"></param>
        private void SetProductLock(PushUpdateJob updateItem)
        {
            // Locks the product through the push app and runs the update's installing handler;
            // third-party executables skip both. A refused lock throws ProductLockError, and other
            // failures are wrapped as FailedToLockProduct.
            try
            {
                if (UpdateType.Third_Party_EXE != updateItem.Update.Type)
                {
                    if (!_pushUI.LockProduct(updateItem.Update.ProductId))
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushMutexLockError));
                        throw new ErrorException(UpdateManagerErrors.ProductLockError);
                    }
                    updateItem.Update.OnInstalling();
                }
            }
            catch (ErrorException ex)
            {
                Logger.DefaultInstance.TryLog(this, ex);
                throw;
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushLockProductException));
                Logger.DefaultInstance.TryLog(this, ex);
                throw new ErrorException(PushErrors.FailedToLockProduct, ex);
            }
        }

        /// <summary>
        /// Handles installation exception
        /// </summary>
        /// <param name="updateItem">Update item that failed to install</param>
        /// <param name="ex">Exception that occurred upon install failure</param>
        private void HandleInstallException(PushUpdateJob updateItem, Exception ex)
        {
            // Takes the error number from an ErrorException, or uses the not-attempted number for
            // anything else. When a message is allowed it is shown, as a dialog for notifying
            // updates or as a reminder otherwise, and the job is marked Failed so the loop cleans
            // it up on its next pass. When no message is allowed, the job is rotated to the back
            // at once.
            int errorNumber = 0;
            ErrorException errorException = ex as ErrorException;
            if (errorException != null)
            {
                errorNumber = errorException.ErrorNumber;
            }
            else
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushInstallException));
                Logger.DefaultInstance.TryLog(this, ex);
                errorNumber = (int)WinUpdateManagerErrors.PushUpdateNotAttempted;
            }

            if (ShouldOutputErrorBalloon(updateItem, false))
            {
                if (updateItem.Update.PushInformation.NotifyUser)
                {
                    _pushUI.ShowErrorDialog(errorNumber);
                }
                else
                {
                    _pushUI.ShowErrorReminderDialog(errorNumber);
                }
                updateItem.Failed = true;
            }
            else
            {
                OnFailedJob(updateItem);
            }
        }

        /// <summary>
        /// Determines whether an error balloon should be shown for the update
        /// </summary>
        /// <param name="updateItem"></param>
        /// <param name="installSucceeded"></param>
        /// <returns></returns>
        private bool ShouldOutputErrorBalloon(PushUpdateJob updateItem, bool installSucceeded)
        {
            // Notifying updates always allow messages, and silent ones allow them only after a
            // failed third attempt; CompletelySilent overrides both. Example: NotifyUser false,
            // InstallAttempts 3, a failed install and CompletelySilent unset gives true, while the
            // same with CompletelySilent set gives false.
            bool shouldOutputErrorBalloon = false;

            //If its set to notify the user
            if (updateItem.Update.PushInformation.NotifyUser)
            {
                shouldOutputErrorBalloon = true;
            }
            //Else if install failed and the install attempts is greater than 3
            else if (!installSucceeded && updateItem.InstallAttempts >= 3)
            {
                shouldOutputErrorBalloon = true;
            }
            //Otherwise
            else
            {
                shouldOutputErrorBalloon = false;
            }
            //If the update is completely silent there shouldn't be any prompts or errors
            if (updateItem.Update.PushInformation.CompletelySilent)
            {
                shouldOutputErrorBalloon = false;
            }
            return shouldOutputErrorBalloon;
        }
        #endregion

        #region Product Running Checks

        /// <summary>
        /// Checks If Any Product Is Running Before Installations
        /// </summary>
        /// <param name="updateItem">Currently installing update</param>
        /// <param name="install">True if no product is running</param>
        /// <param name="retryLater">True if retry later</param>
        private void ProcessIndividualProductsUpdates(PushUpdateJob updateItem,
            ref bool install, ref bool retryLater)
        {
            // Sets install and retryLater according to whether the target product is running, as
            // the push app reports. A completely silent third-party executable installs
            // regardless. A notifying update shows the running-product dialog and polls until the
            // product stops or the user cancels, and cancelling clears both flags. A non-notifying
            // update is skipped and counted, and on the third skip its job leaves the cache.
            if (_pushUI.CheckProductIsRunning(updateItem.Update.ProductId))
            {
                if (updateItem.Update.PushInformation.CompletelySilent
                    && UpdateType.Third_Party_EXE == updateItem.Update.Type)
                {
                    install = true;
                    return;
                }
                if (updateItem.Update.PushInformation.NotifyUser)
                {
                    // This second check covers a product that stopped between the first check and
                    // now; such an update installs without a dialog.
                    if (_pushUI.CheckProductIsRunning(updateItem.Update.ProductId))
                    {
                        _pushUI.ShowProductRunningDialog(_pushUI.GetProductName(updateItem.Update.ProductId));
                        while (_pushUI.CheckProductIsRunning(updateItem.Update.ProductId))
                        {
                            userResult = _pushUI.ProductRunningFormCancelled();
                            if (DialogResult.Cancel == userResult)
                            {
                                if (updateItem.Update.PushInformation.PostponeLimit != PushInformation.UnlimitedPostponement
                                    &&
                                    updateItem.PostponeCount < updateItem.Update.PushInformation.PostponeLimit)
                                {
                                    updateItem.PostponeCount++;
                                }
                                install = false;
                                retryLater = false;
                                break;
                            }
                            Thread.Sleep(UpdateManagerConstants.TimeStamp);
                        }
                        if (DialogResult.Cancel != userResult)
                        {
                            _pushUI.CloseProductRunningDialog();
                            install = true;
                        }
                    }
                    else
                    {
                        install = true;
                        return;
                    }
                }
                else
                {
                    //push update applies but its not silent and the product is running
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushUpdateInstallDelayedProductRunning) + updateItem.Update.Name);

                    install = false;
                    install = false;
                    updateItem.InstallAttempts++;
                    if (updateItem.InstallAttempts >= 3)
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushUpdateInstallSkipUpdate) + updateItem.Update.Name);
                        // There is no successful reporting to Policy Server. Otherwise you need to set InstallAttempts /DownloadResult property of updateItem
                        updateItem.InstallAttempts = 0;
                        if (!_alreadyNotifiedUpdates.Contains(updateItem.Update))
                        {
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushUpdateInstallNotify) + updateItem.Update.Name);
                            _alreadyNotifiedUpdates.Add(updateItem.Update);

                            if (_pushUpdateJobs.Contains(updateItem))
                            {
                                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushRemoveUpdateFromPushJobs) + updateItem.Update.Name);
                                _pushUpdateJobs.Remove(updateItem);
                            }
                        }
                        else
                        {
                            if (_pushUpdateJobs.Contains(updateItem))
                            {
                                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushRemoveUpdateFromPushJobs) + updateItem.Update.Name);
                                _pushUpdateJobs.Remove(updateItem);
                            }
                        }
                    }
                }
            }
            else
            {
                install = true;
            }
        }


        /// <summary>
        /// Adds the update to the static failed list at most once, using the list's equality test,
        /// so repeats are ignored.
        /// </summary>
        private void AddFailedUpdate(Update o)
        {
            if (!_failedUpdates.Contains(o))
            {
                _failedUpdates.Add(o);
            }
        }
        #endregion

        #region JobState

        /// <summary>
        /// Validates every file of the update with its strongest recorded hash. It returns a single
        /// 0 when all are valid, otherwise one result code per file. A file with no hash keeps code
        /// 0 and is judged by comparing that with FileInfoResultValid. The validators delete files
        /// with the wrong size or hash, so a later run fetches them again. A file entry with a size
        /// of zero or less throws ArgumentOutOfRangeException instead of yielding a code, and an
        /// update with no files counts as valid.
        /// </summary>
        private int[] CheckFileHashCodes(Update update)
        {
            if (null == update)
            {
                throw new ArgumentNullException("update");
            }
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushUpdateFileVerificationStarted) + update.Name);
            int[] fileInfoResults = new int[update.Files.Count];
            bool noErrors = true;
            for (int i = 0; i < update.Files.Count; i++)
            {
                
                if (update.Files[i].SHA2Hash != null)
                {
                    fileInfoResults[i] = ComputeSHA256AndValidate(Path.Combine(update.LocalDirectory, update.Files[i].FileName), update.Files[i].Size, update.Files[i].SHA2Hash);
                }
                else if(update.Files[i].SHA1Hash != null)
                {
                    fileInfoResults[i] = ComputeSHA1AndValidate(Path.Combine(update.LocalDirectory, update.Files[i].FileName), update.Files[i].Size, update.Files[i].SHA1Hash);
                }
                else if(update.Files[i].MD5Hash != null)
                {
                    fileInfoResults[i] = ComputeMD5AndValidate(Path.Combine(update.LocalDirectory, update.Files[i].FileName), update.Files[i].Size, update.Files[i].MD5Hash);
                }
                if (fileInfoResults[i] != (int)FileInfoResult.FileInfoResultValid)
                {
                    noErrors = false;
                }
            }
            if (noErrors)
            {
                return new int[1];
            }
            else
            {
                return fileInfoResults;
            }
        }

        /// <summary>
        /// Returns a FileInfoResult code for one file. A missing file gives DoesNotExist, a wrong
        /// length or MD5 deletes the file and returns the matching code, and a match returns Valid.
        /// A null path or hash, or a size below 1, throws before the file is touched.
        /// </summary>
        private int ComputeMD5AndValidate(string filePath, long size, string hash)
        {
            if (null == filePath)
            {
                throw new ArgumentNullException("filePath");
            }
            if (null == hash)
            {
                throw new ArgumentNullException("hash");
            }
            if (size <= 0)
            {
                throw new ArgumentOutOfRangeException("size", "Integer given must be 1 or greater.");
            }
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadVerifying) + filePath);
            if (!File.Exists( filePath))
            {

                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadFileNotFound) + filePath);

                return (int)FileInfoResult.FileInfoResultDoesNotExist;
            }
            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo.Length != size)
            {
               
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadFileSizeInvalid) + filePath);

                File.Delete( filePath);
                return (int)FileInfoResult.FileInfoResultIncorrectSize;

            }
            if (MD5Generator.DefaultInstance.GenerateMD5Hash(filePath) != hash)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadFileMD5Invalid) + filePath);

                File.Delete( filePath);
                return (int)FileInfoResult.FileInfoResultIncorrectMD5;
            }
            return (int)FileInfoResult.FileInfoResultValid;
        }

        /// <summary>
        /// Runs the same checks as ComputeMD5AndValidate with a SHA-1 hash. A hash mismatch returns
        /// the same IncorrectMD5 code, because callers only tell valid from invalid.
        /// </summary>
        private int ComputeSHA1AndValidate(string filePath, long size, string hash)
        {
            if (null == filePath)
            {
                throw new ArgumentNullException("filePath");
            }
            if (null == hash)
            {
                throw new ArgumentNullException("hash");
            }
            if (size <= 0)
            {
                throw new ArgumentOutOfRangeException("Integer given must be 1 or greater.");
            }
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadVerifying) + filePath);
            if (!File.Exists(filePath))
            {

                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadFileNotFound) + filePath);

                return (int)FileInfoResult.FileInfoResultDoesNotExist;
            }
            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo.Length != size)
            {

                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadFileSizeInvalid) + filePath);

                File.Delete(filePath);
                return (int)FileInfoResult.FileInfoResultIncorrectSize;

            }
            if (SHA1Generator.DefaultInstance.GenerateSHA1Hash(filePath) != hash)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadFileMD5Invalid) + filePath);

                File.Delete(filePath);
                return (int)FileInfoResult.FileInfoResultIncorrectMD5;
            }
            return (int)FileInfoResult.FileInfoResultValid;
        }

        /// <summary>
        /// Runs the same checks as ComputeMD5AndValidate with a SHA-256 hash, logging a SHA-256
        /// message on mismatch but returning the shared IncorrectMD5 code.
        /// </summary>
        private int ComputeSHA256AndValidate(string filePath, long size, string hash)
        {
            if (null == filePath)
            {
                throw new ArgumentNullException("filePath");
            }
            if (null == hash)
            {
                throw new ArgumentNullException("hash");
            }
            if (size <= 0)
            {
                throw new ArgumentOutOfRangeException("Integer given must be 1 or greater.");
            }
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadVerifying) + filePath);
            if (!File.Exists(filePath))
            {

                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadFileNotFound) + filePath);

                return (int)FileInfoResult.FileInfoResultDoesNotExist;
            }
            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo.Length != size)
            {

                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadFileSizeInvalid) + filePath);

                File.Delete(filePath);
                return (int)FileInfoResult.FileInfoResultIncorrectSize;

            }
            if (SHA2Generator.DefaultInstance.GenerateSHA2Hash(filePath) != hash)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PushDownloadFileSHA256Invalid) + filePath);

                File.Delete(filePath);
                return (int)FileInfoResult.FileInfoResultIncorrectMD5;
            }
            return (int)FileInfoResult.FileInfoResultValid;
        }



        #endregion



        /// <summary>
        /// Rotates a failed job to the back of the cache and counts the rotation in _failIndex,
        /// which ProcessAllPushUpdates compares with the job count to decide when to stop.
        /// UpdatePrerequisites then reorders the cache around the job again.
        /// </summary>
        private void OnFailedJob(PushUpdateJob item)
        {
            _failIndex += 1;
            _pushUpdateJobs.Remove(item);
            _pushUpdateJobs.Add(item);

            UpdatePrerequisites(item, _pushUpdateJobs);
        }

        #endregion
    }
}
