/*
 * Downloads an update's files through one BITS job. DownloadFilesOneByOne_Sequential first calls
 * CreateJobs, which builds the job, applies headers, cost flags and proxy settings through
 * SetCustomRequestHeaders, and queues the files. It then passes the returned id to
 * WaitForTransfers, which reopens the job, attaches a BitsJobCallback and polls its state until
 * success, cancellation or the retry limit. Each BITS session runs inside
 * BitsHelper.RunInStaThread on its own STA thread, so only the job id crosses between the two
 * steps.
 */
using Bits10_0;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using System.IO;



namespace Torlalor.UpdateManager.PushLib
{
    [Serializable]
    internal sealed class BitsJobManager : DisposableObject
    {
        // Helper to convert System.Guid to BITS GUID structure
        private Bits10_0.GUID ConvertToGuid(Guid systemGuid)
        {
            // Guid.ToByteArray stores the first three fields little-endian, and BitConverter reads
            // in the machine's byte order. On little-endian Windows, Data1, Data2 and Data3
            // therefore get the original values, and bytes 8 to 15 are copied unchanged into
            // Data4.
            byte[] bytes = systemGuid.ToByteArray();

            Bits10_0.GUID bitsGuid = new Bits10_0.GUID();
            bitsGuid.Data1 = BitConverter.ToUInt32(bytes, 0);
            bitsGuid.Data2 = BitConverter.ToUInt16(bytes, 4);
            bitsGuid.Data3 = BitConverter.ToUInt16(bytes, 6);
            bitsGuid.Data4 = new byte[8];
            Array.Copy(bytes, 8, bitsGuid.Data4, 0, 8);

            return bitsGuid;
        }

        // Helper to convert BITS GUID to System.Guid
        private Guid ConvertToSystemGuid(Bits10_0.GUID bitsGuid)
        {
            // Reverses ConvertToGuid: the unsigned fields are reinterpreted as signed without
            // changing their bits, and the constructor throws unless Data4 holds exactly eight
            // bytes.
            return new Guid((int)bitsGuid.Data1,
                           (short)bitsGuid.Data2,
                           (short)bitsGuid.Data3,
                           bitsGuid.Data4);
        }

        /// <summary>
        /// Creates one BITS job holding every file of the provided list.
        /// Returns the job GUID or Empty on failure.
        /// </summary>
        private Guid CreateJobs(PushUpdateJob jobToProcess, List<FileInformation> filesToDownload)
        {
            // Exceptions are caught inside the delegate, so this method reports failure through
            // Guid.Empty rather than by throwing.
            return BitsHelper.RunInStaThread(() =>
            {
                BackgroundCopyManager10_3 manager = null;
                IBackgroundCopyJob job = null;
                Bits10_0.GUID jobGuid = new Bits10_0.GUID();

                try
                {
                    // Casting the created COM object queries it for BackgroundCopyManager10_3. If
                    // that interface is missing, an InvalidCastException lands in the catch below.
                    Type bitsType = Marshal.GetTypeFromCLSID(new Guid("F087771F-D74F-4C1A-BB8A-E16ACA9124EA"));
                    manager = (BackgroundCopyManager10_3)Activator.CreateInstance(bitsType);

                    string name = jobToProcess.Update.Name;
                    // Names longer than 255 characters keep only their first 255; a 300-character
                    // name keeps characters 0 to 254.
                    if (name.Length > 255)
                    {
                        name = name.Substring(0, 255);
                    }
                    manager.CreateJob(name, Bits10_0.BG_JOB_TYPE.BG_JOB_TYPE_DOWNLOAD, out jobGuid, out job);

                    // Configure job proxy / headers if supported
                    SetCustomRequestHeaders(job);

                    // Each file is saved under the update's LocalDirectory with its own FileName.
                    // With an empty list the job is still created and its id returned.
                    foreach (FileInformation f in filesToDownload)
                    {
                        string localFile = System.IO.Path.Combine(jobToProcess.Update.LocalDirectory, f.FileName);
                        job.AddFile(f.Location, localFile);
                    }

                    return ConvertToSystemGuid(jobGuid);
                }
                catch (Exception e)
                {
                    Logger.DefaultInstance.TryLog(this, "Failed to create BITS job: " + e.Message);
                    // A half-built job is cancelled so it does not stay in the BITS queue; a
                    // failure of Cancel itself is ignored.
                    if (job != null)
                    {
                        try { job.Cancel(); } catch (Exception) { }
                    }
                    return Guid.Empty;
                }
                finally
                {
                    // Only the managed wrappers are released here. On success the job itself stays
                    // with BITS and WaitForTransfers later reopens it by its id.
                    if (job != null) Marshal.ReleaseComObject(job);
                    if (manager != null) Marshal.ReleaseComObject(manager);
                }
            });
        }

