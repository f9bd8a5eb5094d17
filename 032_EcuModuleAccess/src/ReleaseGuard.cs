using System;
using System.Threading;

namespace EcuModuleAccess
{
    /// <summary>
    /// Holds the lock of an object from construction until Dispose, so a using block runs under it.
    /// </summary>
    internal sealed class ReleaseGuard : IDisposable
    {
        private object lockObject;

        public ReleaseGuard(object lockObject)
        {
            this.lockObject = lockObject;
            Monitor.Enter(lockObject);
        }

        public void Dispose()
        {
            Monitor.Exit(this.lockObject);
        }
    }
}
