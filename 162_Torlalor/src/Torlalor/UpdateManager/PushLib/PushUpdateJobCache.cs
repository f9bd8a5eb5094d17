using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.Utilities;
using SharpBits.Base;

namespace Torlalor.UpdateManager.PushLib
{
    /// <summary>
    /// Holds a collection of PushUpdateJobs. 
    /// </summary>
    /// <remarks>
    /// This collection can also serialize / deserialize itself into a byte array.
    /// Writes the updates out to a file for persistence. The serialization looks something like this:
    /// 1. Create a MemoryStream and a Formatter for serialization.
    /// 2. Serialize each PushUpdateJob to the MemoryStream.
    /// 3. Write the contents of the MemoryStream to disk.
    /// 4. Dispose the MemoryStream.
    /// (An exception will be thrown if it fails)
    /// </remarks>
    internal sealed class PushUpdateJobCache: DisposableObject, ICollection<PushUpdateJob>
    {
        #region Private Members

        /// <summary>
        /// Holds the actual collection
        /// </summary>
        private List<PushUpdateJob> jobs;

        /// <summary>
        /// True when and only when the cache is initialized and it is safe to call use array access modifiers.
        /// </summary>
        private bool ready;

        /// <summary>
        ///  True when and only when the collection has changed since it was last saved
        /// </summary>
        private bool needSave;

        /// <summary>
        /// When saving, the cache is written out to this file.
        /// </summary>
        private String cachePath;
        #endregion

        public PushUpdateJobCache()
            : base()
        {
            jobs = new List<PushUpdateJob>();
            ready = false;
            needSave = false;

            cachePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Torlalor\InvalidCache.Bin";
        }
        
        public void Initialize(BitsManager manager)
        {
            if (needSave)
            {
                throw new InvalidOperationException("PushUpdateJobCache.AttemptToLoadBeforeSave");
            }
        
            #region Loading the Updates
            try
            {
                if (File.Exists(cachePath))    //if we have installed before and we need to load the cache, load it.
                {
                    using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(cachePath)))
                    {
                        IFormatter formatter = new BinaryFormatter();
                        formatter.Binder = new CacheTypesBinder();
                                       
                        while (stream.Position != stream.Length)
                        {
                            PushUpdateJob job = formatter.Deserialize(stream) as PushUpdateJob;
                            this.jobs.Add(job);
                            job.AttemptToLoadJob(manager);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushUpdateJobCache.LoadFailed"));
                Logger.DefaultInstance.TryLog(this, ex);
                jobs.Clear();
                File.WriteAllText(cachePath, string.Empty);
                throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
            }
            #endregion

            ready = true;
        }

        public void Save()
        {
            if (!ready)
            {
                throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
            }
           
            #region Starting Serialization

            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    IFormatter formatter = new BinaryFormatter();
                    foreach (PushUpdateJob job in this.jobs)
                    {
                        formatter.Serialize(stream, job);
                    }
                    File.WriteAllBytes(cachePath, stream.ToArray());
                }
                needSave = false;
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushUpdateJobCache.SaveExceptionCaught"));
                Logger.DefaultInstance.TryLog(this, ex);
                File.Delete(cachePath);
                throw new InvalidOperationException("PushUpdateJobCache.UnableToSave");
            }
            #endregion

        }

        public List<PushUpdateJob> Subtract(List<PushUpdateJob> jobsToSubstract)
        {
            if (!ready)
            {
                throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
            }

            List<PushUpdateJob> list = new List<PushUpdateJob>(this.jobs);
            foreach (PushUpdateJob job in jobsToSubstract)
            {
                list.Remove(job);
            }

            return list;
        }

