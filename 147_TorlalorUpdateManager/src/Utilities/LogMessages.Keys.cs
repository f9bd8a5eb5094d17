/*
 * Collects the log-message keys as string constants in three groups: the outer class, UMLogs for
 * the update service and LogEvent for definition files. GetLogMessage turns a bare message number
 * into a label. Since these are const fields, code compiled against them holds its own copies of
 * the values, so changing a value takes effect only in code rebuilt against it. Within each group
 * the names are kept in ordinal order, capitals before lower case.
 */
namespace Torlalor.UpdateManager.Utilities
{
    /// <summary>
    /// The keys of the log messages in LogMessages.resx. A key's value is its own name, except for
    /// the few texts that the code writes without looking them up.
    /// </summary>
    public static partial class LogMessages
    {
        /// <summary>
        /// The ordinal order puts capitals first, so CALLING_UNLOCKPRODUCT and COMPANY_VALIDATION
        /// come before CheckForPushUpdatesFailed; a new key keeps the lists easy to scan when
        /// placed at its sorted position.
        /// </summary>
        public const string BitsServiceError = "BitsServiceError";
        public const string CALLING_UNLOCKPRODUCT = "CALLING_UNLOCKPRODUCT";
        public const string COMPANY_VALIDATION = "COMPANY_VALIDATION";
        /// <summary>
        /// The -Ex names are separate strings from their base names, so a base key and its -Ex
        /// variant are two distinct entries, not one key with a suffix added at run time.
        /// </summary>
        public const string CheckForPushUpdatesFailed = "CheckForPushUpdatesFailed";
        public const string CheckForPushUpdatesFailedEx = "CheckForPushUpdatesFailedEx";
        public const string CheckForUpdatesFailed = "CheckForUpdatesFailed";
        public const string CheckForUpdatesSuccessful = "CheckForUpdatesSuccessful";
        public const string ConnectToUIFailed = "ConnectToUIFailed";
        public const string InitializeProxyFailed = "InitializeProxyFailed";
        public const string NO_SIGNATURE_VERIFICATION = "NO_SIGNATURE_VERIFICATION";
        /// <summary>
        /// One of the exceptions: the value is already a finished English sentence, so editing it
        /// changes the logged wording directly rather than pointing at a different entry.
        /// </summary>
        public const string NoActiveUserMessage = "No user is logged on to the console session.";
        public const string NotificationResultException = "NotificationResultException";
        public const string PROVIDER_ADDITION_FAILED = "PROVIDER_ADDITION_FAILED";
        public const string PUBLIC_KEY_VERIFICATION = "PUBLIC_KEY_VERIFICATION";
        public const string PUSHAPP_NOT_RUNNING = "PUSHAPP_NOT_RUNNING";
        public const string PushBITSJobError = "PushBITSJobError";
        public const string PushBITSJobTransferComplete = "PushBITSJobTransferComplete";
        public const string PushConnectToUIEventhandlerCouldNotStartPushApp = "PushConnectToUIEventhandlerCouldNotStartPushApp";
        public const string PushConnectToUIEventhandlerFail = "PushConnectToUIEventhandlerFail";
        public const string PushConnectToUIEventhandlerNullP = "PushConnectToUIEventhandlerNullP";
        public const string PushDownloadError = "PushDownloadError";
        public const string PushDownloadErrorWhileDownloading = "PushDownloadErrorWhileDownloading";
        /// <summary>
        /// The Push keys give the MD5, SHA-256 and size checks one key each; the unprefixed
        /// UpdateFile keys further down cover only MD5 and size.
        /// </summary>
        public const string PushDownloadFileMD5Invalid = "PushDownloadFileMD5Invalid";
        public const string PushDownloadFileNotFound = "PushDownloadFileNotFound";
        public const string PushDownloadFileSHA256Invalid = "PushDownloadFileSHA256Invalid";
        public const string PushDownloadFileSizeInvalid = "PushDownloadFileSizeInvalid";
        public const string PushDownloadNotEnoughDiskError = "PushDownloadNotEnoughDiskError";
        public const string PushDownloadNotEnoughSpace = "PushDownloadNotEnoughSpace";
        public const string PushDownloadVerifying = "PushDownloadVerifying";
        public const string PushDownoadFromNetwork = "PushDownoadFromNetwork";
        public const string PushInstallException = "PushInstallException";
        public const string PushJobExceptionEncountered = "PushJobExceptionEncountered";
        public const string PushLockProductException = "PushLockProductException";
        public const string PushManagerNotInititalized = "PushManagerNotInititalized";
        public const string PushMutexLockError = "PushMutexLockError";
        public const string PushPostInstallExceptionEncountered = "PushPostInstallExceptionEncountered";
        public const string PushPreActionsErrorException = "PushPreActionsErrorException";
        public const string PushPreActionsException = "PushPreActionsException";
        public const string PushProcessingAlreadyInProgress = "PushProcessingAlreadyInProgress";
        public const string PushProcessingInterrupted = "PushProcessingInterrupted";
        public const string PushRemoveUpdateFromPushJobs = "PushRemoveUpdateFromPushJobs";
        public const string PushSelfUpdateCouldNotLaunchExe = "PushSelfUpdateCouldNotLaunchExe";
        public const string PushSelfUpdateDeleteSchedulerEntry = "PushSelfUpdateDeleteSchedulerEntry";
        public const string PushSelfUpdateLaunchExe = "PushSelfUpdateLaunchExe";
        public const string PushSelfUpdateLaunchSuccessful = "PushSelfUpdateLaunchSuccessful";
        public const string PushUIReferenceUnavailable = "PushUIReferenceUnavailable";
        public const string PushUpdateCheckPredcessorInAlreadyNotifiedUpdates = "PushUpdateCheckPredcessorInAlreadyNotifiedUpdates";
        public const string PushUpdateCheckPredcessorInFailedUpdates = "PushUpdateCheckPredcessorInFailedUpdates";
        public const string PushUpdateFailed = "PushUpdateFailed";
        public const string PushUpdateFileVerificationStarted = "PushUpdateFileVerificationStarted";
        public const string PushUpdateInstallDelayedProductRunning = "PushUpdateInstallDelayedProductRunning";
        public const string PushUpdateInstallNotify = "PushUpdateInstallNotify";
        public const string PushUpdateInstallSkipUpdate = "PushUpdateInstallSkipUpdate";
        public const string PushUpdatePredecessorExceptionMessageArgumentOutOfRangeException = "PushUpdatePredecessorExceptionMessageArgumentOutOfRangeException";
        public const string PushUpdatePredecessorExceptionMessageGeneralException = "PushUpdatePredecessorExceptionMessageGeneralException";
        /// <summary>
        /// Another full sentence rather than a key; the next constant, REMTING_SERVICE_NOT_RUNNING,
        /// is back to a value that repeats its name.
        /// </summary>
        public const string REMTING_ARGUMENT_NOT_RECOGNIZED = "The requested remoting interface is not recognized.";
        public const string REMTING_SERVICE_NOT_RUNNING = "REMTING_SERVICE_NOT_RUNNING";
        /// <summary>
        /// A separator, not a key: the leading and trailing spaces let it sit between two joined
        /// values, so "Setup" + RESULT + "0" gives "Setup result: 0".
        /// </summary>
        public const string RESULT = " result: ";
        public const string SERVICE_CHECK_UI_RUNNING_ERROR = "SERVICE_CHECK_UI_RUNNING_ERROR";
        /// <summary>
        /// Holds the same text as RESULT, so either produces identical output; being two constants,
        /// one can be changed without affecting the other.
        /// </summary>
        public const string SIGNATURE_RESULT = " result: ";
        public const string SIGNATURE_SUBJECT_NAME = "SIGNATURE_SUBJECT_NAME";
        public const string SIGNATURE_VALIDATION_SUCCESS = "SIGNATURE_VALIDATION_SUCCESS";
        public const string SIGNATURE_VERIFICATION = "SIGNATURE_VERIFICATION";
        public const string UpdateDownloadSucceeded = "UpdateDownloadSucceeded";
        /// <summary>
        /// Unlike the Push checks above, these UpdateFile keys have no SHA-256 counterpart.
        /// </summary>
        public const string UpdateFileMd5HashInvalid = "UpdateFileMd5HashInvalid";
        public const string UpdateFileSizeInvalid = "UpdateFileSizeInvalid";
        public const string ZERO_EXIT_CODE = "ZERO_EXIT_CODE";

