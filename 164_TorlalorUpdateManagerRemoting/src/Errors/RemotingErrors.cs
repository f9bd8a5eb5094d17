namespace Torlalor.UpdateManager.Errors
{
    /// <summary>
    /// Errors of the remoting proxies. The numbers are the keys of their texts in
    /// UpdateErrorCodeStrings.
    /// </summary>
    public enum RemotingErrors
    {
        /// <summary>A proxy of the update service was called while the service is stopped.</summary>
        ServiceNotRunning = 5001,
        /// <summary>A proxy of the update service was asked for while the service is stopped.</summary>
        RemotingServiceNotRunningException = 5002,
        /// <summary>The push application proxy was called while the push application is not running.</summary>
        PushUINotRunning = 5003,
        /// <summary>The push application proxy was asked for while the push application is not running.</summary>
        PushUINotRunningException = 5004
    }
}
