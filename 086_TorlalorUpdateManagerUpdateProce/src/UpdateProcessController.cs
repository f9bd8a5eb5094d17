/*
 * Runs one update session: updates that need downloading are fetched by a bounded set of parallel
 * downloaders, finished downloads join an install queue, and a background installer thread drains
 * that queue in prerequisite order and asks the update query for more work whenever everything is
 * idle. The queues, the active and failed lists and the rate totals are shared between that
 * thread, downloader callbacks, power-mode events and the threads started for pause, resume,
 * cancel and complete, and one lock object guards them. StartUpdateProcess must be called first:
 * it seeds the queues, measures the connection to pick the download limit and starts the installer
 * thread. In automatic-install mode it first counts down while affected products are running, and
 * then closes them. Every state change reaches the host as an event from the base publisher, keyed
 * by UpdateProcessControllerEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.FCL_Wrappers;
using Torlalor.UpdateManager.Remoting;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.Utilities;
using Torlalor.UpdateProcess.HelperDialogs;
using Microsoft.Win32;

namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>
    /// Subscribers are stored by the base EventPublisher under an UpdateProcessControllerEvent key.
    /// The public events at the end only route add and remove to that store, and every notification
    /// in this class goes out through FireEvent with the matching key.
    /// </summary>
    internal class UpdateProcessController : EventPublisher<UpdateProcessControllerEvent>, IUpdateProcessController, IDisposable
    {
        #region Instance constructor
        /// <summary>
        /// The download limit starts at 1 and keeps that value until StartDownloadsAndInstaller
        /// replaces it with the speed-test result. Every collection is created here, so the code
        /// that runs under the lock can use it at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateProcessController()
        {
            _queuedInstallations = new Queue<Update>();
            _queuedDownloads = new Queue<IUpdateDownloader>();
            _activeDownloads = new List<IUpdateDownloader>();
            _maxDownloads = 1;
            _downloadRates = new Dictionary<Update, double>();
            _failedDownloads = new List<Update>();
            _failedInstalls = new List<Update>();
            // _syncLock is the one monitor taken by the members that touch the queues, the active
            // list, the failed lists and the rate map. Those members run on the installer thread,
            // in downloader callbacks, in power-mode events and on the pause, resume and cancel
            // threads.
            _syncLock = new object();
        }
        #endregion
         
        #region Static constructor
        /// <summary>
        /// Static state is shared by every instance in the process: the restart choice, the
        /// per-update status map, and the flag that stops that map from growing after its first
        /// fill.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static UpdateProcessController()
        {
            _restartStatus = false;
            updateInstallingStatus = new Dictionary<object, bool>();
            counterUpdate = false;
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Only one installer thread may exist per instance. A second call throws, because this
        /// class never sets _installerThread back to null. The thread runs InstallUpdates below
        /// normal priority. It is a background thread, so it does not keep the process alive on its
        /// own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void StartInstallerThread()
        {
            if (_installerThread != null)
            {
                throw new InvalidOperationException("<installer thread already running>");
            }

            _installerThread = new Thread(new ThreadStart(InstallUpdates));
            _installerThread.Priority = ThreadPriority.BelowNormal;
            _installerThread.IsBackground = true;
            _installerThread.Name = "<installer thread name>";
            _installerThread.Start();
        }

        /// <summary>
        /// Body of the installer thread. Each pass takes the next installable update, checks its
        /// prerequisites, installs it and writes history. When nothing is installable, it waits 200
        /// ms while downloads or installs remain, stops after a lost connection, or asks
        /// QueryForMoreUpdates for new work. After the loop it raises either UpdateProcessCompleted
        /// or UpdateProcessCancelled once, and then removes files left by failed installs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void InstallUpdates()
        {
            bool continueInstalling = true;
            // errorOccurred feeds the completion flag at the end. Outside automatic mode it also
            // stops later updates: once it is set, the !errorOccurred check skips every update
            // that is still dequeued, although history is still written for each one.
            bool errorOccurred = false;

            while (continueInstalling)
            {
                // Cancellation is only noticed between updates; an install that is already running
                // finishes first.
                if (_cancelled)
                {
                    break;
                }

                Update update = GetNextUpdateToInstall();
                if (update != null)
                {
                    UpdateScheduleInfo updateScheduleInfo = new UpdateScheduleInfo();
                    try
                    {
                        // In automatic mode an earlier failure is forgotten, so each update is
                        // judged on its own. In manual mode the flag stays set and the install
                        // branch below is skipped.
                        if (errorOccurred && updateScheduleInfo.scheduleInfo.AutomaticallyInstallUpdates)
                        {
                            errorOccurred = false;
                        }

                        // A prerequisite blocks this update in two ways. Its required
                        // UpdateVersion may be newer than the installed version of its product,
                        // which is reported with error number 1010. Or the prerequisite may be in
                        // one of the failed lists, which is reported with 1004. The update then
                        // counts as a failed install.
                        if (update.Prerequisites != null)
                        {
                            foreach (Update prerequisite in update.Prerequisites)
                            {
                                Version installedVersion = new Version(ProductController.GetInstalledProductVersion(prerequisite.ProductId));
                                // Version compares field by field as numbers. For example, a
                                // required 2.10.0 is newer than an installed 2.9.5, because 10 is
                                // greater than 9 in the minor field, even though the strings would
                                // sort the other way.
                                if (new Version(prerequisite.UpdateVersion) > installedVersion)
                                {
                                    Logger.DefaultInstance.TryLog(null, "<prerequisite version log prefix>" + update.Name + "<prerequisite version log separator>" + prerequisite.Name);
                                    errorOccurred = true;
                                    _failedInstalls.Add(update);
                                    FireEvent(UpdateProcessControllerEvent.UpdateInstalled, new UpdateStatusEventArgs(update, false, 1010));
                                }
                                else if (IsPrerequisiteFailed(prerequisite))
                                {
                                    errorOccurred = true;
                                    _failedInstalls.Add(update);
                                    FireEvent(UpdateProcessControllerEvent.UpdateInstalled, new UpdateStatusEventArgs(update, false, 1004));
                                }
                            }
                        }

                        if (!errorOccurred)
                        {
                            // An update for the UpdateManager product ends the loop after this
                            // pass: continueInstalling becomes false, and _selfUpdate keeps the
                            // update so PerformComplete can finish it later.
                            if (ProductTypes.UpdateManager == update.Product)
                            {
                                continueInstalling = false;
                                _selfUpdate = update;
                                if (update.RestartRequired)
                                {
                                    // When a restart is needed, subscribers hear it first.
                                    // _restartStatus then decides between installing now and
                                    // asking the host to exit with ExitRequired(true) without
                                    // installing. That static value is the one
                                    // SelfUpdateRestartRequiredStatus last stored.
                                    FireEvent(UpdateProcessControllerEvent.SelfUpdateInstallingRestartRequired, new UpdateEventArgs(update));
                                    if (_restartStatus)
                                    {
                                        if (!InstallUpdate(update))
                                        {
                                            errorOccurred = true;
                                        }
                                    }
                                    else
                                    {
                                        FireEvent(UpdateProcessControllerEvent.ExitRequired, new ExitRequiredEventArgs(true));
                                    }
                                }
                                else if (!InstallUpdate(update))
                                {
                                    // A failed self-update only sets errorOccurred. It is not
                                    // added to _failedInstalls, so the cleanup after the loop
                                    // leaves its files in place.
                                    errorOccurred = true;
                                }
                            }
                            else
                            {
                                // An ordinary update can need a restart too. That is only
                                // announced through UpdateInstallingRestartRequired, and the
                                // install goes ahead in the same pass.
                                if (update.RestartRequired)
                                {
                                    FireEvent(UpdateProcessControllerEvent.UpdateInstallingRestartRequired, new UpdateEventArgs(update));
                                }

                                if (!InstallUpdate(update))
                                {
                                    errorOccurred = true;
                                    // A failed ordinary install is recorded. Later updates that
                                    // list it as a prerequisite then fail with 1004, and its files
                                    // are removed after the loop.
                                    _failedInstalls.Add(update);
                                }

                                continueInstalling = true;
                            }
                        }
                    }
                    finally
                    {
                        // History and server logs are written through _installer, the installer
                        // most recently created by InstallUpdate. Until the first install call
                        // creates one, both writers do nothing. They sit in finally, so they run
                        // even when this pass throws.
                        WriteInstallationHistory(updateScheduleInfo.scheduleInfo.AutomaticallyInstallUpdates);
                        WriteInstallationLogsOnServer(updateScheduleInfo.scheduleInfo.AutomaticallyInstallUpdates);
                    }
                }
                else
                {
                    bool workRemaining;
                    lock (_syncLock)
                    {
                        // The check is made under the lock because downloader callbacks change
                        // these collections from other threads. An update whose prerequisites are
                        // still pending stays in _queuedInstallations, so this stays true and the
                        // loop keeps waiting for them instead of ending.
                        workRemaining = _queuedInstallations.Count != 0 || _activeDownloads.Count != 0 || _queuedDownloads.Count != 0;
                    }

                    if (workRemaining)
                    {
                        continueInstalling = true;
                        _selfUpdate = null;
                    }
                    else if (_lostConnection)
                    {
                        // After a connection-loss error the loop ends without asking the query for
                        // further updates.
                        continueInstalling = false;
                    }
                    else
                    {
                        try
                        {
                            // True means new downloads were started or installs were queued, so
                            // the loop runs again. False ends the session normally.
                            continueInstalling = QueryForMoreUpdates();
                        }
                        catch (ErrorException ex)
                        {
                            // An ErrorException is passed on as it is. Any other exception is
                            // logged and reported as UpdateQueryFailed. Both end the loop and mark
                            // the run as failed.
                            FireEvent(UpdateProcessControllerEvent.ErrorOccurred, new ErrorOccurredEventArgs(ex));
                            continueInstalling = false;
                            errorOccurred = true;
                        }
                        catch (Exception ex)
                        {
                            UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage("<query failed log key>"));
                            UpdateProcessManager.Logger.TryLog(this, ex);
                            FireEvent(UpdateProcessControllerEvent.ErrorOccurred, new ErrorOccurredEventArgs(new ErrorException(UpdateManagerErrors.UpdateQueryFailed)));
                            continueInstalling = false;
                            errorOccurred = true;
                        }
                    }

                    if (continueInstalling)
                    {
                        // The 200 ms pause keeps the idle wait for downloads from spinning. It is
                        // skipped once the loop is about to end.
                        Thread.Sleep(200);
                    }
                }
            }

            // By the end of PerformCancel both _cancelled and _anythingCancelled are set, so the
            // cancelled branch is taken whenever a cancel has finished. The completion flag is
            // true when any install step failed or any download ended up in _failedDownloads.
            if (!_cancelled || !_anythingCancelled)
            {
                FireEvent(UpdateProcessControllerEvent.UpdateProcessCompleted, new UpdateProcessCompletedEventArgs(errorOccurred || _failedDownloads.Count != 0));
            }
            else
            {
                FireEvent(UpdateProcessControllerEvent.UpdateProcessCancelled, EventArgs.Empty);
            }

            // Cleanup of failed installs runs after the final event. An exception here is logged
            // for that update, and the loop moves on to the next one.
            foreach (Update failedUpdate in _failedInstalls)
            {
                try
                {
                    if (Directory.Exists(failedUpdate.LocalDirectory))
                    {
                        DirectoryInfo directory = new DirectoryInfo(failedUpdate.LocalDirectory);
                        // The read-only attribute is cleared first, because deleting a read-only
                        // directory fails.
                        directory.Attributes = directory.Attributes & ~FileAttributes.ReadOnly;
                        // The shared download directory itself is kept, and only this update's
                        // primary file is deleted from it. The path is built by plain
                        // concatenation, so LocalDirectory has to end with a separator. Any other
                        // directory belongs to this update alone and is deleted with its contents.
                        if (failedUpdate.LocalDirectory.Equals(UpdateManagerConstants.DownloadDirectory))
                        {
                            for (int i = 0; i < failedUpdate.Files.Count; i++)
                            {
                                string fileName = failedUpdate.Files[i].FileName;
                                if (fileName.Equals(failedUpdate.PrimaryFile.FileName) && File.Exists(failedUpdate.LocalDirectory + fileName))
                                {
                                    File.Delete(failedUpdate.LocalDirectory + fileName);
                                }
                            }
                        }
                        else
                        {
                            directory.Delete(true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("<cleanup failed log key>") + failedUpdate.Name);
                    Logger.DefaultInstance.TryLog(this, ex);
                }
            }
        }

        /// <summary>
        /// Forwards to the installer held in _installer, so nothing is written while that field is
        /// null. The flag passed in is the schedule's automatic-install setting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteInstallationHistory(bool autoInstall)
        {
            if (_installer != null)
            {
                _installer.WriteInstallationHistory(autoInstall);
            }
        }
        /// <summary>
        /// The same forwarding as WriteInstallationHistory, for the server-side log, and likewise a
        /// no-op until an installer exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteInstallationLogsOnServer(bool autoInstall)
        {
            if (_installer != null)
            {
                _installer.WriteInstallationLogsOnServer(autoInstall);
            }
        }
        /// <summary>
        /// A prerequisite counts as failed when it is in either failed list. The check runs under
        /// the lock because download callbacks add to _failedDownloads from other threads. Contains
        /// relies on the Update type's equality.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsPrerequisiteFailed(Update prerequisite)
        {
            lock (_syncLock)
            {
                return _failedInstalls.Contains(prerequisite) || _failedDownloads.Contains(prerequisite);
            }
        }
        /// <summary>
        /// Turns the thread's culture into the English name of its region. RegionInfo throws
        /// ArgumentException for culture names with no region, such as a neutral "en"; the method
        /// then returns an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetCurrentCountryName()
        {
            string countryName = string.Empty;
            try
            {
                countryName = new RegionInfo(Thread.CurrentThread.CurrentCulture.Name).EnglishName;
            }
            catch (ArgumentException)
            {
            }
            return countryName;
        }
        /// <summary>
        /// Installs one update and reports it through events. It returns true for success, for an
        /// update that was skipped, and for an installer cancellation, and false for a failure.
        /// Country-specific rules files, and product data files that do not match the installed
        /// product, are skipped before any installer is created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool InstallUpdate(Update updateToInstall)
        {
            // Country names are compared in upper case. Where the region matches COUNTRY_CHINA, an
            // update whose name contains INSITE_RulesFileName is skipped. Elsewhere, one whose
            // name contains INSITE_ChineseRulesFileName is skipped. A skipped update returns true,
            // so the caller treats it as installed and never adds it to _failedInstalls.
            string countryName = GetCurrentCountryName().ToUpper();
            if ((countryName == UpdateManagerConstants.COUNTRY_CHINA && updateToInstall.Name.Contains(UpdateManagerConstants.INSITE_RulesFileName))
                || (countryName != UpdateManagerConstants.COUNTRY_CHINA && updateToInstall.Name.Contains(UpdateManagerConstants.INSITE_ChineseRulesFileName)))
            {
                return true;
            }

            // A product data file installs only when CheckInsiteProductVersion finds a matching
            // installed version. Otherwise it is also skipped and counted as a success.
            if (updateToInstall.Type == UpdateType.ProductDataFile && !CheckInsiteProductVersion(updateToInstall))
            {
                return true;
            }

            // _installer is replaced here and kept after the call returns. The history writers and
            // CancelFromProductRunningForm therefore act on the installer of the last update that
            // got this far.
            _installer = GetInstaller(updateToInstall);
            try
            {
                // The three installer events are relayed to this controller's subscribers for the
                // duration of the install, and detached again in finally.
                _installer.ProductCloseRequired += Installer_ProductCloseRequired;
                _installer.ProductRunningDialogCloseRequired += Installer_ProductRunningDialogCloseRequired;
                _installer.RestartRequired += Installer_RestartRequired;

                bool success = false;
                bool cancelled = false;
                // Self-update path: the id of the running process goes to the installer. On
                // success the update is marked Success, which PerformComplete checks later, and
                // ExitRequired(true) follows. On failure, UpdateInstalled reports int.MinValue as
                // the error number.
                if (ProductTypes.UpdateManager == updateToInstall.Product && UpdateType.SelfUpdate == updateToInstall.Type)
                {
                    FireEvent(UpdateProcessControllerEvent.UpdateInstalling, new UpdateEventArgs(updateToInstall));
                    success = _installer.StartSelfUpdate(Process.GetCurrentProcess().Id);
                    // VersionToBeInstalled is taken from the installer whether or not the
                    // self-update started.
                    updateToInstall.VersionToBeInstalled = _installer.GetProductVersion();
                    if (success)
                    {
                        updateToInstall.UpdateResult = UpdateResult.Success;
                        if (!updateToInstall.RestartRequired)
                        {
                            FireEvent(UpdateProcessControllerEvent.SelfUpdateInstalling, new UpdateEventArgs(updateToInstall));
                        }
                        FireEvent(UpdateProcessControllerEvent.ExitRequired, new ExitRequiredEventArgs(success));
                    }
                    else
                    {
                        FireEvent(UpdateProcessControllerEvent.UpdateInstalled, new UpdateStatusEventArgs(updateToInstall, success, int.MinValue));
                    }
                }
                else
                {
                    FireEvent(UpdateProcessControllerEvent.UpdateInstalling, new UpdateEventArgs(updateToInstall));
                    UpdateResult result = _installer.InstallUpdate();
                    int errorNumber = 0;
                    // For an UpdateManager update that is not of type SelfUpdate, every result
                    // other than Success is a failure whose error number is the enum value. The
                    // -9999 cancel case below applies only to other products.
                    if (ProductTypes.UpdateManager == updateToInstall.Product)
                    {
                        if (result == UpdateResult.Success)
                        {
                            success = true;
                            errorNumber = 0;
                        }
                        else
                        {
                            errorNumber = (int)result;
                        }
                    }
                    else if (result == UpdateResult.Success)
                    {
                        success = true;
                        errorNumber = 0;
                    }
                    else if ((int)result == -9999)
                    {
                        // A result of -9999 is handled as a cancel. PerformCancel runs right here
                        // on the installer thread and drops every queued download and install. The
                        // update counts as successful, so the caller does not add it to
                        // _failedInstalls.
                        PerformCancel();
                        success = true;
                        cancelled = true;
                    }
                    else
                    {
                        success = false;
                        errorNumber = (int)result;
                    }

                    // A cancelled update gets UpdateInstallCancelled instead of UpdateInstalled,
                    // so subscribers see exactly one of the two for it.
                    if (cancelled)
                    {
                        FireEvent(UpdateProcessControllerEvent.UpdateInstallCancelled, new UpdateEventArgs(updateToInstall));
                    }
                    else
                    {
                        FireEvent(UpdateProcessControllerEvent.UpdateInstalled, new UpdateStatusEventArgs(updateToInstall, success, errorNumber));
                    }
                }

                return success;
            }
            catch (Exception ex)
            {
                UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage("<install failed log key>") + updateToInstall.Name);
                UpdateProcessManager.Logger.TryLog(this, ex);
                // An ErrorException keeps its own error number. Any other exception is wrapped as
                // InstallationFailed, so subscribers always receive a number.
                ErrorException error = ex as ErrorException ?? new ErrorException(UpdateManagerErrors.InstallationFailed, ex);
                FireEvent(UpdateProcessControllerEvent.UpdateInstalled, new UpdateStatusEventArgs(updateToInstall, false, error.ErrorNumber));
                return false;
            }
            finally
            {
                // If a GetInstaller override returns null, the subscription above throws inside
                // try and the catch reports a failure. This guard keeps the finally from throwing
                // a second time.
                if (_installer != null)
                {
                    _installer.ProductCloseRequired -= Installer_ProductCloseRequired;
                    _installer.ProductRunningDialogCloseRequired -= Installer_ProductRunningDialogCloseRequired;
                    _installer.RestartRequired -= Installer_RestartRequired;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetRestartStatus()
        {
            _restartStatus = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ClearRestartStatus()
        {
            _restartStatus = false;
        }
        /// <summary>
        /// Stores the host's answer to the self-update restart question: ForceExit sets the static
        /// flag and anything else clears it. InstallUpdates reads the flag after raising
        /// SelfUpdateInstallingRestartRequired. Because it is static, every controller in the
        /// process shares it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelfUpdateRestartRequiredStatus(object sender, SelfUpdateRestartRequiredStatusEventArgs e)
        {
            if (e.ForceExit)
            {
                SetRestartStatus();
                return;
            }
            ClearRestartStatus();
        }

        /// <summary>
        /// This relay and the two that follow re-raise an installer event under the controller's
        /// own key, with the same arguments. Subscribers therefore never attach to individual
        /// installers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Installer_ProductCloseRequired(object sender, ProductCloseRequiredEventArgs e)
        {
            FireEvent(UpdateProcessControllerEvent.ProductCloseRequired, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Installer_ProductRunningDialogCloseRequired(object sender, EventArgs e)
        {
            FireEvent(UpdateProcessControllerEvent.ProductRunningDialogCloseRequired, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Installer_RestartRequired(object sender, EventArgs e)
        {
            FireEvent(UpdateProcessControllerEvent.RestartRequired, e);
        }

        /// <summary>
        /// Rotates the install queue looking for an update none of whose PrerequisitesId values is
        /// still queued for installation, downloading or waiting to download. A blocked update
        /// moves from the front to the back, and the first unblocked one is dequeued and returned.
        /// It returns null when the queue is empty, when every entry is blocked, or after logging
        /// an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Update GetNextUpdateToInstall()
        {
            lock (_syncLock)
            {
                bool found = false;
                try
                {
                    if (_queuedInstallations != null)
                    {
                        // The bound is the queue length at each check, so each entry is looked at
                        // about once per call. Example: the queue [B needing A, A] sees B blocked
                        // by A and rotates it to give [A, B]. A has no pending prerequisites, so
                        // it is returned, leaving [B] for a later call.
                        for (int i = 0; i < _queuedInstallations.Count; i++)
                        {
                            // Peek always looks at the front entry, because rotation moves blocked
                            // entries away from it.
                            Update candidate = _queuedInstallations.Peek();
                            bool prerequisitePending = false;
                            if (candidate != null)
                            {
                                // A null PrerequisitesId collection throws here. The exception is
                                // logged below and the call returns null. Null entries inside the
                                // collection are skipped.
                                foreach (string prerequisiteId in candidate.PrerequisitesId)
                                {
                                    if (prerequisiteId == null)
                                    {
                                        continue;
                                    }

                                    // Ids are matched by string equality against UpdateId. Each
                                    // comparison in these loops writes its own log line.
                                    foreach (Update queuedUpdate in _queuedInstallations)
                                    {
                                        Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("<queued installation check log key>") + prerequisiteId);
                                        if (queuedUpdate != null && prerequisiteId == queuedUpdate.UpdateId)
                                        {
                                            Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("<queued installation match log key>") + prerequisiteId);
                                            prerequisitePending = true;
                                            break;
                                        }
                                    }
                                    if (prerequisitePending)
                                    {
                                        break;
                                    }

                                    // A prerequisite that is still downloading, or waiting to
                                    // download, blocks the candidate in the same way as one
                                    // waiting to install.
                                    if (_activeDownloads != null)
                                    {
                                        foreach (IUpdateDownloader activeDownload in _activeDownloads)
                                        {
                                            Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("<active download check log key>") + prerequisiteId);
                                            if (activeDownload != null && prerequisiteId == activeDownload.Update.UpdateId)
                                            {
                                                Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("<active download match log key>") + prerequisiteId);
                                                prerequisitePending = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (prerequisitePending)
                                    {
                                        break;
                                    }

                                    if (_queuedDownloads != null)
                                    {
                                        foreach (IUpdateDownloader queuedDownload in _queuedDownloads)
                                        {
                                            Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("<queued download check log key>") + prerequisiteId);
                                            if (queuedDownload != null && prerequisiteId == queuedDownload.Update.UpdateId)
                                            {
                                                Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("<queued download match log key>") + prerequisiteId);
                                                prerequisitePending = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (prerequisitePending)
                                    {
                                        break;
                                    }
                                }
                            }

                            if (prerequisitePending)
                            {
                                _queuedInstallations.Dequeue();
                                _queuedInstallations.Enqueue(candidate);
                            }
                            else if (_queuedInstallations != null && _queuedInstallations.Count > 0)
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(null, "<next update lookup failed>");
                    Logger.DefaultInstance.TryLog(null, ex);
                }

                // Dequeue returns the candidate that was at the front when found was set.
                if (found)
                {
                    return _queuedInstallations.Dequeue();
                }
                return null;
            }
        }
        /// <summary>
        /// Decides whether a product data file fits the installed product. It finds the product's
        /// registry key, reads the product version of the executable, and compares it with the
        /// update's version fields. It returns false when no key exists, when the update name lacks
        /// the product prefix, or when the executable file is missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckInsiteProductVersion(Update fileUpdate)
        {
            RegistryKey registryKey = null;
            bool keyFound = false;
            string registryPath = "<product registry key>";
            string alternateRegistryPath = "<alternate product registry key>";
            string installedVersion = string.Empty;
            string executablePath = string.Empty;
            bool versionMatches = false;

            // Keys are tried in a fixed order: current user with the main path, current user with
            // the alternate path, then the same two paths under local machine. The first key found
            // is used, and every key is opened read-only.
            registryKey = Registry.CurrentUser.OpenSubKey(registryPath, false);
            keyFound = registryKey != null;
            if (!keyFound)
            {
                registryKey = Registry.CurrentUser.OpenSubKey(alternateRegistryPath, false);
                keyFound = registryKey != null;
                if (!keyFound)
                {
                    registryKey = Registry.LocalMachine.OpenSubKey(registryPath, false);
                    keyFound = registryKey != null;
                    if (!keyFound)
                    {
                        registryKey = Registry.LocalMachine.OpenSubKey(alternateRegistryPath, false);
                        keyFound = registryKey != null;
                    }
                }
            }

            if (!keyFound)
            {
                return versionMatches;
            }

            // Only names whose first six characters equal the product prefix get an executable
            // path. The length check keeps Substring from throwing on shorter names. Any other
            // name gets no path and fails the existence check below.
            if (fileUpdate.Name.Length >= 6 && "<product name prefix>" == fileUpdate.Name.Substring(0, 6))
            {
                // GetValue returns null when the value is missing. Concatenating null with the
                // file name still gives just the file name, so the path is never null after this
                // step.
                executablePath = registryKey.GetValue("<install path value name>", null) as string;
                executablePath += "<product executable file>";
            }
            // The key is closed before the file checks, so the early returns below leave nothing
            // open.
            registryKey.Close();

            if (executablePath == null || !File.Exists(executablePath))
            {
                return versionMatches;
            }

            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(executablePath);
            // A file with no product version string falls back to the default version, which is
            // then compared like any other value.
            if (versionInfo == null || string.IsNullOrEmpty(versionInfo.ProductVersion))
            {
                installedVersion = "<default product version>";
            }
            else
            {
                installedVersion = versionInfo.ProductVersion;
            }

            // When CurrentProductVersion is present, it is a comma-separated list and takes
            // precedence over TargetProductVersion. Entries are compared exactly: "1.0,2.0"
            // matches an installed "2.0", but "1.0, 2.0" holds " 2.0" and does not.
            // TargetProductVersion is used only when CurrentProductVersion is empty, and it must
            // equal the installed version exactly.
            if (!string.IsNullOrEmpty(fileUpdate.CurrentProductVersion))
            {
                versionMatches = fileUpdate.CurrentProductVersion.Split(',').ToList().Contains(installedVersion);
            }
            else if (!string.IsNullOrEmpty(fileUpdate.TargetProductVersion) && fileUpdate.TargetProductVersion == installedVersion)
            {
                versionMatches = true;
            }

            return versionMatches;
        }

        /// <summary>
        /// The list is static, so each session start replaces the one list shared by all instances.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ResetUpdatesToInstall()
        {
            _updatesToInstall = new List<Update>();
        }

        /// <summary>
        /// Entry point that seeds the queues and starts the work. Downloads are queued as
        /// downloaders and ready installs as updates. In manual mode the list and size events are
        /// raised and downloads start at once. In automatic mode, running products first get a
        /// countdown dialog and are closed when it runs out, and only then do downloads start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartUpdateProcess(IList<Update> updatesRequiringDownload, IList<Update> updatesReadyToInstall, int maxDownloads, IUpdateQuery updateQuery)
        {
            string runningProducts = string.Empty;
            IList<Update> updatesToStart = new List<Update>();
            ResetUpdatesToInstall();
            _countTimer = new System.Windows.Forms.Timer();
            UpdateScheduleInfo updateScheduleInfo = new UpdateScheduleInfo();
            _scheduleInfo = updateScheduleInfo.scheduleInfo;
            // The countdown starts at the schedule's CountDownTime in minutes; for example, 2
            // gives two minutes.
            _countDown = new TimeSpan(0, _scheduleInfo.CountDownTime, 0);
            _automaticallyInstallUpdatesMsg = new AutomaticallyInstallUpdatesMsg();
            // _updatesToDownload is the caller's list itself, not a copy. GetRunningProducts
            // removes entries from it, so in automatic mode the caller's list shrinks as well.
            _updatesToDownload = updatesRequiringDownload;

            if (updatesRequiringDownload == null)
            {
                throw new ArgumentNullException(nameof(updatesRequiringDownload));
            }
            if (updatesReadyToInstall == null)
            {
                throw new ArgumentNullException(nameof(updatesReadyToInstall));
            }
            // An empty session is allowed only when an update query is given, because
            // InstallUpdates can then fetch work by itself.
            if (updatesReadyToInstall.Count == 0 && updatesRequiringDownload.Count == 0 && updateQuery == null)
            {
                throw new ArgumentException("<nothing to process message>");
            }
            if (maxDownloads <= 0)
            {
                throw new ArgumentException("<max downloads message>");
            }

            _installOnly = false;
            _updateQuery = updateQuery;
            // Power events pause downloads on suspend and resume them afterwards. PerformComplete
            // removes this handler again.
            SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;

            lock (_syncLock)
            {
                foreach (Update update in updatesRequiringDownload)
                {
                    IUpdateDownloader downloader = CreateDownloader(update);
                    _queuedDownloads.Enqueue(downloader);
                    // _totalDownloadFileSize is the sum of Size over every download queued in this
                    // session. QueryForMoreUpdates adds to it later, and the size events report it
                    // as the total.
                    _totalDownloadFileSize += update.Size;
                }
            }

            // In automatic mode neither the list events nor the size event is raised at the start.
            if (!_scheduleInfo.AutomaticallyInstallUpdates)
            {
                FireEvent(UpdateProcessControllerEvent.DownloadListPopulated, new UpdateListPopulatedEventArgs(updatesRequiringDownload));
                FireEvent(UpdateProcessControllerEvent.DownloadSizeCalculated, new DownloadSizeCalculatedEventArgs(0L, _totalDownloadFileSize));
            }

            lock (_syncLock)
            {
                foreach (Update update in updatesReadyToInstall)
                {
                    _queuedInstallations.Enqueue(update);
                }
            }

            if (!_scheduleInfo.AutomaticallyInstallUpdates)
            {
                FireEvent(UpdateProcessControllerEvent.InstallListPopulated, new UpdateListPopulatedEventArgs(updatesReadyToInstall));
                FireEvent(UpdateProcessControllerEvent.UpdateProcessStarted, EventArgs.Empty);
            }

            // _updatesToInstall keeps a full copy of the download list, because GetRunningProducts
            // prunes _updatesToDownload. updatesToStart receives the updates whose products are
            // not running.
            if (_scheduleInfo.AutomaticallyInstallUpdates)
            {
                foreach (Update update in _updatesToDownload)
                {
                    _updatesToInstall.Add(update);
                }

                GetRunningProducts(_updatesToDownload, out runningProducts, out updatesToStart);
                if (!string.IsNullOrEmpty(runningProducts))
                {
                    // With products running, the timer starts and the modal dialog opens.
                    // ShowDialog runs a message loop, so the Windows Forms timer ticks while the
                    // dialog is open, and CountTimer_Tick refreshes it or closes it.
                    StartCountTimer();
                    // One second is taken off before the first display, so a two-minute countdown
                    // first shows 1 minute and 59 seconds.
                    _countDown = _countDown.Subtract(new TimeSpan(0, 0, 1));
                    string remainingTime = _countDown.Minutes.ToString(CultureInfo.InvariantCulture) + "<time separator>" + _countDown.Seconds.ToString(CultureInfo.InvariantCulture);
                    _automaticallyInstallUpdatesMsg.UpdateMessage(runningProducts, remainingTime);
                    _automaticallyInstallUpdatesMsg.TopLevel = true;
                    _automaticallyInstallUpdatesMsg.Activate();
                    _automaticallyInstallUpdatesMsg.Focus();
                    _automaticallyInstallUpdatesMsg.BringToFront();
                    _automaticallyInstallUpdatesMsg.ShowDialog();

                    // Work starts only when the dialog's application status is false and the
                    // countdown has run out: the timer is off and the seconds component is 0. If
                    // either part fails, this branch starts nothing.
                    if (!_automaticallyInstallUpdatesMsg.getApplicationStatus())
                    {
                        int remainingSeconds = _countDown.Seconds;
                        if (!_countTimer.Enabled && remainingSeconds == 0)
                        {
                            // By now _updatesToDownload lists only updates whose products were
                            // still running at the last check. A product that is still running has
                            // its process closed, and its update starts only if KillProcess
                            // reports success. An update whose product stopped in the meantime
                            // starts directly.
                            if (_updatesToDownload.Count > 0)
                            {
                                IList<ProductExecutableName> productExecutables = new ProductExecutableList().GetProductExecutableName();
                                foreach (Update update in _updatesToDownload)
                                {
                                    if (ProductController.CheckProductIsRunning(update.ProductId))
                                    {
                                        string executableName = null;
                                        // If several entries match, the last one wins. The process
                                        // name is the text before the first dot: "app.exe" gives
                                        // "app", and "my.tool.exe" gives "my".
                                        foreach (ProductExecutableName productExecutable in productExecutables)
                                        {
                                            if (productExecutable.ProductId == update.ProductId)
                                            {
                                                executableName = productExecutable.ExecutableName;
                                            }
                                        }

                                        string processName = null;
                                        if (executableName != null)
                                        {
                                            string[] nameParts = executableName.Split('.');
                                            if (nameParts.Length != 0)
                                            {
                                                processName = nameParts[0];
                                            }
                                        }

                                        string productName = ProductController.GetProductName(update.ProductId);
                                        if (KillProcess(processName))
                                        {
                                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("<process closed log key>") + productName);
                                            updatesToStart.Add(update);
                                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("<update added log key>"));
                                        }
                                    }
                                    else
                                    {
                                        updatesToStart.Add(update);
                                    }
                                }

                                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("<start downloads log key>"));
                                StartDownloadsAndInstaller(updatesToStart);
                            }
                            else
                            {
                                // If every product closed during the countdown, the pruned list is
                                // empty, so the full copy in _updatesToInstall is used instead.
                                StartDownloadsAndInstaller(_updatesToInstall);
                            }
                        }
                    }
                }
                else
                {
                    // No product is running, so updatesToStart holds every update and downloads
                    // begin without a dialog.
                    StartDownloadsAndInstaller(updatesToStart);
                }
            }

            // In manual mode, downloads and the installer thread start here with the full download
            // list.
            if ((_scheduleInfo.AutomaticallyInstallUpdates && _showClosePrompt) || !_scheduleInfo.AutomaticallyInstallUpdates)
            {
                StartDownloadsAndInstaller(updatesRequiringDownload);
            }
        }

        /// <summary>
        /// Runs once a second on the UI thread while the dialog is open. Each tick takes a second
        /// off, and while time remains and some product still runs, it refreshes the dialog text.
        /// When time runs out, or no product is running, it stops the timer and closes the dialog,
        /// and ShowDialog in StartUpdateProcess returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CountTimer_Tick(object sender, EventArgs e)
        {
            string runningProducts = string.Empty;
            IList<Update> updatesNotRunning = new List<Update>();
            _countDown = _countDown.Subtract(new TimeSpan(0, 0, 1));
            string remainingTime = _countDown.Minutes.ToString("<time format>", CultureInfo.InvariantCulture) + "<time separator>" + _countDown.Seconds.ToString("<time format>", CultureInfo.InvariantCulture);

            if (_countDown.Minutes > 0 || _countDown.Seconds > 0)
            {
                // GetRunningProducts also removes updates whose products have closed from
                // _updatesToDownload, so that list keeps shrinking during the countdown.
                GetRunningProducts(_updatesToDownload, out runningProducts, out updatesNotRunning);
                if (!string.IsNullOrEmpty(runningProducts))
                {
                    _automaticallyInstallUpdatesMsg.UpdateMessage(runningProducts, remainingTime);
                    return;
                }

                // When every product has closed early, the seconds component is set to 0, so the
                // check after ShowDialog treats the countdown as finished. Example: with 1:30 left
                // this gives 1:00, and the seconds test still passes.
                _countDown = _countDown.Subtract(new TimeSpan(0, 0, _countDown.Seconds));
            }

            _countTimer.Enabled = false;
            _automaticallyInstallUpdatesMsg.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartCountTimer()
        {
            // A 1000 ms interval gives one tick per displayed second.
            _countTimer.Interval = 1000;
            _countTimer.Tick += CountTimer_Tick;
            _countTimer.Start();
        }

        /// <summary>
        /// Runs under the lock. Unless the session is cancelled, it sizes the number of parallel
        /// downloads, starts that many queued downloads, and then starts the installer thread. The
        /// speed test runs only when no install is queued; otherwise the earlier _maxDownloads is
        /// kept, which is 1 at first. The installer thread starts even after a cancel, and then
        /// stops at its first check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartDownloadsAndInstaller(IList<Update> updates)
        {
            lock (_syncLock)
            {
                if (!_cancelled)
                {
                    if (_queuedInstallations.Count == 0)
                    {
                        Stream responseStream = null;
                        try
                        {
                            // There are five samples, each from one read of up to 4096 bytes. Only
                            // empty reads repeat an attempt, so at most five finite rates are
                            // stored and the array cannot overflow.
                            double[] downloadRates = new double[5];
                            int rateCount = 0;
                            byte[] buffer = new byte[4096];
                            ICommunicationProvider communicationProvider = CreateCommunicationProvider();
                            try
                            {
                                IHttpWebResponse response = communicationProvider.GetWebResponse("https://updates.example/speedtest");
                                int bytesRead = 0;
                                int infinityCount = 0;
                                int emptyReadCount = 0;
                                for (int attempt = 0; attempt < 5; attempt++)
                                {
                                    // A null response skips the attempt without a sample. This
                                    // also happens when reopening the response after an empty read
                                    // gave null.
                                    if (response == null)
                                    {
                                        continue;
                                    }

                                    responseStream = response.GetResponseStream();
                                    if (responseStream == null)
                                    {
                                        UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage("<no response stream log key>"));
                                        continue;
                                    }

                                    DateTime readStarted = DateTime.Now;
                                    try
                                    {
                                        // Each read is timed with DateTime.Now. A read error is
                                        // logged, with an extra connection-lost line for
                                        // IOException or WebException, and does not end the test.
                                        bytesRead = responseStream.Read(buffer, 0, 4096);
                                    }
                                    catch (Exception ex)
                                    {
                                        if (ex is IOException || ex is WebException)
                                        {
                                            UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage("<connection lost log key>") + DownloadManagerError.ConnectionLost);
                                        }
                                        UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage("<read failed log key>"), new object[] { ex.Message });
                                    }
                                    DateTime readFinished = DateTime.Now;

                                    if (bytesRead > 0)
                                    {
                                        // The division is done in floating point, so the result is
                                        // kilobytes per second with fractions kept. For example,
                                        // 4096 bytes read in 50 ms gives 4096/1024 = 4, then
                                        // 4*1000/50 = 80. A read timed at 0 ms gives infinity,
                                        // which line 841 counts apart from the samples.
                                        double rate = Math.Round(bytesRead / 1024d * 1000 / (readFinished - readStarted).TotalMilliseconds, 6);
                                        if (double.IsInfinity(rate))
                                        {
                                            infinityCount++;
                                        }
                                        else
                                        {
                                            // Finite rates fill downloadRates from the front, and
                                            // rateCount counts the filled slots.
                                            downloadRates[rateCount] = rate;
                                            rateCount++;
                                        }
                                    }
                                    else
                                    {
                                        responseStream.Close();
                                        response.Close();
                                        response = communicationProvider.GetWebResponse("https://updates.example/speedtest");
                                        // An empty read does not use up an attempt until as many
                                        // empty reads as there are samples have been retried. The
                                        // response is reopened and the same attempt index runs
                                        // again, so the loop always ends.
                                        if (emptyReadCount++ < downloadRates.Length)
                                        {
                                            attempt--;
                                        }
                                    }
                                }

                                // The average is taken over all five slots of downloadRates. Three
                                // or more reads timed at 0 ms select four downloads in
                                // GetMaxDownloads, whatever the average.
                                _maxDownloads = GetMaxDownloads(downloadRates.Average(), infinityCount);
                            }
                            catch (WebErrorException)
                            {
                                // Any failure of the test falls back to one download at a time.
                                _maxDownloads = 1;
                            }
                            catch (Exception)
                            {
                                _maxDownloads = 1;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only exceptions raised outside the inner try, such as while creating
                            // the provider, reach this handler. They are logged, and _maxDownloads
                            // keeps its earlier value.
                            UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage("<speed test failed log key>"), new object[] { ex.Message, ex.StackTrace });
                        }
                        finally
                        {
                            // The last stream opened is closed here. Streams from empty reads were
                            // already closed inside the loop.
                            if (responseStream != null)
                            {
                                responseStream.Close();
                                responseStream = null;
                            }
                        }
                    }

                    // The list passed in only bounds how many downloads start; the downloaders
                    // come from the front of _queuedDownloads. Example: with _maxDownloads at 3
                    // and two updates, two downloads start. Any others wait, and start one by one
                    // as Downloader_Downloaded frees a slot.
                    for (int i = 0; i < _maxDownloads && i < updates.Count; i++)
                    {
                        StartDownload(_queuedDownloads.Dequeue());
                    }
                }

                // The installer thread starts while this method still holds the lock. It blocks on
                // that lock in GetNextUpdateToInstall until this method returns. A second call to
                // this method throws in StartInstallerThread.
                StartInstallerThread();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetCounterUpdate()
        {
            counterUpdate = true;
        }

        /// <summary>
        /// Splits updates by whether their product is running. It returns the distinct names of
        /// running products joined by the separator, and the updates that are not running. As a
        /// side effect it removes those not-running updates from _updatesToDownload. Names
        /// containing the product prefix are shown as the prefix alone, so several such products
        /// appear once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetRunningProducts(IList<Update> updates, out string runningProducts, out IList<Update> updatesNotRunning)
        {
            runningProducts = string.Empty;
            updatesNotRunning = new List<Update>();
            foreach (Update update in updates)
            {
                // updateInstallingStatus gets entries only until counterUpdate is set. That
                // happens at the end of the first call that sees any update, and this class never
                // clears it. Every value stored here is false.
                if (!updateInstallingStatus.ContainsKey(update) && !counterUpdate)
                {
                    updateInstallingStatus.Add(update, false);
                }

                bool isRunning = ProductController.CheckProductIsRunning(update.ProductId);
                string productName = ProductController.GetProductName(update.ProductId);
                if (isRunning)
                {
                    if (productName.Contains("<product name prefix>"))
                    {
                        productName = "<product name prefix>";
                    }
                    // A name already in the joined string is not added again.
                    if (!runningProducts.Contains(productName))
                    {
                        runningProducts = runningProducts + "<product separator>" + productName;
                    }
                }
                else
                {
                    updatesNotRunning.Add(update);
                }
            }

            if (updateInstallingStatus.Count > 0)
            {
                SetCounterUpdate();
            }

            if (updatesNotRunning.Count > 0)
            {
                foreach (Update notRunning in updatesNotRunning)
                {
                    foreach (Update update in _updatesToDownload)
                    {
                        // Removal is by reference, so only those same Update objects leave the
                        // list. The break leaves the inner loop right after Remove, before its
                        // enumerator is used again.
                        if (ReferenceEquals(update, notRunning))
                        {
                            _updatesToDownload.Remove(update);
                            break;
                        }
                    }
                }
            }

            // Each name was appended after a separator, and Substring(1) drops the first character
            // of the joined string. An empty string stays as it is.
            runningProducts = runningProducts != null && runningProducts.Length > 0 ? runningProducts.Substring(1) : runningProducts;
        }

        /// <summary>
        /// Kills the first process with the given name, waits for it to exit, then sleeps 15 s for
        /// the one specially named process or 5 s for any other, and returns true. When no process
        /// matches, it also returns true. A Win32Exception or InvalidOperationException from Kill
        /// or WaitForExit is logged and gives false. The calling thread stays blocked throughout
        /// the waits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool KillProcess(string processName)
        {
            bool killed = true;
            Process[] processes = Process.GetProcessesByName(processName);
            if (processes.Length > 0)
            {
                Process process = processes[0];
                try
                {
                    process.Kill();
                    process.WaitForExit();
                    if (processName == "<slow closing process name>")
                    {
                        Thread.Sleep(15000);
                    }
                    else
                    {
                        Thread.Sleep(5000);
                    }
                }
                catch (Win32Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("<process kill failed log key>") + processName);
                    Logger.DefaultInstance.TryLog(this, ex);
                    killed = false;
                }
                catch (InvalidOperationException ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("<process already exited log key>") + processName);
                    Logger.DefaultInstance.TryLog(this, ex);
                    killed = false;
                }
            }
            return killed;
        }

        /// <summary>
        /// Pause, resume, cancel and complete each run on a new background thread at highest
        /// priority and return at once, so their effects and events arrive after the call has
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PauseDownloads()
        {
            new Thread(new ThreadStart(PerformPause)) { Name = "<pause thread name>", IsBackground = true, Priority = ThreadPriority.Highest }.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResumeDownloads()
        {
            new Thread(new ThreadStart(PerformResume)) { Name = "<resume thread name>", IsBackground = true, Priority = ThreadPriority.Highest }.Start();
        }

        /// <summary>
        /// Throws once _cancelled is set, and starts no second thread while PerformCancel is
        /// already running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Cancel()
        {
            if (_cancelled)
            {
                throw new InvalidOperationException("<already cancelled message>");
            }
            if (!_cancelInProgress)
            {
                new Thread(new ThreadStart(PerformCancel)) { Name = "<cancel thread name>", IsBackground = true, Priority = ThreadPriority.Highest }.Start();
            }
        }

        /// <summary>
        /// Sets the Cancel flag on the installer currently held in _installer. Before the first
        /// install there is none, and nothing happens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelFromProductRunningForm()
        {
            if (_installer != null)
            {
                _installer.Cancel = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Complete()
        {
            new Thread(new ThreadStart(PerformComplete)) { Name = "<complete thread name>", IsBackground = true, Priority = ThreadPriority.Highest }.Start();
        }

        /// <summary>
        /// A virtual factory, so subclasses can supply other downloaders; a null update is
        /// rejected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual IUpdateDownloader CreateDownloader(Update update)
        {
            if (update == null)
            {
                throw new ArgumentNullException(nameof(update));
            }
            return new UpdateDownloader(update);
        }

        /// <summary>
        /// Builds a new installer on every call. InstallUpdate and PerformComplete each get their
        /// own instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual IUpdateProcessInstaller GetInstaller(Update update)
        {
            if (update == null)
            {
                throw new ArgumentNullException(nameof(update));
            }
            return new UpdateProcessInstaller(update);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ICommunicationProvider CreateCommunicationProvider()
        {
            return new CommunicationProvider();
        }

        /// <summary>
        /// After a successful self-update of type SelfUpdateOnCompletion, it passes the primary
        /// file's full path and this process id to a new installer, then asks the host to exit with
        /// ExitRequired(false). A successful self-update of any other type raises nothing. Without
        /// one, Finished is raised. In every case the power handler added by StartUpdateProcess is
        /// removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void PerformComplete()
        {
            if (_selfUpdate != null && _selfUpdate.UpdateResult == UpdateResult.Success)
            {
                if (UpdateType.SelfUpdateOnCompletion == _selfUpdate.Type)
                {
                    GetInstaller(_selfUpdate).OnSelfUpdateCompleted(Path.Combine(_selfUpdate.PrimaryFile.Location, _selfUpdate.PrimaryFile.FileName), Process.GetCurrentProcess().Id);
                    FireEvent(UpdateProcessControllerEvent.ExitRequired, new ExitRequiredEventArgs(false));
                }
            }
            else
            {
                FireEvent(UpdateProcessControllerEvent.Finished, EventArgs.Empty);
            }
            SystemEvents.PowerModeChanged -= SystemEvents_PowerModeChanged;
        }

        /// <summary>
        /// _cancelInProgress is set before the lock is taken, so downloader callbacks that arrive
        /// from now on ignore their results. Every active and waiting downloader is cancelled, and
        /// each waiting install is dropped with UpdateInstallCancelled. Only then is _cancelled
        /// set. The download collections themselves are not cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void PerformCancel()
        {
            _cancelInProgress = true;
            lock (_syncLock)
            {
                // Active downloaders come first in the combined list, then the ones still waiting.
                List<IUpdateDownloader> downloaders = new List<IUpdateDownloader>();
                downloaders.AddRange(_activeDownloads);
                downloaders.AddRange(_queuedDownloads);
                foreach (IUpdateDownloader downloader in downloaders)
                {
                    try
                    {
                        downloader.Cancel();
                        FireEvent(UpdateProcessControllerEvent.UpdateDownloadCancelled, new UpdateEventArgs(downloader.Update));
                    }
                    catch (ErrorException ex)
                    {
                        // A downloader whose cancel throws an ErrorException is reported as a
                        // failed download with that error number, instead of as cancelled.
                        FireEvent(UpdateProcessControllerEvent.UpdateDownloaded, new UpdateStatusEventArgs(downloader.Update, false, ex.ErrorNumber));
                    }
                    _anythingCancelled = true;
                }

                int queuedInstallationCount = _queuedInstallations.Count;
                while (_queuedInstallations.Count > 0)
                {
                    Update update = _queuedInstallations.Dequeue();
                    FireEvent(UpdateProcessControllerEvent.UpdateInstallCancelled, new UpdateEventArgs(update));
                    _anythingCancelled = true;
                }

                _cancelled = true;
                // Even with nothing to cancel, _anythingCancelled is set, so InstallUpdates
                // reports UpdateProcessCancelled.
                if (downloaders.Count == 0 && queuedInstallationCount == 0)
                {
                    _anythingCancelled = true;
                }
            }
        }

        /// <summary>
        /// The pause flag is kept so that downloads started later begin paused. The overall rate is
        /// reported as 0, while _currentDownloadRate itself stays unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void PerformPause()
        {
            lock (_syncLock)
            {
                _downloadsPaused = true;
                foreach (IUpdateDownloader downloader in _activeDownloads)
                {
                    downloader.Pause();
                }
                FireEvent(UpdateProcessControllerEvent.DownloadRateUpdated, new DownloadRateUpdatedEventArgs(0d));
            }
        }

        /// <summary>
        /// Clears the pause flag and resumes every active download. No event is raised here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void PerformResume()
        {
            lock (_syncLock)
            {
                _downloadsPaused = false;
                foreach (IUpdateDownloader downloader in _activeDownloads)
                {
                    downloader.Resume();
                }
            }
        }

        /// <summary>
        /// Asks _updateQuery for more work and feeds it into the queues. Updates already in either
        /// failed list are ignored, so a failing update is not retried within the session. Returns
        /// true when downloads were started or installs queued. With no query it returns false,
        /// which ends InstallUpdates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool QueryForMoreUpdates()
        {
            if (_updateQuery == null)
            {
                return false;
            }

            QueryResults queryResults = _updateQuery.QueryForUpdates();
            IList<Update> updatesRequiringDownload = queryResults.UpdatesRequiringDownload;
            IList<Update> updatesReadyToInstall = queryResults.UpdatesReadyToInstall;
            bool downloadsStarted = false;
            bool installationsQueued = false;

            if (updatesRequiringDownload.Count > 0)
            {
                List<Update> newDownloads = new List<Update>();
                lock (_syncLock)
                {
                    foreach (Update update in updatesRequiringDownload)
                    {
                        if (!_failedDownloads.Contains(update) && !_failedInstalls.Contains(update))
                        {
                            newDownloads.Add(update);
                            _totalDownloadFileSize += update.Size;
                            IUpdateDownloader downloader = CreateDownloader(update);
                            _queuedDownloads.Enqueue(downloader);
                        }
                    }
                }

                if (newDownloads.Count > 0)
                {
                    lock (_syncLock)
                    {
                        // If a cancel has arrived meanwhile, the new downloaders stay queued,
                        // nothing is reported, and this part adds false to the result.
                        if (!_cancelled)
                        {
                            FireEvent(UpdateProcessControllerEvent.DownloadListPopulated, new UpdateListPopulatedEventArgs(newDownloads));
                            FireEvent(UpdateProcessControllerEvent.DownloadSizeCalculated, new DownloadSizeCalculatedEventArgs(0L, _totalDownloadFileSize));
                            // InstallUpdates calls this only when all three queues are empty, so
                            // the downloaders taken from the front here are the ones just queued.
                            // At most _maxDownloads start now, and the rest follow from
                            // Downloader_Downloaded.
                            for (int i = 0; i < _maxDownloads && i < newDownloads.Count; i++)
                            {
                                StartDownload(_queuedDownloads.Dequeue());
                            }
                            downloadsStarted = true;
                        }
                    }
                }
            }

            if (updatesReadyToInstall.Count > 0)
            {
                List<Update> newInstallations = new List<Update>();
                lock (_syncLock)
                {
                    foreach (Update update in updatesReadyToInstall)
                    {
                        if (!_failedDownloads.Contains(update) && !_failedInstalls.Contains(update))
                        {
                            newInstallations.Add(update);
                        }
                    }
                }

                if (newInstallations.Count > 0)
                {
                    lock (_syncLock)
                    {
                        if (!_cancelled)
                        {
                            FireEvent(UpdateProcessControllerEvent.InstallListPopulated, new UpdateListPopulatedEventArgs(newInstallations));
                            foreach (Update update in newInstallations)
                            {
                                _queuedInstallations.Enqueue(update);
                            }
                            installationsQueued = true;
                        }
                    }
                }
            }

            // The non-short-circuit | only combines two values that are already computed.
            return downloadsStarted | installationsQueued;
        }

        /// <summary>
        /// Maps an average rate in kilobytes per second, as measured in StartDownloadsAndInstaller,
        /// to a number of parallel downloads. Up to 56 gives 1, up to 512 gives 2, up to 1048576
        /// gives 3, and anything above gives 4. Three or more infinite samples give 4 whatever the
        /// average. Examples: an average of 40 gives 1, and 300 gives 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetMaxDownloads(double averageInternetSpeed, int infinityCount)
        {
            int maxDownloads = 3;
            if (infinityCount >= 3)
            {
                maxDownloads = 4;
            }
            else if (averageInternetSpeed <= 56d)
            {
                UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage("<slow connection log key>"));
                maxDownloads = 1;
            }
            else if (averageInternetSpeed <= 512d)
            {
                UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage("<medium connection log key>"));
                maxDownloads = 2;
            }
            else if (averageInternetSpeed <= 1048576d)
            {
                UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage("<fast connection log key>"));
                maxDownloads = 3;
            }
            else
            {
                UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage("<very fast connection log key>"));
                maxDownloads = 4;
            }
            return maxDownloads;
        }

        /// <summary>
        /// Attaches all eight handlers before starting, so no event from the downloader is missed,
        /// and records it in _activeDownloads under the lock. The pause flag is passed along, so a
        /// download started while paused begins paused. Downloader_Downloaded detaches the handlers
        /// again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void StartDownload(IUpdateDownloader downloader)
        {
            lock (_syncLock)
            {
                if (downloader == null)
                {
                    throw new ArgumentNullException(nameof(downloader));
                }

                downloader.Downloading += Downloader_Downloading;
                downloader.Downloaded += Downloader_Downloaded;
                downloader.DownloadPaused += Downloader_DownloadPaused;
                downloader.DownloadProgressUpdated += Downloader_DownloadProgressUpdated;
                downloader.DownloadRateUpdated += Downloader_DownloadRateUpdated;
                downloader.DownloadResumed += Downloader_DownloadResumed;
                downloader.ErrorOccurred += Downloader_ErrorOccurred;
                downloader.DownloadSizeCalculated += Downloader_DownloadSizeCalculated;
                _activeDownloads.Add(downloader);
                downloader.StartDownload(_downloadsPaused);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Downloader_DownloadResumed(object sender, UpdateEventArgs e)
        {
            FireEvent(UpdateProcessControllerEvent.UpdateDownloadResumed, e);
        }

        /// <summary>
        /// Keeps one rate per update and a running total, which changes by the difference from that
        /// update's previous rate. Example: A at 100 and B at 50 give 150; when A then reports 80,
        /// the total becomes 150 - 100 + 80 = 130. The event is raised after the lock is released.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Downloader_DownloadRateUpdated(object sender, UpdateDownloadRateUpdatedEventArgs e)
        {
            lock (_syncLock)
            {
                double previousRate;
                if (_downloadRates.ContainsKey(e.Update))
                {
                    previousRate = _downloadRates[e.Update];
                    _downloadRates[e.Update] = e.DownloadRate;
                }
                else
                {
                    previousRate = 0d;
                    _downloadRates.Add(e.Update, e.DownloadRate);
                }
                _currentDownloadRate -= previousRate;
                _currentDownloadRate += e.DownloadRate;
            }
            FireEvent(UpdateProcessControllerEvent.DownloadRateUpdated, new DownloadRateUpdatedEventArgs(_currentDownloadRate));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Downloader_DownloadProgressUpdated(object sender, UpdateDownloadProgressUpdatedEventArgs e)
        {
            FireEvent(UpdateProcessControllerEvent.UpdateDownloadProgressUpdated, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Downloader_DownloadPaused(object sender, UpdateEventArgs e)
        {
            FireEvent(UpdateProcessControllerEvent.UpdateDownloadPaused, e);
        }

        /// <summary>
        /// Handlers are detached first in every case. During or after a cancel nothing else
        /// happens: the downloader stays in _activeDownloads and no event is raised. Otherwise the
        /// download leaves the active list and its rate leaves the total. A success is queued for
        /// the installer thread; a failure goes into _failedDownloads and is logged on the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Downloader_Downloaded(object sender, UpdateStatusEventArgs e)
        {
            IUpdateDownloader downloader = sender as IUpdateDownloader;
            downloader.Downloading -= Downloader_Downloading;
            downloader.Downloaded -= Downloader_Downloaded;
            downloader.DownloadPaused -= Downloader_DownloadPaused;
            downloader.DownloadProgressUpdated -= Downloader_DownloadProgressUpdated;
            downloader.DownloadRateUpdated -= Downloader_DownloadRateUpdated;
            downloader.DownloadResumed -= Downloader_DownloadResumed;
            downloader.ErrorOccurred -= Downloader_ErrorOccurred;
            downloader.DownloadSizeCalculated -= Downloader_DownloadSizeCalculated;

            if (_cancelled || _cancelInProgress)
            {
                return;
            }

            lock (_syncLock)
            {
                _activeDownloads.Remove(downloader);
                if (_downloadRates.ContainsKey(e.Update))
                {
                    _currentDownloadRate -= _downloadRates[e.Update];
                    _downloadRates.Remove(e.Update);
                }

                FireEvent(UpdateProcessControllerEvent.DownloadRateUpdated, new DownloadRateUpdatedEventArgs(_currentDownloadRate));
                FireEvent(UpdateProcessControllerEvent.UpdateDownloaded, e);

                // Each finished download starts at most one new one, so the number running stays
                // at the limit chosen by the speed test. No new download starts once the
                // connection is lost.
                if (_queuedDownloads.Count != 0 && !_lostConnection)
                {
                    StartDownload(_queuedDownloads.Dequeue());
                }

                // The cancel flags are checked again here, because a cancel may have begun since
                // the first check.
                if (e.Success && !_cancelInProgress && !_cancelled)
                {
                    _queuedInstallations.Enqueue(e.Update);
                    return;
                }

                UpdateProcessManager.Logger.TryLog(this, "<download failed log prefix>" + e.Update.Name);
                _failedDownloads.Add(e.Update);

                // Server logging needs a product name. A failure while logging is written to the
                // local log and does not stop the handler.
                UpdateManagerInstallationLogs installationLogs = new UpdateManagerInstallationLogs();
                try
                {
                    string productName = ProductController.GetProductName(e.Update.ProductId);
                    if (!string.IsNullOrEmpty(productName))
                    {
                        installationLogs.WriteInstallationLogsOnServer(e.Update, productName, false, false, true);
                    }
                }
                catch (Exception ex)
                {
                    UpdateProcessManager.Logger.TryLog(this, ex.Message);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Downloader_Downloading(object sender, UpdateEventArgs e)
        {
            FireEvent(UpdateProcessControllerEvent.UpdateDownloading, e);
        }

        /// <summary>
        /// Errors that arrive during a cancel are dropped. The six listed error numbers count as a
        /// lost connection. The first of them sets _lostConnection and fails every waiting download
        /// with that number instead of raising ErrorOccurred, and later ones are dropped. Any other
        /// error is passed on to subscribers unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Downloader_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            bool connectionLost = false;
            bool reportError = false;
            int errorNumber = e.Error.ErrorNumber;

            if (_cancelInProgress || _cancelled)
            {
                connectionLost = false;
                reportError = false;
            }
            else if (errorNumber == 2003 || errorNumber == 3000 || errorNumber == 3024 || errorNumber == 3022 || errorNumber == 3011 || errorNumber == 3021)
            {
                UpdateProcessManager.Logger.TryLog(this, "<connection error log prefix>" + errorNumber);
                if (!_lostConnection)
                {
                    connectionLost = true;
                    _lostConnection = true;
                    reportError = true;
                }
                else
                {
                    connectionLost = false;
                    reportError = false;
                }
            }
            else
            {
                reportError = true;
            }

            if (connectionLost && !_cancelInProgress && !_cancelled)
            {
                lock (_syncLock)
                {
                    // Waiting downloads are failed here and put in _failedDownloads, so
                    // QueryForMoreUpdates will not pick them up again. Active downloads are left
                    // to report through Downloader_Downloaded.
                    while (_queuedDownloads.Count > 0)
                    {
                        IUpdateDownloader downloader = _queuedDownloads.Dequeue();
                        FireEvent(UpdateProcessControllerEvent.UpdateDownloaded, new UpdateStatusEventArgs(downloader.Update, false, errorNumber));
                        _failedDownloads.Add(downloader.Update);
                    }
                    reportError = false;
                }
            }

            if (reportError)
            {
                FireEvent(UpdateProcessControllerEvent.ErrorOccurred, e);
            }
        }

        /// <summary>
        /// On suspend, downloads are paused only if the user had not already paused them.
        /// _downloadsPausedBySystemStandby records that the pause came from standby, so a resume
        /// from standby never undoes a pause made by the user.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            if (e.Mode == PowerModes.Suspend)
            {
                lock (_syncLock)
                {
                    if (!_downloadsPaused)
                    {
                        UpdateProcessManager.Logger.TryLog(this, "<standby pause log>");
                        PerformPause();
                        _downloadsPausedBySystemStandby = true;
                        return;
                    }
                    _downloadsPausedBySystemStandby = false;
                }
            }
            else if (e.Mode == PowerModes.Resume)
            {
                lock (_syncLock)
                {
                    // Resume does nothing unless the pause came from standby.
                    if (!_downloadsPausedBySystemStandby)
                    {
                        return;
                    }

                    UpdateProcessManager.Logger.TryLog(this, "<standby resume log>");
                    ICommunicationProvider communicationProvider = CreateCommunicationProvider();
                    if (communicationProvider.ConnectedToInternet)
                    {
                        PerformResume();
                        _downloadsPausedBySystemStandby = false;
                        return;
                    }

                    // Without a connection, the check is retried up to MaximamAttempts times,
                    // TimeDelay apart, and stops after the first success. These waits happen
                    // inside the lock, so downloader callbacks and the installer thread's queue
                    // checks wait as well.
                    for (int attempt = 1; attempt <= UpdateManagerConstants.MaximamAttempts && _downloadsPausedBySystemStandby; attempt++)
                    {
                        Thread.Sleep(UpdateManagerConstants.TimeDelay);
                        if (communicationProvider.ConnectedToInternet)
                        {
                            PerformResume();
                            _downloadsPausedBySystemStandby = false;
                        }
                    }

                    // Subscribers hear about the missing connection only when downloads are still
                    // active. The standby flag is cleared either way, so the downloads stay paused
                    // until ResumeDownloads is called.
                    if (_downloadsPausedBySystemStandby && _activeDownloads.Count != 0)
                    {
                        UpdateProcessManager.Logger.TryLog(this, "<no connection after standby log>");
                        FireEvent(UpdateProcessControllerEvent.NoConnectionOnResumeFromSystemStandby, EventArgs.Empty);
                    }
                    _downloadsPausedBySystemStandby = false;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Downloader_DownloadSizeCalculated(object sender, DownloadSizeCalculatedEventArgs e)
        {
            // Forwards the size the downloader reported, together with the session total from
            // _totalDownloadFileSize.
            lock (_syncLock)
            {
                FireEvent(UpdateProcessControllerEvent.DownloadSizeCalculated, new DownloadSizeCalculatedEventArgs(e.DownloadSize, _totalDownloadFileSize));
            }
        }
        #endregion
         
        #region Events

        /// <summary>
        /// This accessor, like every event accessor below, stores or removes the handler in the
        /// base class under its enum key. The FireEvent calls in the methods above use the same
        /// keys.
        /// </summary>
        public event EventHandler<UpdateEventArgs> UpdateInstalling
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateInstalling, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateInstalling, value);
            }
        }

        public event EventHandler<UpdateEventArgs> UpdateInstallCancelled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateInstallCancelled, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateInstallCancelled, value);
            }
        }

        /// <summary>
        /// Carries success and an error number: 0 on success, 1010 or 1004 for prerequisite
        /// failures, int.MinValue for a failed self-update, otherwise the installer's result or an
        /// ErrorException number.
        /// </summary>
        public event EventHandler<UpdateStatusEventArgs> UpdateInstalled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateInstalled, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateInstalled, value);
            }
        }

        public event EventHandler<ProductCloseRequiredEventArgs> ProductCloseRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.ProductCloseRequired, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.ProductCloseRequired, value);
            }
        }

        public event EventHandler<EventArgs> ProductRunningDialogCloseRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.ProductRunningDialogCloseRequired, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.ProductRunningDialogCloseRequired, value);
            }
        }

        public event EventHandler<EventArgs> RestartRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.RestartRequired, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.RestartRequired, value);
            }
        }

        public event EventHandler<UpdateEventArgs> UpdateDownloading
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateDownloading, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateDownloading, value);
            }
        }

        /// <summary>
        /// Raised by PerformCancel for each downloader whose cancel completed without an error.
        /// </summary>
        public event EventHandler<UpdateEventArgs> UpdateDownloadCancelled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadCancelled, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadCancelled, value);
            }
        }

        public event EventHandler<UpdateDownloadProgressUpdatedEventArgs> UpdateDownloadProgressUpdated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadProgressUpdated, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadProgressUpdated, value);
            }
        }

        /// <summary>
        /// Carries the summed rate of all active downloads, or 0 right after a pause.
        /// </summary>
        public event EventHandler<DownloadRateUpdatedEventArgs> DownloadRateUpdated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.DownloadRateUpdated, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.DownloadRateUpdated, value);
            }
        }

        public event EventHandler<UpdateEventArgs> UpdateDownloadPaused
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadPaused, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadPaused, value);
            }
        }

        public event EventHandler<UpdateEventArgs> UpdateDownloadResumed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadResumed, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateDownloadResumed, value);
            }
        }

        /// <summary>
        /// Raised when a download finishes, when a cancel throws an ErrorException, and for each
        /// waiting download that is failed after a connection loss.
        /// </summary>
        public event EventHandler<UpdateStatusEventArgs> UpdateDownloaded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateDownloaded, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateDownloaded, value);
            }
        }

        public event EventHandler<UpdateListPopulatedEventArgs> InstallListPopulated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.InstallListPopulated, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.InstallListPopulated, value);
            }
        }

        public event EventHandler<UpdateListPopulatedEventArgs> DownloadListPopulated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.DownloadListPopulated, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.DownloadListPopulated, value);
            }
        }

        /// <summary>
        /// Raised only in manual mode, after both list events.
        /// </summary>
        public event EventHandler UpdateProcessStarted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateProcessStarted, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateProcessStarted, value);
            }
        }

        /// <summary>
        /// The flag is true when any install step failed or any download failed.
        /// </summary>
        public event EventHandler<UpdateProcessCompletedEventArgs> UpdateProcessCompleted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateProcessCompleted, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateProcessCompleted, value);
            }
        }

        public event EventHandler UpdateProcessCancelled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateProcessCancelled, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateProcessCancelled, value);
            }
        }

        /// <summary>
        /// Raised by PerformComplete when no successful self-update is pending.
        /// </summary>
        public event EventHandler Finished
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.Finished, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.Finished, value);
            }
        }

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.ErrorOccurred, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.ErrorOccurred, value);
            }
        }

        /// <summary>
        /// Raised after a resume from standby when no connection was found within the retries and
        /// downloads are still active.
        /// </summary>
        public event EventHandler NoConnectionOnResumeFromSystemStandby
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.NoConnectionOnResumeFromSystemStandby, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.NoConnectionOnResumeFromSystemStandby, value);
            }
        }

        public event EventHandler SelfUpdateInstalling
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.SelfUpdateInstalling, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.SelfUpdateInstalling, value);
            }
        }

        public event EventHandler SelfUpdateInstallingRestartRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.SelfUpdateInstallingRestartRequired, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.SelfUpdateInstallingRestartRequired, value);
            }
        }

        public event EventHandler UpdateInstallingRestartRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.UpdateInstallingRestartRequired, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.UpdateInstallingRestartRequired, value);
            }
        }

        /// <summary>
        /// Carries true from InstallUpdates and from the self-update install, and false from
        /// PerformComplete.
        /// </summary>
        public event EventHandler<ExitRequiredEventArgs> ExitRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.ExitRequired, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.ExitRequired, value);
            }
        }

        public event EventHandler<SelfUpdateRestartRequiredStatusEventArgs> SelfUpdateInstallingRestartRequiredStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.SelfUpdateInstallingRestartRequiredStatus, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.SelfUpdateInstallingRestartRequiredStatus, value);
            }
        }

        /// <summary>
        /// Carries a size with the session total; at the start and after queries the size passed is
        /// 0.
        /// </summary>
        public event EventHandler<DownloadSizeCalculatedEventArgs> DownloadSizeCalculated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddEventSubscriber(UpdateProcessControllerEvent.DownloadSizeCalculated, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveEventSubscriber(UpdateProcessControllerEvent.DownloadSizeCalculated, value);
            }
        }
        #endregion
         
        #region Fields
        /// <summary>
        /// Updates ready to install, kept in rotation order. StartUpdateProcess,
        /// Downloader_Downloaded and QueryForMoreUpdates fill it; the installer thread and
        /// PerformCancel drain it.
        /// </summary>
        protected Queue<Update> _queuedInstallations;

        /// <summary>
        /// Set by StartInstallerThread; once it is non-null, a second start throws.
        /// </summary>
        protected Thread _installerThread;

        /// <summary>
        /// Installer for the last update that got past InstallUpdate's skip checks. The history
        /// writers and CancelFromProductRunningForm use it too.
        /// </summary>
        protected IUpdateProcessInstaller _installer;

        /// <summary>
        /// Static, so the restart choice is shared across instances; InstallUpdates reads it.
        /// </summary>
        protected static bool _restartStatus;

        /// <summary>
        /// Downloaders that have not started yet, taken in FIFO order as slots free up.
        /// </summary>
        protected Queue<IUpdateDownloader> _queuedDownloads;

        /// <summary>
        /// Downloaders that have started and have not yet reported Downloaded.
        /// </summary>
        protected List<IUpdateDownloader> _activeDownloads;

        /// <summary>
        /// Parallel download limit. In this class it always lies between 1 and 4, and is set from
        /// the speed test.
        /// </summary>
        protected int _maxDownloads;

        /// <summary>
        /// Last rate reported for each update, used to adjust _currentDownloadRate by the
        /// difference.
        /// </summary>
        protected Dictionary<Update, double> _downloadRates;

        protected bool _installOnly;

        protected IUpdateQuery _updateQuery;

        /// <summary>
        /// Updates whose download failed. They block updates that depend on them and are skipped in
        /// later queries.
        /// </summary>
        protected List<Update> _failedDownloads;

        /// <summary>
        /// Updates whose install failed. They block updates that depend on them, are skipped in
        /// later queries, and have their files cleaned up at the end.
        /// </summary>
        protected List<Update> _failedInstalls;

        /// <summary>
        /// Set at the end of PerformCancel. It stops the installer loop and keeps new work from
        /// being started.
        /// </summary>
        protected bool _cancelled;

        /// <summary>
        /// Together with _cancelled, it chooses between the cancelled and the completed final
        /// event.
        /// </summary>
        protected bool _anythingCancelled;

        /// <summary>
        /// Set at the start of PerformCancel and never cleared in this class. It makes callbacks
        /// ignore their results and keeps Cancel from starting a second thread.
        /// </summary>
        protected bool _cancelInProgress;

        protected bool _downloadsPaused;

        /// <summary>
        /// The UpdateManager update that InstallUpdates met; PerformComplete finishes it when its
        /// result is Success.
        /// </summary>
        protected Update _selfUpdate;

        private long _totalDownloadFileSize;

        private ScheduleInfo _scheduleInfo;

        /// <summary>
        /// Time left in the automatic-install countdown, one second less on each tick.
        /// </summary>
        private TimeSpan _countDown;

        private System.Windows.Forms.Timer _countTimer;

        private AutomaticallyInstallUpdatesMsg _automaticallyInstallUpdatesMsg;

        private bool _showClosePrompt;

        /// <summary>
        /// The caller's download list, pruned by GetRunningProducts down to updates whose products
        /// are still running.
        /// </summary>
        private IList<Update> _updatesToDownload;

        /// <summary>
        /// Static full copy of the download list, used when every product closed during the
        /// countdown.
        /// </summary>
        private static IList<Update> _updatesToInstall;

        public static readonly Dictionary<object, bool> updateInstallingStatus;

        /// <summary>
        /// Becomes true once updateInstallingStatus has an entry, and then stops any further
        /// additions.
        /// </summary>
        private static bool counterUpdate;

        /// <summary>
        /// Sum of the last reported rates of the downloads that are tracked.
        /// </summary>
        protected double _currentDownloadRate;

        /// <summary>
        /// Set by the first connection-loss error. It stops further downloads from starting and
        /// further queries from being made.
        /// </summary>
        protected bool _lostConnection;

        protected object _syncLock;

        /// <summary>
        /// True only while downloads are paused because the system suspended, not because the user
        /// paused them.
        /// </summary>
        protected bool _downloadsPausedBySystemStandby;
        #endregion
    }
}