        /// <summary>Keys of the update service's log messages.</summary>
        public static class UMLogs
        {
            /// <summary>
            /// Every value here and in LogEvent repeats its name exactly; neither group has the
            /// sentence or separator values found in the outer class.
            /// </summary>
            public const string CONVERTSETTINGS = "CONVERTSETTINGS";
            public const string COULDNOT_CONVERTSETTINGS = "COULDNOT_CONVERTSETTINGS";
            public const string CREATEUMDB = "CREATEUMDB";
            public const string DATACOLLECTION = "DATACOLLECTION";
            public const string DELETEFILE = "DELETEFILE";
            public const string DOWNLOADED_PATH_RETURN = "DOWNLOADED_PATH_RETURN";
            public const string ERROR = "ERROR";
            public const string ERRORONSPAWN = "ERRORONSPAWN";
            public const string EXITUMCOLLECTDATA = "EXITUMCOLLECTDATA";
            public const string FAILURERESULTCODE = "FAILURERESULTCODE";
            public const string FIRENUM = "FIRENUM";
            public const string GENERAL_ERROR = "GENERAL_ERROR";
            public const string INVALIDCMD = "INVALIDCMD";
            public const string IPCREGERROR = "IPCREGERROR";
            public const string ISEXIST = "ISEXIST";
            public const string LOADED = "LOADED";
            public const string MARSHALERROR = "MARSHALERROR";
            public const string NOCMD = "NOCMD";
            public const string NOLOGIN = "NOLOGIN";
            public const string NOTINT32 = "NOTINT32";
            public const string NOT_LOADED = "NOT_LOADED";
            public const string ONSTOP = "ONSTOP";
            public const string PUSHAPPRESULT = "PUSHAPPRESULT";
            public const string REMOVE_DIRECTORY = "REMOVE_DIRECTORY";
            public const string RESETTIME = "RESETTIME";
            public const string RESULTCODE = "RESULTCODE";
            public const string RUNFIRSTTIME = "RUNFIRSTTIME";
            public const string SELFRESTARTCMD = "SELFRESTARTCMD";
            public const string SELFUPDATEFAILED = "SELFUPDATEFAILED";
            public const string SELFUPDATESTARTED = "SELFUPDATESTARTED";
            public const string SELFUPDATESUCCESSFUL = "SELFUPDATESUCCESSFUL";
            public const string SETUPPROCESSEXIT = "SETUPPROCESSEXIT";
            public const string SVCCMD = "SVCCMD";
            public const string UMDBACCESSERROR = "UMDBACCESSERROR";
            public const string UMDBERROR = "UMDBERROR";
            public const string UMDBOWNERACCESSERROR = "UMDBOWNERACCESSERROR";
            public const string UMFAILURESUCCESS = "UMFAILURESUCCESS";
            public const string UMPROCESSNAME = "UMPROCESSNAME";
            public const string UM_RUNNING = "UM_RUNNING";
            public const string WAITINGPROCESSID = "WAITINGPROCESSID";
        }

        /// <summary>Keys of the definition-file log messages.</summary>
        public static class LogEvent
        {
            /// <summary>
            /// These three keep the mixed-case naming of the Push keys, unlike the upper-case names
            /// in UMLogs.
            /// </summary>
            public const string InvalidDefinitionsXmlFileWarning = "InvalidDefinitionsXmlFileWarning";
            public const string MultipleSignaturesFoundInXml = "MultipleSignaturesFoundInXml";
            public const string SignatureNotFoundInXml = "SignatureNotFoundInXml";
        }

        /// <summary>A message from the hidden string table: only its number is known here.</summary>
        public static string GetLogMessage(int id)
        {
            // Nothing is looked up: the number is only prefixed with a hash, so 42 gives "#42" and
            // -7 gives "#-7". Every int is accepted, and the result is never null or empty.
            return "#" + id;
        }
    }
}