        /// <summary>
        /// Sets header fields, cost flags and proxy settings of the job.
        /// </summary>
        private void SetCustomRequestHeaders(IBackgroundCopyJob job)
        {
            // Any failure here becomes ErrorException 6500. Because CreateJobs calls this method
            // inside its own try, that exception ends there as a cancelled job and Guid.Empty.
            try
            {
                // Each optional interface is obtained with as, which queries the COM object. Where
                // a BITS version lacks it, the result is null and that step is skipped without
                // error.
                var httpOptions = job as IBackgroundCopyJobHttpOptions2;
                if (httpOptions != null)
                {
                    httpOptions.SetCustomHeaders("User-Agent: Fenlevio Update Manager\r\n");
                }
                IBackgroundCopyJob5 job5 = job as IBackgroundCopyJob5;
                if (job5 != null)
                {
                    uint foreground = 0x800000E7;
                    // The cost flags are supplied through the union's Dword member.
                    Bits10_0.BITS_JOB_PROPERTY_VALUE costFlags =
                       new Bits10_0.BITS_JOB_PROPERTY_VALUE
                       {
                           Dword = foreground
                       };

                    job5.SetProperty(Bits10_0.BITS_JOB_PROPERTY_ID.BITS_JOB_PROPERTY_ID_COST_FLAGS, costFlags);
                }
                ProxyInfo p = CommunicationProvider.Proxy;
                    // Proxy settings are applied whether or not the optional interfaces above
                    // exist. Any mode other than the three handled here falls to NO_PROXY.
                    switch (CommunicationProvider.ProxyMode)
                    {
                        case (ProxyMode.Autodetect):
                            // Autodetect is mapped to BG_JOB_PROXY_USAGE_AUTODETECT.
                            job.SetProxySettings(BG_JOB_PROXY_USAGE.BG_JOB_PROXY_USAGE_AUTODETECT, null, null);
                            break;
                        case ProxyMode.Configured:
                            // OVERRIDE routes the job through p.Address, with a null bypass list.
                            job.SetProxySettings(BG_JOB_PROXY_USAGE.BG_JOB_PROXY_USAGE_OVERRIDE, p.Address, null);
                            var job2 = job as IBackgroundCopyJob2;
                            if (job2 != null)
                            {
                                // Credentials are set only when a user name is present and the job
                                // exposes IBackgroundCopyJob2. They target the proxy with Basic
                                // authentication, and the password first passes through
                                // Cryption.Crypt.
                                if (!string.IsNullOrEmpty(p.Username))
                                {
                                    var creds = new BG_AUTH_CREDENTIALS
                                    {
                                        Target = BG_AUTH_TARGET.BG_AUTH_TARGET_PROXY,
                                        Scheme = BG_AUTH_SCHEME.BG_AUTH_SCHEME_BASIC,
                                        Credentials = new BG_BASIC_CREDENTIALS
                                        {
                                            UserName = p.Username,
                                            Password = Cryption.Crypt(p.Password, 15)
                                        }
                                    };

                                    job2.SetCredentials(ref creds);
                                }
                            }
                            break;
                        case ProxyMode.BackupProxy:
                            job.SetProxySettings(BG_JOB_PROXY_USAGE.BG_JOB_PROXY_USAGE_PRECONFIG, null, null);
                            break;
                        default:
                            job.SetProxySettings(BG_JOB_PROXY_USAGE.BG_JOB_PROXY_USAGE_NO_PROXY, null, null);
                            break;
                }
            }
               
            catch (Exception e)
            {
                // Every failure here is logged and replaced with error 6500.
                Logger.DefaultInstance.TryLog(this, e);
                throw new ErrorException(6500);
            }
        }

