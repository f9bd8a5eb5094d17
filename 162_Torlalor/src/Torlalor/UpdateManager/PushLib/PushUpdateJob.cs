using System;
using System.Linq;
using System.IO;

using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.Utilities;
using SharpBits.Base;

namespace Torlalor.UpdateManager.PushLib
{
    /// <summary>
    /// Represents a push update as scanned from the GenSet.
    /// </summary>
    [Serializable]
    internal sealed class PushUpdateJob: DisposableObject  
    {
        [NonSerialized]
        private BitsJob bitsJob;
        private Update update;
        private Guid bitsJobId;
        private DownloadResult downloadResult;
        private int numInstallAttempts, numPostponements;
        private bool failed;

        /// <summary>
        /// Represents the actual update.
        /// </summary>
        public Update Update
        {
            get { return update; }
            set { update = value; }
        }

        /// <summary>
        /// Lets us associate the Bits Job ID with this update job. 
        /// After loading, we can use the BitsJobId to look for this job in the BitsJobs dictionary (see AttemptToLoadJob) 
        /// and update the BitsJob. BitsJob property is NonSerializable because serialization breaks the job.
        /// </summary>
        public Guid BitsJobId
        {
            get { return bitsJobId; }
            set { bitsJobId = value; }
        }

        /// <summary>
        /// Represents the current download using BITS. This property is non-serializable.
        /// </summary>
        public BitsJob BitsJob
        {
            get { return bitsJob; }
            set { bitsJob = value; }
        }

        /// <summary>
        /// Represents the result of the BITS job.
        /// </summary>
        public DownloadResult DownloadResult
        {
            get { return downloadResult; }
            set { downloadResult = value; }
        }

        /// <summary>
        /// This will be set by the UI Database if the update fails to install.
        /// </summary>
        public int InstallAttempts
        {
            get { return numInstallAttempts; }
            set { numInstallAttempts = value; }
        }
    
        /// <summary>
        /// This will be set by the UI Database if and only if the postpone count
        /// is not the most recently saved value.
        /// </summary>
        public int PostponeCount
        {
            get { return numPostponements; }
            set { numPostponements = value; }
        }

        /// <summary>
        /// This will be set by the UI Database if a failed update record is found for this update.
        /// </summary>
        public bool Failed
        {
            get { return failed; }
            set { failed = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:PushUpdateJob" /> class.
        /// </summary>
        public PushUpdateJob()
            : base()
        {
            this.BitsJobId = default(Guid);
            this.BitsJob = null;
            this.InstallAttempts = 0;
            this.PostponeCount = 0;
            this.Failed = false;
            this.DownloadResult = DownloadResult.InProgress;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:PushUpdateJob" /> class.
        /// </summary>
        /// <param name="update">An update, perhaps parsed from the GenSet FTP server.</param>
        public PushUpdateJob(Update update)
            : this()
        {
            this.Update = update;
        }

        /// <summary>
        /// If if not already bound, binds the BITS job with this update.
        /// </summary>
        /// <param name="manager">The BITS Manager which contains the current Download Job</param>
        public void AttemptToLoadJob(BitsManager manager)
        {
            using (BitsJobs jobs = manager.EnumJobs())
            {
                try
                {
                    if (!Guid.Empty.Equals(BitsJobId))
                    {
                        if (jobs.ContainsKey(BitsJobId))
                        {
                            BitsJob = jobs[BitsJobId];
                        }
                        else
                        {
                            BitsJob = null;
                            BitsJobId = Guid.Empty;
                        }
                    }
                    else
                    {
                        BitsJob = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushUpdateJob.LoadJobFailed"));
                    Logger.DefaultInstance.TryLog(this, ex);
                    BitsJob = null;
                    BitsJobId = default(Guid);
                }
            }
        }

        /// <summary>
        /// Deletes the install directory corresponding with this update - should be called if and only if this job failed.
        /// </summary>
        public void Delete()
        {
            Failed = false;
            if (BitsJob != null)
            {
                BitsJob.Cancel();
                BitsJob.Dispose();
                BitsJob = null;
            }
            else if (!Guid.Empty.Equals(BitsJobId))
            {
                try
                {
                    using (BitsManager manager = new BitsManager())
                    {
                        using (BitsJobs jobs = manager.EnumJobs())
                        {
                            if (jobs.ContainsKey(BitsJobId))
                            {
                                jobs[BitsJobId].Cancel();
                                jobs[BitsJobId].Dispose();
                                BitsJobId = default(Guid);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushUpdateJob.RemovePreviousJobFromBITS"));
                    Logger.DefaultInstance.TryLog(this, ex);
                }
            }

            if (Update != null)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushUpdateJob.RemoveUpdateFiles"));

                foreach (FileInformation fi in Update.Files)
                {
                    try
                    {
                        if (File.Exists(Update.LocalDirectory + fi.FileName))
                        {
                            FileInfo fileInfo = new FileInfo(Update.LocalDirectory + fi.FileName);
                            fileInfo.Attributes &= ~(FileAttributes.ReadOnly);
                            File.Delete(Update.LocalDirectory + fi.FileName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushUpdateJob.UnableToDeleteFile") + Update.LocalDirectory + fi.FileName);
                        Logger.DefaultInstance.TryLog(this, ex);
                    }
                }

                try
                {
                    if (Update is ExecutableUpdate)
                    {
                        if (Directory.Exists(Update.LocalDirectory))
                        {
                            DirectoryInfo di = new DirectoryInfo(Update.LocalDirectory);
                            di.Attributes &= ~FileAttributes.ReadOnly;
                            di.Delete(true);
                        }
                    }

                }
                catch (UnauthorizedAccessException ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushUpdateJob.UnableToDeleteDir") + ex.ToString());
                }
                catch (System.Security.SecurityException ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushUpdateJob.SecurityException") + ex.ToString());
                }
                catch (IOException ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushUpdateJob.IOException") + ex.ToString());
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushUpdateJob.UnableToDeleteDir") + Update.LocalDirectory);
                    Logger.DefaultInstance.TryLog(this, ex);
                }
            }
            else
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushUpdateJob.UpdateIsNull"));
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            PushUpdateJob job = obj as PushUpdateJob;
            if (job != null)
            {
                if (job.Update != null)
                {
                    if (job.Update.Equals(this.Update))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (this.Update == null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            if (Update != null)
            {
                return Update.GetHashCode();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Override this method to provide cleanup logic.
        /// </summary>
        /// <remarks>
        /// This method is called by <see cref="DisposableObject.Dispose()" /> and <see cref="DisposableObject.Dispose(bool)" />.
        /// </remarks>
        protected override void Cleanup()
        {
            if (this.bitsJob != null)
            {
                this.bitsJob.Dispose();
                this.bitsJob = null;
            }
        }
    }
}
