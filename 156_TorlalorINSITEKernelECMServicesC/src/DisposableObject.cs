/*
 * Gives subclasses a once-only disposal hook: Dispose sets a lock-guarded flag and then calls the
 * virtual CleanUp, which subclasses override to release their own state.
 */
using Torlalor.INSITE.MessageLogger;
using System;
using System.Runtime.ConstrainedExecution;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45
{
    public abstract class DisposableObject : CriticalFinalizerObject, IDisposable
    {
        private object m_Sync = new object();
        private bool m_Disposed;
        protected DisposableObject()
        {
        }
        protected virtual void CleanUp()
        {
        }

        protected bool Disposed
        {
            get
            {
                lock (m_Sync)
                {
                    return m_Disposed;
                }
            }
        }
        public void Dispose()
        {
            lock (m_Sync)
            {
                // Because the flag is set before CleanUp runs, any later Dispose finds it set and
                // does nothing, even one made from CleanUp on the same thread.
                if (!m_Disposed)
                {
                    m_Disposed = true;
                    try
                    {
                    }
                    finally
                    {
                        CleanUp();
                    }
                }
            }
        }
    }
}
