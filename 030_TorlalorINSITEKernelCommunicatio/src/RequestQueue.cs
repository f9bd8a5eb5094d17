using System;
using System.Collections.Concurrent;

using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// A FIFO of requests. The head stays in the queue until it reports completion, so GetRequest
    /// keeps returning the same request until then.
    /// </summary>
    internal class RequestQueue : DisposableObject
    {
        public RequestQueue()
        {
            // the blockingcollection itself just acts as a wrapper for collections that are themselves thread-safe SEE MSDN
            _RequestQueue = new BlockingCollection<Request>();
        }

        protected override void CleanUp()
        {
            if (null != _RequestQueue)
            {
                //We need to set each request to cancelled.
                Request[] requests = _RequestQueue.ToArray();
                foreach (Request request in requests)
                {
                    request.Cancel();
                }

                _RequestQueue.Dispose();
            }
        }


        public event Action RequestAvailable;

        public event Action RequestQueueEmpty;
        public void AddRequest(Request newRequest)
        {
            // Requests added after CompleteAdding are silently dropped, and no RequestAvailable
            // event is raised for them.
            if (!_RequestQueue.IsAddingCompleted)
            {
                newRequest.Queue = this;
                _RequestQueue.Add(newRequest);

                // Only repeating requests subscribe here. A one-shot request is never taken out of
                // the collection by this handler.
                if (newRequest.RequestRepeatPeriod > 0)
                { 
                    newRequest.RequestProcessed += RequestProcessed;
                }

                if (null != RequestAvailable)
                    RequestAvailable();
            }
        }

        /// <summary>
        /// Method that return a request object (or null) and does NOT block. Will NOT remove the request from the queue.
        /// </summary>
        /// <returns></returns>
        public Request GetRequest()
        {
            Request request;
            _RequestQueue.TryPeek(out request);
            return request;
        }

        /// <summary>
        /// Takes the request out of the queue when it is at its head (the one being processed).
        /// </summary>
        public void RemoveRequest(Request request)
        {
            Request head;
            if (_RequestQueue.TryPeek(out head) && head == request)
                _RequestQueue.TryTake(out head);
        }

        private void RequestProcessed(object source, RequestProcessingResult result)
        {
            if (result.Request != null && result.Request.RequestRepeatPeriod > 0)
            {
  #pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                if(!_RequestQueue.IsAddingCompleted)
                { 
                    // AddWaitedRequest is not awaited, so the request is queued again after its
                    // repeat period while this handler returns at once; the processor is told
                    // once it is back in the queue.
                    _RequestQueue.AddWaitedRequest(result.Request, result.Request.RequestRepeatPeriod).ContinueWith(added =>
                    {
                        if(null != RequestAvailable)
                            RequestAvailable();
                    });
                }
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
            }
            else
            {
                // Takes the head item, which is the request that just finished, because processing
                // runs one request at a time from the head.
                _RequestQueue.TryTake(out _);

                if (null != RequestQueueEmpty)
                    RequestQueueEmpty();             
            }
        }
        
        

        private readonly BlockingCollection<Request> _RequestQueue;
    }
}
