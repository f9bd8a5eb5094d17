// Stand-in for SharpBits.Base.BitsManager and BitsJobs (the Windows BITS service, which cannot be
// had off Windows): the jobs live in this process and download in the background (BitsJob.cs).
using System;
using System.Collections.Generic;

namespace SharpBits.Base
{
    /// <summary>
    /// Creates download jobs and lists the jobs that have been neither completed nor cancelled.
    /// </summary>
    public class BitsManager : IDisposable
    {
        /// <summary>The jobs of the process, as the BITS service keeps them for its users.</summary>
        private static readonly Dictionary<Guid, BitsJob> jobs = new Dictionary<Guid, BitsJob>();

        /// <summary>
        /// Creates a suspended job; it transfers nothing until Resume is called.
        /// </summary>
        public BitsJob CreateJob(string displayName, JobType jobType)
        {
            if (jobType != JobType.Download)
            {
                throw new NotSupportedException("Only download jobs are supported.");
            }
            BitsJob job = new BitsJob(displayName, jobType);
            lock (jobs)
            {
                jobs.Add(job.JobId, job);
            }
            return job;
        }

        /// <summary>
        /// The jobs that are still known, by job id.
        /// </summary>
        public BitsJobs EnumJobs()
        {
            lock (jobs)
            {
                return new BitsJobs(jobs);
            }
        }

        /// <summary>Forgets a job once it is acknowledged or cancelled.</summary>
        internal static void Remove(BitsJob job)
        {
            lock (jobs)
            {
                jobs.Remove(job.JobId);
            }
        }

        /// <summary>
        /// Releases the manager; its jobs go on, as they do in the BITS service.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A snapshot of the jobs, by job id.
    /// </summary>
    public class BitsJobs : Dictionary<Guid, BitsJob>, IDisposable
    {
        internal BitsJobs(IDictionary<Guid, BitsJob> jobs)
            : base(jobs)
        {
        }

        /// <summary>
        /// Releases the snapshot; the jobs taken from it stay usable.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
