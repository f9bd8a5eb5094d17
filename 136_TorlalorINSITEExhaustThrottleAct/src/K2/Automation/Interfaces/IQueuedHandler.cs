using System;

namespace Torlalor.K2.Automation.Interfaces
{
    /// <summary>
    /// Runs the requests queued on it one after another, away from the caller's thread.
    /// </summary>
    public interface IQueuedHandler
    {
        void Enqueue(Action request);
    }
}
