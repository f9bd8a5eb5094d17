using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// The request queue's operations on its collection: looking at the head without taking it,
    /// and putting a request back after a wait.
    /// </summary>
    internal static class RequestQueueExtensions
    {
        /// <summary>
        /// The oldest request, left in the collection; false when it is empty.
        /// </summary>
        public static bool TryPeek(this BlockingCollection<Request> queue, out Request request)
        {
            request = queue.FirstOrDefault();
            return null != request;
        }

        /// <summary>
        /// Adds the request after waitPeriod milliseconds, unless adding has been completed by
        /// then.
        /// </summary>
        public static async Task AddWaitedRequest(this BlockingCollection<Request> queue, Request request, int waitPeriod)
        {
            await Task.Delay(waitPeriod).ConfigureAwait(false);
            try
            {
                if (!queue.IsAddingCompleted)
                    queue.Add(request);
            }
            catch (System.ObjectDisposedException)
            {
                // The queue was disposed while the request waited.
            }
        }
    }
}
