/*
 * Exposes each user-interface text as a static property that looks up the resource of the same key
 * through one shared ResourceManager, created on first use from resources embedded in this
 * assembly. Every property reads on each access with the culture held in Culture, so setting
 * Culture changes what later reads return without any reload. While Culture is null, the lookup
 * uses the calling thread's current UI culture. A key missing from every searched culture comes
 * back as null rather than throwing.
 */
using System.Globalization;
using System.Resources;

namespace Torlalor.UpdateManager.Localization
{
    /// <summary>
    /// The Update Manager's user-interface texts, read from Strings.resx in the culture that
    /// <see cref="Culture"/> names.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Stays null until the first read of ResourceManager; every property below goes through
        /// that getter, never through this field directly.
        /// </summary>
        private static ResourceManager resourceManager;

        /// <summary>
        /// The base name must equal the manifest name of the embedded Strings resources, namespace
        /// included; if the two differ, the first GetString throws MissingManifestResourceException
        /// instead of returning text. The ?? assignment builds the manager once and hands back the
        /// same instance afterwards.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.UpdateManager.Localization.Strings", typeof(Strings).Assembly));

        /// <summary>
        /// Null by default, which makes each lookup fall back to the thread's CurrentUICulture. For
        /// a specific culture such as fr-CA, a key missing there is searched in fr and then in the
        /// neutral resources.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property passes its own name as the key, and lookups are case-sensitive, so the key
        /// text must match the resx entry exactly.
        /// </summary>
        public static string AttemptWebResponseText => ResourceManager.GetString("AttemptWebResponseText", Culture);

        public static string AutomaticallyInstallUpdatesMessage => ResourceManager.GetString("AutomaticallyInstallUpdatesMessage", Culture);

        public static string BalloonTooltipText => ResourceManager.GetString("BalloonTooltipText", Culture);

        public static string BytesPerSecond => ResourceManager.GetString("BytesPerSecond", Culture);

        public static string Cancel => ResourceManager.GetString("Cancel", Culture);

        public static string CheckInternetAvailableWarningText => ResourceManager.GetString("CheckInternetAvailableWarningText", Culture);

        public static string CheckProxySettingsAddressText => ResourceManager.GetString("CheckProxySettingsAddressText", Culture);

        public static string CheckSettingsCommunicationErrorConnectingProxyText => ResourceManager.GetString("CheckSettingsCommunicationErrorConnectingProxyText", Culture);

        public static string CheckSettingsCommunicationGeneralErrorHttpWebResponseText => ResourceManager.GetString("CheckSettingsCommunicationGeneralErrorHttpWebResponseText", Culture);

        public static string CheckSettingsCommunicationGeneralErrorText => ResourceManager.GetString("CheckSettingsCommunicationGeneralErrorText", Culture);

        public static string CheckSettingsCommunicationInternetErrorText => ResourceManager.GetString("CheckSettingsCommunicationInternetErrorText", Culture);

        public static string CheckSettingsCommunicationInvalidProxyCredentialsText => ResourceManager.GetString("CheckSettingsCommunicationInvalidProxyCredentialsText", Culture);

        /// <summary>
        /// The capital P after the S belongs to the key itself; correcting the spelling here
        /// without renaming the resx entry would make this property return null.
        /// </summary>
        public static string CheckSettingsCommunicationSPecifiedFileIsNotFoundText => ResourceManager.GetString("CheckSettingsCommunicationSPecifiedFileIsNotFoundText", Culture);

        public static string CheckSettingsCommunicationTimeoutExceptedText => ResourceManager.GetString("CheckSettingsCommunicationTimeoutExceptedText", Culture);

        public static string CheckSettingsCommunicationUnableConnectServerAddressText => ResourceManager.GetString("CheckSettingsCommunicationUnableConnectServerAddressText", Culture);

        public static string CheckSettingsRequestDeniedByProxyText => ResourceManager.GetString("CheckSettingsRequestDeniedByProxyText", Culture);

        public static string DateAndLimitText => ResourceManager.GetString("DateAndLimitText", Culture);

        public static string DownloadCancelled => ResourceManager.GetString("DownloadCancelled", Culture);

        public static string DownloadFailed => ResourceManager.GetString("DownloadFailed", Culture);

        public static string DownloadRate => ResourceManager.GetString("DownloadRate", Culture);

        /// <summary>
        /// These three are separate resources read independently; this class neither joins nor
        /// formats them.
        /// </summary>
        public static string DownloadSizeStatus1 => ResourceManager.GetString("DownloadSizeStatus1", Culture);

        public static string DownloadSizeStatus2 => ResourceManager.GetString("DownloadSizeStatus2", Culture);

        public static string DownloadSizeStatus3 => ResourceManager.GetString("DownloadSizeStatus3", Culture);

        public static string DownloadStatus => ResourceManager.GetString("DownloadStatus", Culture);

        public static string ErrorDetailsNotFoundText => ResourceManager.GetString("ErrorDetailsNotFoundText", Culture);

        public static string FailedRetrySignalText => ResourceManager.GetString("FailedRetrySignalText", Culture);

        public static string GenericGetWebResponseText => ResourceManager.GetString("GenericGetWebResponseText", Culture);

        /// <summary>
        /// Read through Culture like every other text, so a localized resx that defines this key
        /// overrides the neutral value.
        /// </summary>
        public static string HTTPProtocolHeader => ResourceManager.GetString("HTTPProtocolHeader", Culture);

