// Stand-in for SharpBits.Base.BitsJob, a job of the Windows Background Intelligent Transfer
// Service (BITS), which cannot be had off Windows. A resumed job downloads its files one after
// the other on a background thread (WebRequest: HTTP, HTTPS, file), into temporary files beside
// the local names; Complete gives them their local names, Cancel deletes them. Like BITS, it goes
// through Queued, Connecting, Transferring to Transferred, retries transient errors (network
// failures, HTTP 408 and 5xx) on its own and stops in Error on the others, and reports the end of
// the transfer and errors through its events as its NotificationFlags ask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace SharpBits.Base
{
    /// <summary>
    /// A download job.
    /// </summary>
    public class BitsJob : IDisposable
    {
        /// <summary>How long a job waits before it retries after a transient error (the BITS minimum).</summary>
        private static readonly TimeSpan retryDelay = TimeSpan.FromSeconds(60);

        /// <summary>How long Cancel and Complete wait for the transfer thread to stop.</summary>
        private static readonly TimeSpan stopTimeout = TimeSpan.FromSeconds(30);

        /// <summary>HRESULT base of HTTP errors (BG_E_HTTP_ERROR_xxx).</summary>
        private const int HttpErrorBase = unchecked((int)0x80190000);

        private readonly object sync = new object();
        private readonly List<JobFile> files = new List<JobFile>();
        private readonly List<BitsCredentials> credentials = new List<BitsCredentials>();
        private JobState state = JobState.Suspended;
        private BitsError error;
        private ProxyUsage proxyUsage = ProxyUsage.Preconfig;
        private string proxyList;

        /// <summary>Counts the transfer runs; a run whose number is no longer current stops.</summary>
        private int run;
        private ManualResetEvent stopRun;
        private Thread worker;
        private WebRequest currentRequest;

        public event EventHandler<JobNotificationEventArgs> OnJobTransferred;

        public event EventHandler<JobErrorNotificationEventArgs> OnJobError;

        internal BitsJob(string displayName, JobType jobType)
        {
            JobId = Guid.NewGuid();
            DisplayName = displayName;
            JobType = jobType;
            Priority = JobPriority.Normal;
            NotificationFlags = NotificationFlags.TransferComplete | NotificationFlags.Error;
            ProxySettings = new ProxySettings(this);
        }

        public Guid JobId { get; private set; }

        public string DisplayName { get; private set; }

        public JobType JobType { get; private set; }

        public JobPriority Priority { get; set; }

        public NotificationFlags NotificationFlags { get; set; }

        public ProxySettings ProxySettings { get; private set; }

        public JobState State
        {
            get { lock (sync) { return state; } }
        }

        /// <summary>
        /// The error that stopped the job, or null when it is not in an error state.
        /// </summary>
        public BitsError Error
        {
            get
            {
                lock (sync)
                {
                    return (state == JobState.Error || state == JobState.TransientError) ? error : null;
                }
            }
        }

        public JobProgress Progress
        {
            get
            {
                lock (sync)
                {
                    ulong bytesTotal = 0, bytesTransferred = 0;
                    uint filesTransferred = 0;
                    foreach (JobFile file in files)
                    {
                        bytesTotal = (file.BytesTotal == ulong.MaxValue || bytesTotal == ulong.MaxValue) ? ulong.MaxValue : bytesTotal + file.BytesTotal;
                        bytesTransferred += file.BytesTransferred;
                        if (file.Transferred)
                        {
                            filesTransferred++;
                        }
                    }
                    return new JobProgress(bytesTotal, bytesTransferred, (uint)files.Count, filesTransferred);
                }
            }
        }

        /// <summary>
        /// Adds a file to download from the remote name (a URL) to the local name.
        /// </summary>
        public void AddFile(string remoteName, string localName)
        {
            lock (sync)
            {
                ThrowIfFinished();
                files.Add(new JobFile(remoteName, localName));
            }
        }

        /// <summary>
        /// Sets the user name and password for the server or the proxy.
        /// </summary>
        public void AddCredentials(BitsCredentials credentials)
        {
            lock (sync)
            {
                ThrowIfFinished();
                this.credentials.RemoveAll(c => c.AuthenticationTarget == credentials.AuthenticationTarget);
                this.credentials.Add(credentials);
            }
        }

        internal void SetProxySettings(ProxyUsage usage, string list)
        {
            lock (sync)
            {
                ThrowIfFinished();
                proxyUsage = usage;
                proxyList = list;
            }
        }

        /// <summary>
        /// Starts or restarts the transfer of a suspended job or of a job in an error state.
        /// </summary>
        public void Resume()
        {
            lock (sync)
            {
                ThrowIfFinished();
                if (state == JobState.Suspended || state == JobState.Error || state == JobState.TransientError)
                {
                    StopRun();
                    state = JobState.Queued;
                    error = null;
                    int thisRun = run;
                    ManualResetEvent stop = stopRun = new ManualResetEvent(false);
                    worker = new Thread(() => Transfer(thisRun, stop));
                    worker.Name = "BITS job " + DisplayName;
                    worker.IsBackground = true;
                    worker.Start();
                }
            }
        }

        /// <summary>
        /// Stops the job and deletes its temporary files.
        /// </summary>
        public void Cancel()
        {
            Thread stoppedWorker;
            lock (sync)
            {
                if (state == JobState.Cancelled || state == JobState.Acknowledged)
                {
                    return;
                }
                stoppedWorker = StopRun();
                state = JobState.Cancelled;
            }
            WaitFor(stoppedWorker);
            foreach (JobFile file in files)
            {
                DeleteTemporaryFile(file);
            }
            BitsManager.Remove(this);
        }

        /// <summary>
        /// Ends the job: the transferred files get their local names, unfinished ones are deleted.
        /// </summary>
        public void Complete()
        {
            Thread stoppedWorker;
            lock (sync)
            {
                ThrowIfFinished();
                stoppedWorker = StopRun();
                state = JobState.Acknowledged;
            }
            WaitFor(stoppedWorker);
            try
            {
                foreach (JobFile file in files)
                {
                    if (file.Transferred)
                    {
                        if (File.Exists(file.LocalName))
                        {
                            File.Delete(file.LocalName);
                        }
                        File.Move(file.TemporaryName, file.LocalName);
                    }
                    else
                    {
                        DeleteTemporaryFile(file);
                    }
                }
            }
            finally
            {
                BitsManager.Remove(this);
            }
        }

        /// <summary>
        /// Releases this handle: it raises no more events. The job itself goes on.
        /// </summary>
        public void Dispose()
        {
            OnJobTransferred = null;
            OnJobError = null;
        }

        private void ThrowIfFinished()
        {
            if (state == JobState.Cancelled || state == JobState.Acknowledged)
            {
                throw new InvalidOperationException("The job has been " + state.ToString().ToLowerInvariant() + ".");
            }
        }

        /// <summary>Ends the current transfer run (under the lock) and returns its thread.</summary>
        private Thread StopRun()
        {
            run++;
            if (stopRun != null)
            {
                stopRun.Set();
            }
            if (currentRequest != null)
            {
                currentRequest.Abort();
                currentRequest = null;
            }
            Thread stopped = worker;
            worker = null;
            return stopped;
        }

        private static void WaitFor(Thread stoppedWorker)
        {
            if (stoppedWorker != null && stoppedWorker != Thread.CurrentThread)
            {
                stoppedWorker.Join(stopTimeout);
            }
        }

        private static void DeleteTemporaryFile(JobFile file)
        {
            try
            {
                if (file.TemporaryName != null && File.Exists(file.TemporaryName))
                {
                    File.Delete(file.TemporaryName);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// The transfer thread: downloads the files not yet transferred, retrying transient errors,
        /// until all are transferred, an error stops it or its run is ended.
        /// </summary>
        private void Transfer(int thisRun, ManualResetEvent stop)
        {
            while (true)
            {
                JobFile file;
                lock (sync)
                {
                    if (run != thisRun)
                    {
                        return;
                    }
                    file = files.Find(f => !f.Transferred);
                    state = file == null ? JobState.Transferred : JobState.Connecting;
                }
                if (file == null)
                {
                    if (Notifies(NotificationFlags.TransferComplete))
                    {
                        OnJobTransferred?.Invoke(this, new JobNotificationEventArgs());
                    }
                    return;
                }

                try
                {
                    TransferFile(file, thisRun);
                }
                catch (Exception ex)
                {
                    bool transient = IsTransient(ex);
                    BitsError jobError = new BitsError(ErrorCodeOf(ex), ex.Message, file.RemoteName);
                    lock (sync)
                    {
                        if (run != thisRun)
                        {
                            return;
                        }
                        currentRequest = null;
                        error = jobError;
                        state = transient ? JobState.TransientError : JobState.Error;
                    }
                    if (!transient)
                    {
                        if (Notifies(NotificationFlags.Error))
                        {
                            OnJobError?.Invoke(this, new JobErrorNotificationEventArgs(jobError));
                        }
                        return;
                    }
                    if (stop.WaitOne(retryDelay))
                    {
                        return;
                    }
                }
            }
        }

        private void TransferFile(JobFile file, int thisRun)
        {
            WebRequest request = WebRequest.Create(file.RemoteName);
            lock (sync)
            {
                if (run != thisRun)
                {
                    return;
                }
                ApplyProxyAndCredentials(request);
                currentRequest = request;
                if (file.TemporaryName == null)
                {
                    file.TemporaryName = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file.LocalName)), "BIT" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant() + ".tmp");
                }
            }

            using (WebResponse response = request.GetResponse())
            using (Stream input = response.GetResponseStream())
            using (FileStream output = new FileStream(file.TemporaryName, FileMode.Create, FileAccess.Write))
            {
                lock (sync)
                {
                    if (run != thisRun)
                    {
                        return;
                    }
                    state = JobState.Transferring;
                    file.BytesTotal = response.ContentLength >= 0 ? (ulong)response.ContentLength : ulong.MaxValue;
                    file.BytesTransferred = 0;
                }
                byte[] buffer = new byte[81920];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    lock (sync)
                    {
                        if (run != thisRun)
                        {
                            return;
                        }
                        file.BytesTransferred += (ulong)read;
                    }
                }
            }

            lock (sync)
            {
                if (run == thisRun)
                {
                    file.BytesTotal = file.BytesTransferred;
                    file.Transferred = true;
                    currentRequest = null;
                }
            }
        }

        /// <summary>
        /// Sets the credentials and the proxy of the job on the request (under the lock); Preconfig and
        /// AutoDetect use the system's proxy.
        /// </summary>
        private void ApplyProxyAndCredentials(WebRequest request)
        {
            NetworkCredential serverCredential = null, proxyCredential = null;
            foreach (BitsCredentials c in credentials)
            {
                NetworkCredential credential = new NetworkCredential(c.UserName, c.Password);
                if (c.AuthenticationTarget == AuthenticationTarget.Proxy)
                {
                    proxyCredential = credential;
                }
                else
                {
                    serverCredential = credential;
                }
            }
            if (serverCredential != null)
            {
                request.Credentials = serverCredential;
            }

            switch (proxyUsage)
            {
                case ProxyUsage.NoProxy:
                    request.Proxy = null;
                    break;
                case ProxyUsage.Override:
                    string[] proxies = (proxyList ?? string.Empty).Split(new[] { ' ', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (proxies.Length > 0)
                    {
                        WebProxy proxy = new WebProxy(proxies[0]);
                        proxy.Credentials = proxyCredential;
                        request.Proxy = proxy;
                    }
                    break;
            }
        }

        private bool Notifies(NotificationFlags flag)
        {
            NotificationFlags flags = NotificationFlags;
            return (flags & NotificationFlags.Disable) == 0 && (flags & flag) != 0;
        }

        /// <summary>Network failures, timeouts and HTTP 408 and 5xx answers are retried.</summary>
        private static bool IsTransient(Exception ex)
        {
            WebException webException = ex as WebException;
            if (webException == null)
            {
                return false;
            }
            HttpWebResponse response = webException.Response as HttpWebResponse;
            if (response != null)
            {
                int status = (int)response.StatusCode;
                return status == 408 || status >= 500;
            }
            return webException.Status != WebExceptionStatus.TrustFailure && webException.Status != WebExceptionStatus.SecureChannelFailure;
        }

        private static int ErrorCodeOf(Exception ex)
        {
            WebException webException = ex as WebException;
            HttpWebResponse response = webException != null ? webException.Response as HttpWebResponse : null;
            return response != null ? HttpErrorBase | (int)response.StatusCode : ex.HResult;
        }

        /// <summary>A file of the job.</summary>
        private sealed class JobFile
        {
            public JobFile(string remoteName, string localName)
            {
                RemoteName = remoteName;
                LocalName = localName;
                BytesTotal = ulong.MaxValue;
            }

            public string RemoteName { get; private set; }

            public string LocalName { get; private set; }

            public string TemporaryName { get; set; }

            public ulong BytesTotal { get; set; }

            public ulong BytesTransferred { get; set; }

            public bool Transferred { get; set; }
        }
    }
}
