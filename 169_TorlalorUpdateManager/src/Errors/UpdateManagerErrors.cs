namespace Torlalor.UpdateManager.Errors
{
    /// <summary>
    /// Errors of the update process. The numbers are the keys of their texts in
    /// UpdateErrorCodeStrings.
    /// </summary>
    public enum UpdateManagerErrors
    {
        InstallationFailed = 3001,
        INSTALLER_GENERAL_ERROR = 3002,
        INSTALLER_FAILED_TO_LOCK = 3003,
        SELFUPDATE_GENERAL_ERROR = 3004,
        SELFUPDATE_ONCOMPLETE_GENERAL_EXCEPTION = 3005,
        UpdateQueryFailed = 3006,
        ErrorLongPathDuringInstall = 3007,
        PrerequisiteNotSatisfied = 3008,
        ProductLockError = 3009
    }
}
