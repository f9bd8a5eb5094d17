using System;
using System.Threading;

using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// One unit of work for the module at a source address on a connection: a read, write or
    /// operation that the request processor runs through the connection's communication
    /// implementor. A request with a repeat period above zero is queued again after each run.
    /// </summary>
    internal abstract class Request
    {
        private static int _LastRequestId;

        protected Request(int connectionId, int sourceAddress, Protocol protocol)
        {
            _ConnectionId = connectionId;
            _SourceAddress = sourceAddress;
            _Protocol = protocol;
            _RequestId = Interlocked.Increment(ref _LastRequestId);
            _RequestRepeatPeriod = -1;
        }

        /// <summary>
        /// Raised after each run, for the queue.
        /// </summary>
        public event EventHandler<RequestProcessingResult> RequestProcessed;

        /// <summary>
        /// Raised after each run, for the processor.
        /// </summary>
        public event EventHandler<RequestProcessingResult> WasProcessed;

        public abstract RequestType RequestType { get; }

        public int RequestId
        {
            get { return _RequestId; }
        }

        public int ConnectionId
        {
            get { return _ConnectionId; }
        }

        public int SourceAddress
        {
            get { return _SourceAddress; }
        }

        public Protocol Protocol
        {
            get { return _Protocol; }
        }

        /// <summary>
        /// Milliseconds between runs; zero or less runs the request once.
        /// </summary>
        public int RequestRepeatPeriod
        {
            get { return _RequestRepeatPeriod; }
            set { _RequestRepeatPeriod = value; }
        }

        /// <summary>
        /// True when the caller waits for the result rather than taking it through a callback.
        /// </summary>
        public bool Synchronous
        {
            get { return _Synchronous; }
        }

        public bool Cancelled
        {
            get { return _Cancelled; }
        }

        /// <summary>
        /// The queue that holds the request.
        /// </summary>
        internal RequestQueue Queue
        {
            get { return _Queue; }
            set { _Queue = value; }
        }

        public void SetSynchronousMode(bool synchronous)
        {
            _Synchronous = synchronous;
        }

        /// <summary>
        /// A cancelled request is not run again; one still waiting in the queue is dropped when it
        /// comes up.
        /// </summary>
        public void Cancel()
        {
            _Cancelled = true;
        }

        /// <summary>
        /// Does the request's work with the implementor and returns the outcome.
        /// </summary>
        public abstract RequestProcessingResult Process(CommunicationImplementor commImplementor);

        /// <summary>
        /// Runs the request, reports the outcome to the queue (which puts a repeating request back
        /// later), takes it out of the queue and reports the outcome to the processor. An
        /// exception from the implementor becomes a failed result that carries it.
        /// </summary>
        public void ProcessRequest(CommunicationClient client)
        {
            if (_Cancelled)
            {
                RemoveRequestFromQueue();
                RaiseEvent(WasProcessed, new RequestProcessingResult(this, false));
                return;
            }

            RequestProcessingResult result;
            try
            {
                result = Process(client.Implementor) ?? new RequestProcessingResult(this, false);
            }
            catch (Exception ex)
            {
                result = new RequestProcessingResult(this, false, ex);
            }

            RaiseEvent(RequestProcessed, result);
            RemoveRequestFromQueue();
            RaiseEvent(WasProcessed, result);
        }

        /// <summary>
        /// Takes the request out of its queue, when it is still at the head.
        /// </summary>
        public void RemoveRequestFromQueue()
        {
            if (null != _Queue)
                _Queue.RemoveRequest(this);
        }

        public override string ToString()
        {
            return string.Format("{0} {1} (connection {2}, source address {3}, {4})", RequestType, _RequestId, _ConnectionId, _SourceAddress, _Protocol);
        }

        private void RaiseEvent(EventHandler<RequestProcessingResult> handler, RequestProcessingResult result)
        {
            if (null != handler)
                handler(this, result);
        }

        private readonly int _RequestId;
        private readonly int _ConnectionId;
        private readonly int _SourceAddress;
        private readonly Protocol _Protocol;
        private int _RequestRepeatPeriod;
        private bool _Synchronous;
        private volatile bool _Cancelled;
        private RequestQueue _Queue;
    }
}