        public static string HTTPSProtocolHeader => ResourceManager.GetString("HTTPSProtocolHeader", Culture);

        public static string INSITEFISFilesTitle => ResourceManager.GetString("INSITEFISFilesTitle", Culture);

        public static string INSITEHelpFilesTitle => ResourceManager.GetString("INSITEHelpFilesTitle", Culture);

        public static string INSITEManualFilesTitle => ResourceManager.GetString("INSITEManualFilesTitle", Culture);

        public static string INSITEName => ResourceManager.GetString("INSITEName", Culture);

        public static string InstallAfterDateOnlyText => ResourceManager.GetString("InstallAfterDateOnlyText", Culture);

        public static string InstallNowOption => ResourceManager.GetString("InstallNowOption", Culture);

        public static string InstallStatus => ResourceManager.GetString("InstallStatus", Culture);

        public static string InstallationCancelled => ResourceManager.GetString("InstallationCancelled", Culture);

        public static string InstallationFailed => ResourceManager.GetString("InstallationFailed", Culture);

        public static string InstallationFinishedMessage => ResourceManager.GetString("InstallationFinishedMessage", Culture);

        public static string InstallationHistoryFileIsInUse => ResourceManager.GetString("InstallationHistoryFileIsInUse", Culture);

        public static string InstallationSuccessful => ResourceManager.GetString("InstallationSuccessful", Culture);

        public static string InvalidOperationExceptionText => ResourceManager.GetString("InvalidOperationExceptionText", Culture);

        /// <summary>
        /// The three rate-unit texts are independent lookups; nothing here chooses among them by
        /// transfer speed.
        /// </summary>
        public static string KilobytesPerSecond => ResourceManager.GetString("KilobytesPerSecond", Culture);

        public static string MegabytesPerSecond => ResourceManager.GetString("MegabytesPerSecond", Culture);

        /// <summary>
        /// The key is the bare word Name; it is a resource key only and has no link to any Name
        /// member elsewhere.
        /// </summary>
        public static string Name => ResourceManager.GetString("Name", Culture);

        public static string No => ResourceManager.GetString("No", Culture);

        public static string OK => ResourceManager.GetString("OK", Culture);

        public static string PauseAllDownloads => ResourceManager.GetString("PauseAllDownloads", Culture);

        public static string Paused => ResourceManager.GetString("Paused", Culture);

        public static string PostponeLimitOnlyText => ResourceManager.GetString("PostponeLimitOnlyText", Culture);

        public static string ProductIsRunningText => ResourceManager.GetString("ProductIsRunningText", Culture);

        public static string ProductRunningText => ResourceManager.GetString("ProductRunningText", Culture);

        public static string QueuedForDownload => ResourceManager.GetString("QueuedForDownload", Culture);

        public static string QueuedForInstallation => ResourceManager.GetString("QueuedForInstallation", Culture);

        public static string ResumeAllDownloads => ResourceManager.GetString("ResumeAllDownloads", Culture);

        /// <summary>
        /// SeedTool32 and SeedTool64 are two separate keys; this class does not pick between them
        /// by process bitness.
        /// </summary>
        public static string SeedTool32 => ResourceManager.GetString("SeedTool32", Culture);

        public static string SeedTool64 => ResourceManager.GetString("SeedTool64", Culture);

        public static string SelfUpdateExitNotice => ResourceManager.GetString("SelfUpdateExitNotice", Culture);

        public static string SelfUpdateRestartRequiredMsg => ResourceManager.GetString("SelfUpdateRestartRequiredMsg", Culture);

        public static string SomeUpdatesFailedMessage => ResourceManager.GetString("SomeUpdatesFailedMessage", Culture);

        public static string SystemRestartRequired => ResourceManager.GetString("SystemRestartRequired", Culture);

        public static string UpdateAvailablePleaseReview => ResourceManager.GetString("UpdateAvailablePleaseReview", Culture);

        public static string UpdateDialogTitle => ResourceManager.GetString("UpdateDialogTitle", Culture);

        public static string UpdateInstallCountExceeded => ResourceManager.GetString("UpdateInstallCountExceeded", Culture);

        public static string UpdateInstallDateExpired => ResourceManager.GetString("UpdateInstallDateExpired", Culture);

        public static string UpdateInstallNoReason => ResourceManager.GetString("UpdateInstallNoReason", Culture);

        public static string UpdateManagerErrorText => ResourceManager.GetString("UpdateManagerErrorText", Culture);

        public static string UpdateManagerName => ResourceManager.GetString("UpdateManagerName", Culture);

        public static string UpdateManagerRestartForTLS => ResourceManager.GetString("UpdateManagerRestartForTLS", Culture);

        /// <summary>
        /// This title is localized per Culture, unlike the fixed TorlalorUpdateManagerTitle
        /// constant in UpdateManagerConstants.
        /// </summary>
        public static string UpdateManagerTitle => ResourceManager.GetString("UpdateManagerTitle", Culture);

        public static string UpdateProcessCancelledMessage => ResourceManager.GetString("UpdateProcessCancelledMessage", Culture);

        public static string UpdatesInstallingPleaseWait => ResourceManager.GetString("UpdatesInstallingPleaseWait", Culture);

        public static string WaitingForResumeText => ResourceManager.GetString("WaitingForResumeText", Culture);

        /// <summary>
        /// Nothing is cached, so each read of any property performs a fresh lookup under the
        /// Culture current at that moment.
        /// </summary>
        public static string Yes => ResourceManager.GetString("Yes", Culture);
    }
}
