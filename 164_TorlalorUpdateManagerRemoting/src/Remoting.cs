namespace Torlalor.UpdateManager.Remoting
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Torlalor.UpdateManager.UpdateModel;
    using Torlalor.UpdateManager.Utilities;

    /// <summary>
    /// Managed (pushed) update service
    /// </summary>
    public interface IPushApp
    {
        /// <summary>
        /// Check whether the Pushapp sub system is still alive and good.
        /// </summary>
        void Ping();

        /// <summary>
        /// Show push error dialog with a particular error code.
        /// </summary>
        /// <param name="errorCode"> Error code ,range from 1 to UpdateManager.ErrorCodeLimit.</param>
        void ShowErrorDialog(int errorCode);

        /// <summary>
        /// Show a error reminder dialog with a particular error code. Error dialog may be suppressed and put into background tray
        /// </summary>
        /// <param name="errorCode">Error code ,range from 1 to UpdateManager.ErrorCodeLimit.</param>
        void ShowErrorReminderDialog(int errorCode);

        /// <summary>
        /// Get proxy settings
        /// </summary>
        /// <param name="proxyInfo"></param>
        /// <param name="proxyMode"></param>
        void GetProxySettings(out ProxyInfo proxyInfo, out ProxyMode proxyMode);

        /// <summary>
        /// Check whether you are permit to check push update from the service.
        /// </summary>
        /// <returns></returns>
        bool CanCheckForUpdates();

        /// <summary>
        /// Get push updates available by querying the service
        /// </summary>
        /// <param name="pushFrequency"></param>
        /// <returns></returns>
        List<Update> GetAvailablePushUpdates(out TimeSpan pushFrequency);

        /// <summary>
        /// Check whether the pushed update applies to the product.
        /// </summary>
        /// <param name="update"></param>
        /// <returns></returns>
        bool PushUpdateApplies(Update update);

        /// <summary>
        /// Copy push update from network drive
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="destinationFileName"></param>
        void CopyFromNetwork(string sourceFileName, string destinationFileName);

        /// <summary>
        /// show notification message under push update mode.
        /// </summary>
        /// <param name="type">Notification message type</param>
        /// <param name="update">Push update</param>
        /// <param name="postponeCount">postpone count</param>
        /// <returns></returns>
        DialogResult ShowNotificationDialog(PushNotificationFormType type, Update update, int postponeCount);

        /// <summary>
        /// Lock the product
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        bool LockProduct(string productId);

        /// <summary>
        /// Check the product is running or not.
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        bool CheckProductIsRunning(string productId);

        /// <summary>
        /// Get product name by passing productId.
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        string GetProductName(string productId);

        /// <summary>
        /// Unlock the product
        /// </summary>
        /// <param name="productId"></param>
        void UnlockProduct(string productId);

        /// <summary>
        /// show product running notification dialog box.
        /// </summary>
        /// <param name="productName"></param>
        void ShowProductRunningDialog(string productName);

        /// <summary>
        /// Close product running notification dialog box.
        /// </summary>
        void CloseProductRunningDialog();

        /// <summary>
        /// Show preupdate install dialog.
        /// </summary>
        void ShowInstallDialog();

        /// <summary>
        /// Updates are installing.
        /// </summary>
        /// <param name="installingUpdate"></param>
        void OnUpdateInstalling(Update installingUpdate);

        /// <summary>
        /// A push update is installed.
        /// </summary>
        /// <param name="installedUpdate"></param>
        void OnUpdateInstalled(Update installedUpdate);

        /// <summary>
        /// A push update installation fails.
        /// </summary>
        /// <param name="failedUpdate"></param>
        void OnUpdateInstallationFailed(Update failedUpdate);

        /// <summary>
        /// All push updates have been installed.
        /// </summary>
        /// <param name="someFailed"></param>
        void OnAllUpdatesInstalled(bool someFailed);

        /// <summary>
        /// Exit the product.
        /// </summary>
        void ExitPushUI();

        /// <summary>
        /// User declined to close product
        /// </summary>
        /// <returns></returns>
        DialogResult ProductRunningFormCancelled();

        /// <summary>
        /// Get runtime value of ProductIDs that can be accessed in updater to check if it can show History or not.
        /// </summary>
        /// <returns></returns>
        bool IsShowHistoryEnabled(string productId);
    }

    /// <summary>
    /// Update making process service 
    /// </summary>
    public interface IUpdateInstaller : IDisposable
    {
        /// <summary>
        /// Install an update
        /// </summary>
        /// <param name="update">The update to install</param>
        /// <param name="returnCode">The return code of the recact installing command</param>
        /// <returns></returns>
        /// <remarks>
        /// The current implementation will throw explanable exception if error occurs.
        /// If you call from network host, it will transfer the exception to SerializableException.
        /// You must catch it and serialize it to get the info.
        /// </remarks>
        UpdateResult InstallUpdate(Update update, out int returnCode);

        /// <summary>
        /// Start a self updating.
        /// A self updating let the updater update itself, the updater use the files it extraced to override itself.
        /// </summary>
        /// <param name="update"> The update to install </param>
        /// <param name="procId">the process id of the updater</param>
        /// <returns></returns>
        bool StartSelfUpdate(Update update, int procId);

        /// <summary>
        /// Handle after self update.
        /// This method will be called following StartSelfUpdate
        /// </summary>
        bool OnSelfUpdateCompleted(string selfUpdateFilenameToDelete, int procId);
    }

    /// <summary>
    /// Update noticification process
    /// </summary>
    public interface IUpdateScheduler
    {
        /// <summary>
        /// Sheduled notification time interval used by uphateapp.
        /// It should be a complete schedule at the period between the specified firstUpdate and the check interval
        /// </summary>
        ScheduleInfo Schedule
        {
            // ScheduleInfo is a struct, so reading Schedule yields a copy; changing a field on it
            // has no effect until the whole value is assigned back through this setter.
            get;
            set;
        }

        /// <summary>
        /// In delayed notification busy state.
        /// </summary>
        bool Delayed
        {
            // Callers must poll Delayed to see when a delay starts or ends.
            get; //Remoting objects cannot have events!
        }

        /// <summary>
        /// Restart and AppRunning delays each keep their own attempt count and first update time,
        /// so one kind of delay does not reset the other.
        /// </summary>
        int RestartDelayedAttempts { get; set; }
        int AppRunningDelayedAttempts { get; set; }
        DateTime RestartDelayedFirstUpdateTime { get; set; }
        DateTime AppRunningDelayedFirstUpdateTime { get; set; }

        /// <summary>
        /// Delay next schedule notification by a time span
        /// </summary>
        void DelayNotification(TimeSpan delayTime);

        /// <summary>
        /// Restore schedule after a delayed schedule timeout
        /// </summary>
        void ResumeSchedule();

        /// <summary>
        /// In restart delayed notification busy state.
        /// </summary>
        bool RestartDelayed
        {
            // This is separate from Delayed, which tracks delays made through DelayNotification.
            get;
        }

        /// <summary>
        /// Delay next restart schedule notification by a time span
        /// </summary>
        void RestartDelayNotification(TimeSpan delayTime);

        /// <summary>
        ///In AppRunning delayed notification busy state.
        /// </summary>
        bool AppRunningDelayed
        {
            // This is separate from Delayed and RestartDelayed; each is changed by its own delay
            // and resume pair.
            get;
        }

        /// <summary>
        /// IsManualInstallation can also be changed through SetManualInstallationStatus, so both
        /// paths change the same state seen by callers.
        /// </summary>
        bool IsManualInstallation { get; set; }
        bool DefaultScheduleTypeRequired { get; set; }
        void SetManualInstallationStatus(bool isManualInstallation);
        /// <summary>
        /// Delay next AppRunning schedule notification by a time span
        /// </summary>
        void AppRunningDelayNotification(TimeSpan delayTime);

        /// <summary>
        /// Restore schedule after a delayed schedule timeout
        /// </summary>
        void RestartResumeSchedule();

        /// <summary>
        /// Restore schedule after a delayed schedule timeout
        /// </summary>
        void AppRunningResumeSchedule();
    }

    /// <summary>
    /// Update syncronization sub system for updateapp
    /// </summary>
    public interface IUpdateSync
    {
        /// <summary>
        /// This is read-only across the remoting boundary, so callers poll it rather than being
        /// told when a push install starts.
        /// </summary>
        bool PushInstalling
        {
            get;
        }

        /// <summary>
        /// Stop a push update downloading
        /// </summary>
        void StopPushDownload();

        /// <summary>
        /// The bool result reports whether the lock was granted. Pair a successful call with
        /// UnlockUpdates so updates are not left locked.
        /// </summary>
        bool LockUpdates();

        void UnlockUpdates();
    }

    /// <summary>
    /// Update application service
    /// </summary>
    public interface IUpdateApplication : IDisposable
    {
        /// <summary>
        /// Set UpdateApp to a new culture info
        /// </summary>
        bool ResetCultureInfo(System.Globalization.CultureInfo cultureInfo);
    }

    /// <summary>
    /// These values cross process boundaries as their underlying integers, starting at 0 in
    /// declaration order. Reordering or inserting members changes what the other process receives,
    /// so add new members only at the end.
    /// </summary>
    public enum PushNotificationFormType
    {
        IndefinitePostpone,
        PostponeAndDateOption,
        PostponeOptionOnly,
        DateOptionOnly,
        PushDateExpired,
        PushPostponeExceeded,
        PushNoOptions,

        // The same values under the names that the push form and the push manager use.
        Start = IndefinitePostpone,
        YesNo = IndefinitePostpone,
        Both = PostponeAndDateOption,
        PostponeLimitOnly = PostponeOptionOnly,
        YesNoNoForce = PostponeOptionOnly,
        ForceDateOnly = DateOptionOnly,
        YesNoNoPostpone = DateOptionOnly,
        ErrorForceDateOnly = PushDateExpired,
        ForcedInstallUntilDate = PushDateExpired,
        ErrorLimitOnly = PushPostponeExceeded,
        ForcedInstallNoPostpone = PushPostponeExceeded,
        ErrorNoReason = PushNoOptions,
        OnlyOKToInstall = PushNoOptions
    }
}