        /// <summary>
        /// Wait until all file transfers complete. Will retry up to retryCount times
        /// by resuming errored transfers. Returns true on success.
        /// </summary>
        private bool WaitForTransfers(PushUpdateJob job, Guid guidJob, int retryCount = 3)
        {
            // The delegate sets this value, and it is read after RunInStaThread has joined that
            // thread, so it holds the final outcome seen there.
            bool foundjob= false;
            BitsHelper.RunInStaThread(() =>
            {
                BackgroundCopyManager10_3 manager = null;
                IBackgroundCopyJob j = null;

                try
                {
                    Type bitsType = Marshal.GetTypeFromCLSID(new Guid("F087771F-D74F-4C1A-BB8A-E16ACA9124EA"));
                    manager = (BackgroundCopyManager10_3)Activator.CreateInstance(bitsType);

                    // Convert System.Guid to BITS GUID
                    Bits10_0.GUID bitsGuid = ConvertToGuid(guidJob);

                    // The job is looked up by id in a new manager session, because the objects
                    // from CreateJobs were released on another thread.
                    manager.GetJob(ref bitsGuid, out j);

                    if (j == null)
                    {
                        // With no job returned, the method yields false and leaves
                        // job.DownloadResult unchanged.
                        return;
                    }

                    // The event lets the callback cut each two-second wait short.
                    using (AutoResetEvent done = new AutoResetEvent(false))
                    {
                        var callback = new BitsJobCallback(done);
                        int attempts = 0;

                        // The callback is registered before Resume, so a notification raised as
                        // soon as the transfer starts can reach it.
                        j.SetNotifyInterface(callback);
                        j.SetNotifyFlags(11);
                        j.Resume();

                        while (true)
                        {
                            // Waits at most 2000 ms. Whether the callback or the timeout wakes it,
                            // the state is then polled, so it is checked at least every two
                            // seconds.
                            done.WaitOne(2000);

                            BG_JOB_STATE state;
                            j.GetState(out state);

                            // States without a case here, such as a queued job, leave the switch
                            // and the loop waits again; continue restarts the while loop.
                            switch (state)
                            {
                                // =============================
                                // Ongoing transfer
                                // =============================
                                case BG_JOB_STATE.BG_JOB_STATE_CONNECTING:
                                case BG_JOB_STATE.BG_JOB_STATE_TRANSIENT_ERROR:
                                    continue;

                                case BG_JOB_STATE.BG_JOB_STATE_TRANSFERRING:
                                    {
                                        _BG_JOB_PROGRESS progress;
                                        j.GetProgress(out progress);

                                        if (progress.BytesTotal > 0)
                                        {
                                            double pct = (progress.BytesTransferred * 100.0) / progress.BytesTotal;
                                        }

                                        continue;
                                    }

                                // =============================
                                // Successful completion
                                // =============================
                                case BG_JOB_STATE.BG_JOB_STATE_TRANSFERRED:
                                    {
                                        // Complete ends the job and keeps the files. Only this
                                        // case and ACKNOWLEDGED make the method return true.
                                        j.Complete();
                                        foundjob = true;
                                        job.DownloadResult = DownloadResult.Success;
                                        return;
                                    }
                                // This state is reached when Complete was already called, for
                                // instance by BitsJobCallback.JobTransferred, so the transfer
                                // still counts as successful.
                                case BG_JOB_STATE.BG_JOB_STATE_ACKNOWLEDGED:
                                    {
                                        // Job was already marked successful before deletion
                                        foundjob = true;
                                        job.DownloadResult = DownloadResult.Success;
                                        return;
                                    }

                                // =============================
                                // Suspension / Temporary failure
                                // =============================
                                case BG_JOB_STATE.BG_JOB_STATE_SUSPENDED:
                                case BG_JOB_STATE.BG_JOB_STATE_ERROR:
                                    {
                                        // 1. Give BITS time to finish processing the error internally.
                                        done.WaitOne(2000);

                                        // 2. Log the error details of the job.
                                        LogBitsJobError(j);

                                        // Each pass through here counts one attempt. With the
                                        // default retryCount of 3, the first and second errors
                                        // resume the job, and the third cancels it and returns
                                        // false.
                                        attempts++;

                                        if (attempts >= retryCount)
                                        {
                                            j.Cancel();
                                            return;
                                        }

                                        j.Resume();
                                        continue;
                                    }


                                // =============================
                                // Job was cancelled outside the app
                                // =============================
                                case BG_JOB_STATE.BG_JOB_STATE_CANCELLED:
                                    {
                                        // A job cancelled outside the app returns false and leaves
                                        // job.DownloadResult unchanged.
                                        return;
                                    }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // The error is logged and replaced by ErrorException 6500, which
                    // RunInStaThread rethrows on the calling thread after the join.
                    foundjob = false;
                    Logger.DefaultInstance.TryLog(this, e);
                    throw new ErrorException(6500);
                }
                finally
                {
                    if (j != null) Marshal.ReleaseComObject(j);
                    if (manager != null) Marshal.ReleaseComObject(manager);
                }
            });
             return foundjob;
        }

        /// <summary>
        /// Public API: creates one BITS job for the files and waits until it completes or fails.
        /// </summary>
        public bool DownloadFilesOneByOne_Sequential(PushUpdateJob jobToProcess, List<FileInformation> filesToDownload)
        {
            bool result = true;
            try
            {
                // CreateJobs signals failure with Guid.Empty rather than an exception, so that
                // value alone decides whether the wait is skipped.
                Guid guidjob = CreateJobs(jobToProcess, filesToDownload);
                if (guidjob == Guid.Empty)
                {
                    result = false;
                }
                else
                {
                    result = WaitForTransfers(jobToProcess, guidjob);
                }
            }
            catch (Exception e)
            {
                result = false;
                // An exception from either step, including ErrorException from WaitForTransfers,
                // reaches the caller as ErrorException 6500.
                throw new ErrorException(6500);
            }

            return result;
        }

        /// <summary>
        /// Logs any detailed BITS error information from the given job.
        /// </summary>
        private void LogBitsJobError(IBackgroundCopyJob job)
        {
            try
            {
                IBackgroundCopyError errorObj = null;
                job.GetError(out errorObj);

                // If no error object comes back, nothing is logged.
                if (errorObj == null)
                    return;

                BG_ERROR_CONTEXT context;
                int errorCode;
                errorObj.GetError(out context, out errorCode);

                string description;
                errorObj.GetErrorDescription(0, out description);

                string contextDesc;
                errorObj.GetErrorContextDescription(0, out contextDesc);

                string protocol;
                errorObj.GetProtocol(out protocol);

                // The error code is written as eight hex digits in two's complement, so
                // -2147024894 prints as 80070002.
                Logger.DefaultInstance.TryLog(this,
                    " BITS Error Code: " + errorCode.ToString("X8") +
                    "\nContext: " + context.ToString() +
                    "\nDescription: " + contextDesc +
                    "\nServer Error: " + description +
                    "\nProtocol: " + protocol);
            }
            catch (Exception e)
            {
                // A failure while reading the error is only logged, so it does not interrupt the
                // retry loop in WaitForTransfers.
                Logger.DefaultInstance.TryLog(this, "Failed to retrieve BITS job error: " + e.Message);
            }
        }
    }
}
