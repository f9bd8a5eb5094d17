/*
 * Thread-safe FIFO store of pending requests, backed by a BlockingCollection, whose default store
 * is a ConcurrentQueue. Producers call AddRequest, which raises RequestAvailable after the add;
 * the processing thread polls GetRequest, which never blocks and raises RequestQueueEmpty when
 * nothing is left.
 */
using System;
using System.Collections.Concurrent;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45
{
	internal class RequestQueue : DisposableObject
    {
        private readonly BlockingCollection<Request> m_PriorityRequestQueue;
		public event Action RequestAvailable;
		public event Action RequestQueueEmpty;


        public RequestQueue()
		{
            m_PriorityRequestQueue = new BlockingCollection<Request>();
		}

		protected override void CleanUp()
		{
			Request request;
			// On disposal this drains and discards every queued request; TryTake returns false
			// once the queue is empty, which ends the loop.
			while (m_PriorityRequestQueue.TryTake(out request)) { }
		}
		public void AddRequest(Request newRequest)
		{
            m_PriorityRequestQueue.Add(newRequest);
			OnRequestAdded();
		}

        /// <summary>
        /// Method GetRequest.
        /// </summary>
        /// <returns>Request object</returns>
        public Request GetRequest()
        {
            // Try to take the next request from the queue
            Request newRequest = null;

            // TryTake without a timeout returns at once, so an empty queue gives null here, and
            // that null also ends the processor thread's loop.
            m_PriorityRequestQueue.TryTake(out newRequest);

            if (newRequest == null) { OnRequestQueueEmpty(); }

            return newRequest;
        }

        private void OnRequestAdded()
        {
            if (RequestAvailable != null)
            {
                RequestAvailable();
            }
        }

        private void OnRequestQueueEmpty()
        {
            if (RequestQueueEmpty != null)
            {
                RequestQueueEmpty();
            }
        }
	}

}
