using System;
using System.Threading.Tasks;
using Torlalor.INSITE.MessageLogger;
using Torlalor.K2.Automation.Interfaces;

namespace Torlalor.K2.Automation.Factory
{
    /// <summary>
    /// Runs its queued requests in their order on the thread pool; a request that fails is logged
    /// and the next one runs.
    /// </summary>
    public class QueuedHandler : IQueuedHandler
    {
        private readonly object queueLock = new object();

        private Task last = Task.FromResult(true);

        public void Enqueue(Action request)
        {
            lock (queueLock)
            {
                last = last.ContinueWith(previous => Run(request));
            }
        }

        private static void Run(Action request)
        {
            try
            {
                request();
            }
            catch (Exception ex)
            {
                Logger.Log(MessageType.Error, "QueuedHandler: a queued request failed: " + ex);
            }
        }
    }
}
