/*
 * Installs one Update. InstallUpdate waits for the product to close and locks it, then checks the
 * embedded signature and signer name of Lt and Fusion packages. It then hands the update to a
 * remoting IUpdateInstaller and may prompt for a system restart before unlocking. For the two seed
 * tool names, LockProduct also waits for the apps listed in Update.SeedTool.AppsRestricted to
 * close. While it waits, it raises ProductCloseRequired and polls until the product stops or
 * Cancel is set from another thread, then raises ProductRunningDialogCloseRequired. _syncRoot
 * guards the Cancel flag and the handler fields, so another thread can cancel or subscribe while
 * the install thread polls.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Timers;

using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.Remoting;
using Torlalor.UpdateManager.Localization;
using Torlalor.UpdateManager.Common;
using Torlalor.UpdateManager.Utilities;

namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>
    /// Holds a single Update for its lifetime; every public method, including self-update, version,
    /// history and server-log calls, works on that same _update.
    /// </summary>
    internal class UpdateProcessInstaller : EventPublisher<UpdateProcessControllerEvent>, IUpdateProcessInstaller
    {
        /// <summary>
        /// Single lock shared by Cancel and the three event accessors; the On... raisers read the
        /// handler fields without taking it.
        /// </summary>
        private object _syncRoot = new object();
        protected Update _update;
        protected EventHandler<ProductCloseRequiredEventArgs> _productCloseRequired;
        protected EventHandler<EventArgs> _productRunningDialogCloseRequired;
        protected EventHandler<EventArgs> _restartrequired;
        /// <summary>
        /// Once true, LockProduct's wait loops stop, LockProduct returns false and InstallUpdate
        /// reports FaliedToLockProduct; nothing shown here sets it back to false.
        /// </summary>
        protected bool _cancel = false;
        /// <summary>
        /// Replaced by a new instance on each WriteInstallationLogsOnServer call.
        /// </summary>
        protected UpdateManagerInstallationLogs _umInstallationLog = null;
        
        /// <summary>
        /// Locked so the polling loops in LockProduct see a value written by another thread.
        /// </summary>
        public bool Cancel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (_syncRoot)
                {
                    return _cancel;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (_syncRoot)
                {
                    _cancel = value;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="update">update item</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateProcessInstaller(Update update)
        {
            _update = update;
            // Reset so that, if GetInstaller returns null and nothing is installed, InstallUpdate
            // returns NoStatus and not a result left from earlier.
            _update.UpdateResult = UpdateResult.NoStatus;
        }

        /// <summary>
        /// Raised by LockProduct with the product name when a running product or restricted app
        /// must be closed before installing.
        /// </summary>
        public event EventHandler<ProductCloseRequiredEventArgs> ProductCloseRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                lock (_syncRoot)
                {
                    _productCloseRequired += value;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                lock (_syncRoot)
                {
                    _productCloseRequired -= value;
                }
            }
        }

        /// <summary>
        /// Raised after a wait for a running product ends without a cancel, so a "please close"
        /// dialog can be dismissed.
        /// </summary>
        public event EventHandler<EventArgs> ProductRunningDialogCloseRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                lock (_syncRoot)
                {
                    _productRunningDialogCloseRequired += value;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                lock (_syncRoot)
                {
                    _productRunningDialogCloseRequired -= value;
                }
            }
        }
        
        /// <summary>
        /// Raised when the user declines the immediate restart offered after an install that needs
        /// one.
        /// </summary>
        public event EventHandler<EventArgs> RestartRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                lock (_syncRoot)
                {
                    _restartrequired += value;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                lock (_syncRoot)
                {
                    _restartrequired -= value;
                }
            }
        }
 
        /// <summary>
        /// Returns the update's UpdateResult. An ErrorException, such as a signature or lock
        /// failure, passes through unchanged, and any other exception is wrapped as
        /// INSTALLER_GENERAL_ERROR.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateResult InstallUpdate()
        {
            int returnCode = 0;
            bool isLockProduct = false;
            try
            {
                bool isReady = false;
                // Only an UpdateManager-type update of the UpdateManager product skips locking;
                // every other product and type pair goes through LockProduct, which may block
                // until the product closes.
                if ((_update.Product == ProductTypes.UpdateManager) && (_update.Type == UpdateType.UpdateManager))
                {
                    isReady = true; // we don't have to lock UM for auto update of UM
                }
                else
                {
                    // Set before the call, so the finally block calls UnlockProduct whenever
                    // locking was tried, even when LockProduct throws or returns false after a
                    // cancel.
                    isLockProduct = true;
                    isReady = LockProduct();
                }

                if (isReady == true)
                {
                    // Obtained through RemotingProvider and disposed when the block ends, after
                    // OnInstalled has run.
                    using (IUpdateInstaller installer = GetInstaller())
                    {
                        _update.OnInstalling();

                        // Read from the downloaded primary file before the install runs.
                        _update.VersionToBeInstalled = GetProductVersion();
                        // Always 1 here, so VerifySignature takes its WinTrust branch; this same
                        // value is also written to the log as the result.
                        uint exitCode = 1;
                        // Plain concatenation, so LocalDirectory must end with a path separator
                        // for this path to be right.
                        string filePath = _update.LocalDirectory + _update.PrimaryFile.FileName;
                        //Verifying the signature of the LT/Fusion Update
                        if (_update.Type == UpdateType.Lt || _update.Type == UpdateType.Fusion)
                        {
                            // On failure, SIGNATURE_VERIFICATION_FAIL is thrown and the catch
                            // rethrows it as is; the finally block still unlocks the product.
                            if (VerifySignature(filePath, exitCode))
                            {
                                if (UpdateProcessManager.Logger != null)
                                {
                                    UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(LogMessages.SIGNATURE_VERIFICATION) + filePath + LogMessages.SIGNATURE_RESULT + exitCode);
                                }
                            }
                            else
                            {
                                ErrorException ee = new ErrorException(ExitErrors.SIGNATURE_VERIFICATION_FAIL);
                                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.SIGNATURE_VERIFICATION) + filePath + LogMessages.SIGNATURE_RESULT + exitCode);
                                throw ee;
                            }
                        }
                        
                        // With a null installer nothing is installed, but the product is still
                        // unlocked and OnInstalled still runs.
                        if (installer != null)
                        {
							UpdateResult updateResult = installer.InstallUpdate(_update, out returnCode);
                            _update.UpdateResult = updateResult;

                            // Only an ExecutableUpdate keeps the installer's raw return code.
                            if(_update is ExecutableUpdate)
                            {
                                ((ExecutableUpdate)_update).ReturnCode = returnCode;
                            }

                            if (_update.RestartRequired)
                            {
                                // Either condition shows the prompt, so a return code of 3010 asks
                                // for a restart even when UpdateResult is not Success.
                                if ((updateResult == UpdateResult.Success) || (3010 == returnCode))
                                {
                                    // Shown on this thread, so InstallUpdate blocks until the user
                                    // answers.
                                    var Result = UpdateProcessView.ShowMessageBox(Strings.SystemRestartRequired, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                    if (DialogResult.Yes == Result)
                                    {
                                        // Application.Exit only asks the message loops to close
                                        // and then returns, so this method still goes on to unlock
                                        // and return the result.
                                        Process.Start(TmpConstants.WIN_EXPLORER_EXE, TmpConstants.DIALOG_ONLY);
                                        System.Windows.Forms.Application.Exit();
                                    }
                                    else
                                    {
                                        // Declining leaves the restart to the subscribers of
                                        // RestartRequired.
                                        OnRestartRequired();
                                    }
                                }
                            }
                        }

                        // Unlocks before OnInstalled and clears the flag so the finally block does
                        // not unlock a second time.
                        if (isLockProduct == true)
                        {
                            UnlockProduct();
                            isLockProduct = false;
                        }
                        _update.OnInstalled();
                    }
                }
                else
                {
                    // Reached only when LockProduct returned false, which happens only after
                    // Cancel was set.
                    _update.UpdateResult = UpdateResult.FaliedToLockProduct;
                }
                return _update.UpdateResult;
            }
            catch (Exception ex)
            {
                // A plain throw keeps the original stack; anything other than ErrorException
                // becomes INSTALLER_GENERAL_ERROR with the original exception kept as its inner
                // exception.
                if (ex is ErrorException)
                {
                    throw;
                }
                throw new ErrorException(UpdateManagerErrors.INSTALLER_GENERAL_ERROR, ex);

            }
            finally
            {
                // Covers exceptions and the cancelled path; on success the flag was already
                // cleared above.
                if (isLockProduct == true)
                {
                    UnlockProduct();
                }
            }
        }

        /// <summary>
        /// A nonzero exitCode makes WinTrust verify the file's embedded signature, while zero skips
        /// that check and counts as valid. Only after that is the signer certificate read from the
        /// file and its common name matched against four constants. Any exception, for example from
        /// a file with no certificate, is logged and gives false, so callers never see it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool VerifySignature( string updateFilePath , uint exitCode)
        {
            bool isSignatureValid = false;

            try
            {
                if (exitCode != 0)
                {
                    isSignatureValid = WinTrust.VerifyEmbeddedSignature(updateFilePath);
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.PUBLIC_KEY_VERIFICATION) + updateFilePath + LogMessages.RESULT + isSignatureValid.ToString());
                }
                else
                {
                    isSignatureValid = true;
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.NO_SIGNATURE_VERIFICATION) + updateFilePath);
                }
                if (isSignatureValid)
                {
                    // Cleared so that only a matching common name sets it back to true.
                    isSignatureValid = false;
                    //Checking the subject for dual signature
                    X509Certificate2 certificate = new X509Certificate2(updateFilePath);
                    try
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.SIGNATURE_SUBJECT_NAME) + certificate.Subject);
                        // Only the signer's common name is matched, written "cn=<name>" like the
                        // constants, so another attribute of the subject cannot match.
                        string commonName = "cn=" + certificate.GetNameInfo(X509NameType.SimpleName, false).ToLowerInvariant();

                        // This is an ordinal prefix match on the lowercased name, so a constant
                        // can match only if it is lowercase itself. A longer name also matches:
                        // "Example Signer" becomes "cn=example signer", which matches a constant
                        // "cn=example".
                        if (commonName.StartsWith(UpdateManagerConstants.TorlalorCommonName, StringComparison.Ordinal)
                            || commonName.StartsWith(UpdateManagerConstants.MicrosoftCommonName, StringComparison.Ordinal)
                            || commonName.StartsWith(UpdateManagerConstants.MCRCommonName, StringComparison.Ordinal)
                            || commonName.StartsWith(UpdateManagerConstants.IDSCCommonName, StringComparison.Ordinal))
                        {
                            isSignatureValid = true;
                        }
                        else
                        {
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.COMPANY_VALIDATION));
                        }
                    }
                    finally
                    {
                        // Runs whether or not the name matched, releasing the certificate's
                        // resources before the method returns.
                        certificate.Reset();
                    }
                }
                else
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.ZERO_EXIT_CODE));
                }

                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.SIGNATURE_VALIDATION_SUCCESS));
            }
            catch (Exception ex)
            {
                isSignatureValid = false;
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.SIGNATURE_VALIDATION_SUCCESS) + isSignatureValid.ToString());
                Logger.DefaultInstance.TryLog(this, ex);
            }
            return isSignatureValid;
        }

        /// <summary>
        /// Treats each comma-separated entry of Update.SeedTool.AppsRestricted as a mutex name. If
        /// that mutex already exists (createdNew is false), the app counts as running and the loop
        /// stops at the first hit. Entries are used exactly as written, so in "a, b" the second
        /// name has a leading space.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsTargetAppRunning()
        {
            bool IsAppRunning = false;
            bool createdNew = false;
            foreach (string processName in Update.SeedTool.AppsRestricted.Split(','))
            {
                // The handle is closed right after the check, so the mutex only serves to probe
                // the name.
                Mutex m = new Mutex(true, processName, out createdNew);
                m.Close();
                if (createdNew == false)
                {
                    IsAppRunning = true;
                    break;
                }
            }
            return IsAppRunning;
        }

        /// <summary>
        /// Hands this update and the process id to a new installer, which is disposed afterwards.
        /// It neither locks the product nor checks a signature, and any exception other than
        /// ErrorException becomes SELFUPDATE_GENERAL_ERROR.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartSelfUpdate(int procId)
        {
            try
            {
                using (IUpdateInstaller installer = GetInstaller())
                {
                    return installer.StartSelfUpdate(_update, procId);
                }
            }
            catch (Exception e)
            {
                if (e is ErrorException)
                {
                    throw;
                }
                throw new ErrorException(UpdateManagerErrors.SELFUPDATE_GENERAL_ERROR, e);
            }
        }

        /// <summary>
        /// Forwards the file name and process id to a new installer, wrapping failures the same way
        /// as StartSelfUpdate but with SELFUPDATE_ONCOMPLETE_GENERAL_EXCEPTION.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnSelfUpdateCompleted(string selfUpdateFilenameToDelete, int procId)
        {
            try
            {
                using (IUpdateInstaller installer = GetInstaller())
                {
                    return installer.OnSelfUpdateCompleted(selfUpdateFilenameToDelete, procId);
                }
            }
            catch (Exception e)
            {
                if (e is ErrorException)
                {
                    throw;
                }
                throw new ErrorException(UpdateManagerErrors.SELFUPDATE_ONCOMPLETE_GENERAL_EXCEPTION, e);
            }
        }

        /// <summary>
        /// The five listed Image types get NAFileVersion without the file being read. Every other
        /// type reads the file's ProductVersion resource and falls back to NoFileVersion when it is
        /// missing or empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetProductVersion()
        {
            string RetVal = UpdateManagerConstants.NoFileVersion;
            string FileName = _update.LocalDirectory + _update.PrimaryFile.FileName;
            // Concatenating two nulls gives an empty string, so this returns early only when both
            // LocalDirectory and the file name are null or empty.
            if (string.IsNullOrEmpty(FileName))
            {
                return RetVal;
            }

            if ((_update.Type == UpdateType.Image) || (_update.Type == UpdateType.Image_R1VRTX) || (_update.Type == UpdateType.Image_151723) || (_update.Type == UpdateType.Image_151882) || (_update.Type == UpdateType.Image_152132))
            {
                RetVal = UpdateManagerConstants.NAFileVersion;
            }
            else
            {
                // GetVersionInfo throws FileNotFoundException for a missing file; InstallUpdate
                // wraps that as INSTALLER_GENERAL_ERROR.
                FileVersionInfo VersionInfo = FileVersionInfo.GetVersionInfo(FileName);
                if (VersionInfo == null)
                {
                    RetVal = UpdateManagerConstants.NoFileVersion;
                }
                else if (string.IsNullOrEmpty(VersionInfo.ProductVersion))
                {
                    RetVal = UpdateManagerConstants.NoFileVersion;
                }
                else
                {
                    RetVal = VersionInfo.ProductVersion;
                }
            }

            return RetVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetProductName()
        {
            return ProductController.GetProductName(this._update.ProductId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsShowHistoryEnabled()
        {
            return ProductController.IsShowHistoryEnabled(this._update.ProductId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteInstallationHistory(bool autoInstall)
        {
            // Writes a CSV history row only for products whose history ProductController enables;
            // the upload flag passed is always false.
            if(this.IsShowHistoryEnabled() == true)
            {
                bool isRequireUploadHistory = false;
                string productName = GetProductName();
                new CsvWriter().WriteInstallationHistory(_update, productName, autoInstall, isRequireUploadHistory);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteInstallationLogsOnServer(bool autoInstall)
        {
            // Both trailing flags are always passed as false, and no write happens when the
            // product name is null or empty.
            _umInstallationLog = new UpdateManagerInstallationLogs();
            {
                if (_umInstallationLog != null)
                {
                    string productName = GetProductName();
                    if (!String.IsNullOrEmpty(productName))
                    {
                        _umInstallationLog.WriteInstallationLogsOnServer(_update, productName, autoInstall, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Blocks the calling thread, sleeping UpdateManagerConstants.TimeStamp between polls. For
        /// the two seed tool names, it first waits until no restricted app's mutex exists, then
        /// waits until ProductController no longer reports the product running. Each wait raises
        /// ProductCloseRequired once before polling and ProductRunningDialogCloseRequired once
        /// after, unless cancelled. It returns false on a cancel and throws
        /// INSTALLER_FAILED_TO_LOCK when the lock call fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool LockProduct()
        {
            string openAppName = ProductController.GetProductName(this._update.ProductId);
            if (openAppName == Strings.SeedTool32 || openAppName == Strings.SeedTool64)
            {
                if (IsTargetAppRunning() == true)
                {
                    this.OnProductCloseRequired(openAppName);
                    while (IsTargetAppRunning() == true)
                    {
                        if (Cancel == true)
                        {
                            break;
                        }
                        Thread.Sleep(UpdateManagerConstants.TimeStamp);
                    }
                    if (Cancel == false)
                    {
                        this.OnProductRunningDialogCloseRequired();
                    }
                }
            }
            // Runs even after a cancel during the first wait; then, if the product is running,
            // ProductCloseRequired is still raised before the loop exits on its first Cancel
            // check.
            if (ProductController.CheckProductIsRunning(this._update.ProductId) == true)
            {
                this.OnProductCloseRequired(openAppName);
                while (ProductController.CheckProductIsRunning(this._update.ProductId) == true)
                {
                    if (Cancel == true)
                    {
                        break;
                    }
                    Thread.Sleep(UpdateManagerConstants.TimeStamp);
                }
                if (Cancel == false)
                {
                    this.OnProductRunningDialogCloseRequired();
                }
            }
            // No lock is tried after a cancel, and the return value below follows the same flag.
            if (Cancel == false)
            {
                if (ProductController.LockProduct(this._update.ProductId) == false)
                {
                    throw new ErrorException(UpdateManagerErrors.INSTALLER_FAILED_TO_LOCK);
                }
            }

            return !Cancel;
        }

        /// <summary>
        /// Called from both the success path and the finally block of InstallUpdate, including when
        /// locking was cancelled or threw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void UnlockProduct()
        {
            if (UpdateProcessManager.Logger != null)
            {
                UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(LogMessages.CALLING_UNLOCKPRODUCT) + this._update.Name + ", ProductId = " + this._update.ProductId);
            }
            ProductController.UnlockProduct(this._update.ProductId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnProductCloseRequired(string productName)
        {
            // Copied to a local so that a concurrent remove between the null check and the call
            // cannot leave a null delegate.
            var handler = _productCloseRequired;
            if (handler != null)
            {
                var args = new ProductCloseRequiredEventArgs(productName);
                handler(this, args);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnProductRunningDialogCloseRequired()
        {
            if (_productRunningDialogCloseRequired != null)
            {
                var args = new EventArgs();
                _productRunningDialogCloseRequired(this, args);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnRestartRequired()
        {
            if (_restartrequired != null)
            {
                var args = new EventArgs();
                _restartrequired(this, args);
            }
        }

        /// <summary>
        /// Virtual so a subclass can supply another installer; each public install call gets its
        /// own instance and disposes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual IUpdateInstaller GetInstaller()
        {
            return RemotingProvider.GetProvider<IUpdateInstaller>();
        }
    }
}
