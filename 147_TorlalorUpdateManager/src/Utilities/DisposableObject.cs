using System;
using System.Runtime.Serialization;

namespace Torlalor.UpdateManager.Utilities
    {
    /// <summary>
    /// We want all objects to use same synchronization primitive,
    /// and supply a default finalizer so we don't have to add it to each object.
    /// </summary>
    [Serializable]
    public abstract class DisposableObject: IDisposable
        {
        [NonSerialized]
        private Object syncRoot = null;
        [NonSerialized]
        private Boolean disposed = false;

        /// <summary>
        /// Gets the value that tells us if the object
        /// has been disposed or not...
        /// </summary>
        protected Boolean Disposed
            {
            get
                {
                lock (syncRoot)
                    {
                    return disposed;
                    }
                }
            }

        #region ctor/dtor
        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        public DisposableObject()
            {
            syncRoot = new Object();
            disposed = false;
            }

        /// <summary>
        /// Finializer.
        /// </summary>
        ~DisposableObject()
            {
            Cleanup();
            }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Lets implementers release their resources.
        /// </summary>
        protected virtual void Cleanup()
            {
            //Null imp.
            }
        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// Ensures the resources are cleaned up.
        /// </summary>
        public void Dispose()
            {
            lock (syncRoot)
                {
                if (disposed == false)
                    {
                    Cleanup();
                    disposed = true;
                    GC.SuppressFinalize(this);
                    }
                }
            }

        #region ISerializable Implementation
        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
            {
            syncRoot = new object();
            disposed = false;
            }
        #endregion
        #endregion
        }
    }
