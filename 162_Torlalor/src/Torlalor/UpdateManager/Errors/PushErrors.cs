namespace Torlalor.UpdateManager.Errors
{
    /// <summary>
    /// Errors of the push-update engine. The numbers are the keys of their texts in
    /// UpdateErrorCodeStrings.
    /// </summary>
    public enum PushErrors
    {
        BITSServiceFailure = 4001,
        ErrorWhileQueryingForUpdates = 4002,
        ServerConnectionFailure = 4003,
        CopyFromNetworkDriveFailure = 4004,
        NotEnoughDiskSpaceForDownload = 4005,
        FailedToInstallSelfUpdate = 4006,
        ErrorInvokingPreInstallHandlers = 4007,
        ErrorInvokingPostInstallHandlers = 4008,
        FailedToLockProduct = 4009
    }
}
