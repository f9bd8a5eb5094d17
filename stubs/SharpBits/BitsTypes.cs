// Stand-in for SharpBits.Base, the managed wrapper of the Windows Background Intelligent Transfer
// Service (BITS), which cannot be had off Windows: the enumerations, error, credential, proxy and
// notification types that the jobs of BitsJob.cs use.
using System;

namespace SharpBits.Base
{
    /// <summary>The state of a job, numbered as BITS numbers it.</summary>
    public enum JobState
    {
        Queued = 0,
        Connecting = 1,
        Transferring = 2,
        Suspended = 3,
        Error = 4,
        TransientError = 5,
        Transferred = 6,
        Acknowledged = 7,
        Cancelled = 8
    }

    /// <summary>The kind of transfer; the stand-in downloads only.</summary>
    public enum JobType
    {
        Download = 0,
        Upload = 1,
        UploadReply = 2
    }

    public enum JobPriority
    {
        ForeGround = 0,
        High = 1,
        Normal = 2,
        Low = 3
    }

    /// <summary>Which proxy a job uses.</summary>
    public enum ProxyUsage
    {
        Preconfig = 0,
        NoProxy = 1,
        Override = 2,
        AutoDetect = 3
    }

    public enum AuthenticationTarget
    {
        Server = 1,
        Proxy = 2
    }

    public enum AuthenticationScheme
    {
        Basic = 1,
        Digest = 2,
        Ntlm = 3,
        Negotiate = 4,
        Passport = 5
    }

    /// <summary>The events a job reports.</summary>
    [Flags]
    public enum NotificationFlags
    {
        TransferComplete = 1,
        Error = 2,
        Disable = 4,
        Modification = 8,
        FileTransferred = 16
    }

    /// <summary>
    /// The error that stopped a job: an HRESULT (HTTP failures as 0x8019xxxx with the status code
    /// in the low bits, as BITS reports them) and its description.
    /// </summary>
    public class BitsError
    {
        internal BitsError(int errorCode, string description, string file)
        {
            ErrorCode = errorCode;
            Description = description;
            File = file;
        }

        public int ErrorCode { get; private set; }

        public string Description { get; private set; }

        /// <summary>The remote name of the file whose transfer failed.</summary>
        public string File { get; private set; }
    }

    /// <summary>A user name and password for the server or the proxy.</summary>
    public class BitsCredentials
    {
        public AuthenticationScheme AuthenticationScheme { get; set; }

        public AuthenticationTarget AuthenticationTarget { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }

    /// <summary>
    /// The proxy settings of a job. Changes take effect when Update is called.
    /// </summary>
    public class ProxySettings
    {
        private readonly BitsJob job;

        internal ProxySettings(BitsJob job)
        {
            this.job = job;
            ProxyUsage = ProxyUsage.Preconfig;
        }

        public ProxyUsage ProxyUsage { get; set; }

        /// <summary>The proxies to use with Override, separated by spaces or semicolons.</summary>
        public string ProxyList { get; set; }

        /// <summary>Applies the settings to the job.</summary>
        public void Update()
        {
            job.SetProxySettings(ProxyUsage, ProxyList);
        }
    }

    /// <summary>How far a job has come.</summary>
    public class JobProgress
    {
        internal JobProgress(ulong bytesTotal, ulong bytesTransferred, uint filesTotal, uint filesTransferred)
        {
            BytesTotal = bytesTotal;
            BytesTransferred = bytesTransferred;
            FilesTotal = filesTotal;
            FilesTransferred = filesTransferred;
        }

        /// <summary>The size of all files, or ulong.MaxValue while a size is not yet known.</summary>
        public ulong BytesTotal { get; private set; }

        public ulong BytesTransferred { get; private set; }

        public uint FilesTotal { get; private set; }

        public uint FilesTransferred { get; private set; }
    }

    /// <summary>Tells that a job has transferred all its files.</summary>
    public class JobNotificationEventArgs : EventArgs
    {
    }

    /// <summary>Tells that a job has stopped with an error.</summary>
    public class JobErrorNotificationEventArgs : JobNotificationEventArgs
    {
        internal JobErrorNotificationEventArgs(BitsError error)
        {
            Error = error;
        }

        public BitsError Error { get; private set; }
    }
}
