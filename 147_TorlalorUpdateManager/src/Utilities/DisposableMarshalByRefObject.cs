/*
 * Base for serializable, remotable objects whose Cleanup runs once through Dispose, or from the
 * finalizer if Dispose is never called. The lock object and flag are not serialized, so
 * OnDeserialized recreates them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Torlalor.UpdateManager.Utilities
{
  [Serializable]
  public abstract class DisposableMarshalByRefObject : MarshalByRefObject, IDisposable
  {
    [NonSerialized]
    private object m_syncObject;
    [NonSerialized]
    private bool m_disposed;

    protected bool Disposed
    {
      get
      {
        lock (m_syncObject)
        {
          return m_disposed;
        }
      }
    }

    public DisposableMarshalByRefObject()
    {
      m_syncObject = new object();
      m_disposed = false;
    }

    ~DisposableMarshalByRefObject()
    {
      // This path runs without the lock or the disposed flag.
      Cleanup();
    }

    protected virtual void Cleanup()
    {
    }

    public void Dispose()
    {
      lock (m_syncObject)
      {
        if (m_disposed == false)
        {
          Cleanup();
          m_disposed = true;
          // This stops the finalizer from running Cleanup a second time.
          GC.SuppressFinalize(this);
        }
      }
    }

    [OnDeserialized]
    public void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
    {
      m_syncObject = new object();
      m_disposed = false;
    }
  }
}