        /// <summary>
        /// Sorts the jobs based on priority, then commits changes.
        /// </summary>
        public void SortByPriority()
        {
            try
            {
                List<PushUpdateJob> jobsToPlaceAtEndOfQueue = new List<PushUpdateJob>();
                List<PushUpdateJob> jobsToPlaceAtBeginningOfQueue = new List<PushUpdateJob>(this.jobs);
                
                //STEP 1: Updates that do not notify the user go first.
                foreach (PushUpdateJob job in new List<PushUpdateJob>(this.jobs))
                {
                    if (!job.Update.PushInformation.NotifyUser)
                    {
                        jobsToPlaceAtEndOfQueue.Add(job);
                        jobsToPlaceAtBeginningOfQueue.Remove(job);
                    }
                }

                //STEP 2: If the force update date has already passed, or the postponement limit is zero, then 
                //the user has no control over when this update is installed. They go next.
                foreach (PushUpdateJob job in new List<PushUpdateJob>(jobsToPlaceAtBeginningOfQueue))
                {
                    if (job.Update.PushInformation.ForceAfterDate < DateTime.Now || job.Update.PushInformation.PostponeLimit == 0)
                    {
                        jobsToPlaceAtEndOfQueue.Add(job);
                        jobsToPlaceAtBeginningOfQueue.Remove(job);
                    }
                }

                //STEP 3: Push-only updates go next.
                foreach (PushUpdateJob job in new List<PushUpdateJob>(jobsToPlaceAtBeginningOfQueue))
                {
                    if (job.Update.PushInformation.PushOnly)
                    {
                        jobsToPlaceAtEndOfQueue.Add(job);
                        jobsToPlaceAtBeginningOfQueue.Remove(job);
                    }
                }

                //STEP 4: Everything else goes at the end of the queue.
                foreach (PushUpdateJob job in new List<PushUpdateJob>(jobsToPlaceAtBeginningOfQueue))
                {
                    jobsToPlaceAtEndOfQueue.Add(job);
                    jobsToPlaceAtBeginningOfQueue.Remove(job);
                }

                this.jobs = new List<PushUpdateJob>(jobsToPlaceAtEndOfQueue);
                needSave = true;
                this.Save();
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushUpdateJobCache.UnableToSort"));
                Logger.DefaultInstance.TryLog(this, ex);
            }
        }

        #region Collection Methods

        public PushUpdateJob this[int index]
        {
            get
            {
                if (!ready)
                {
                    throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
                }
                return jobs[index];
            }
            set
            {
                if (!ready)
                {
                    throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
                }
                jobs[index] = value;
            }
        }

        protected override void Cleanup()
        {
            this.Save();

            foreach (PushUpdateJob j in this.jobs)
            {
                j.Dispose();
            }
        }

        public void Add(PushUpdateJob item)
        {
            if (!ready)
            {
                throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
            }
            if (!jobs.Contains(item))
            {
                jobs.Add(item);
                needSave = true;
            }
        }

        public void Clear()
        {
            if (!ready)
            {
                throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
            }
            if (jobs.Count != 0)
            {
                jobs.Clear();
                needSave = true;
                this.Save();
            }
        }

        public bool Contains(PushUpdateJob item)
        {
            if (!ready)
            {
                throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
            }
            return jobs.Contains(item);
        }

        public void CopyTo(PushUpdateJob[] array, int arrayIndex)
        {
            if (!ready)
            {
                throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
            }
            jobs.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get 
            {
                if (!ready)
                {
                    throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
                }
                return jobs.Count; 
            }
        }

        public bool IsReadOnly
        {
            get 
            {
                return false;
            }
        }

        public bool Remove(PushUpdateJob item)
        {
            if (!ready)
            {
                throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
            }
            if (jobs.Contains(item))
            {
                jobs.Remove(item);
                needSave = true;
                this.Save();
                return true;
            }
            return false;
        }

        public IEnumerator<PushUpdateJob> GetEnumerator()
        {
            if (!ready)
            {
                throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
            }
            return jobs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            if (!ready)
            {
                throw new InvalidOperationException("PushUpdateJobCache.NotReadyForCollectionAccess");
            }
            return jobs.GetEnumerator();
        }


        #endregion

        /// <summary>
        /// Admits only the types a saved cache holds: the push update jobs, their updates, file and push
        /// information and enumerations, and the primitives, strings, dates, Guids, lists and arrays in them.
        /// Any other type in the file fails the load.
        /// </summary>
        private sealed class CacheTypesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsCacheType(type))
                {
                    throw new SerializationException("PushUpdateJobCache.UnexpectedType");
                }
                return type;
            }

            private static bool IsCacheType(Type type)
            {
                if (type.IsArray)
                {
                    return IsCacheType(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    return type.GetGenericTypeDefinition() == typeof(List<>) && IsCacheType(type.GetGenericArguments()[0]);
                }
                if (type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(Guid))
                {
                    return true;
                }
                return type.Assembly == typeof(PushUpdateJob).Assembly
                    && (type.IsEnum || type == typeof(PushUpdateJob) || type == typeof(PushInformation)
                        || typeof(Update).IsAssignableFrom(type) || typeof(FileInformation).IsAssignableFrom(type));
            }
        }
    }
}
