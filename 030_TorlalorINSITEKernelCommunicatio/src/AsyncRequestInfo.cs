/*
 * Holds one queued request with its completion callback, and lets another thread block until that
 * request is answered or cancelled. A manual-reset event starts unsignalled. Setting Result, or
 * setting Cancelled to true, signals it and releases any thread in WaitForResultAvailability. The
 * event stays signalled, so later waits return at once. CleanUp closes it.
 */
using System.Threading;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;


namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    internal class AsyncRequestInfo : DisposableObject
    {
        private Request _request;

        private RequestCompleteDelegate _requestCallback;

        private bool _cancelled;

        private bool _processingSuccessful;

        private object _result;

        private ManualResetEvent _resultAvailable;

        public AsyncRequestInfo(Request request, RequestCompleteDelegate callback)
        {
            _request = request;
            _requestCallback = callback;
            _resultAvailable = new ManualResetEvent(false);
        }

        public Request Request
        {
            get { return _request; }
        }

        public RequestCompleteDelegate RequestCallback
        {
            get { return _requestCallback; }
        }

        /// <summary>
        /// Setting it releases a caller waiting for the result.
        /// </summary>
        public bool Cancelled
        {
            get { return _cancelled; }
            set
            {
                _cancelled = value;
                // Setting false neither signals nor resets the event.
                if (value)
                    _resultAvailable.Set();
            }
        }

        public bool ProcessingSuccessful
        {
            get { return _processingSuccessful; }
            set { _processingSuccessful = value; }
        }

        /// <summary>
        /// Setting it makes the result available to a waiting caller.
        /// </summary>
        public object Result
        {
            get { return _result; }
            set
            {
                _result = value;
                _resultAvailable.Set();
            }
        }

        public void WaitForResultAvailability()
        {
            // No timeout: this blocks until Result is assigned or Cancelled becomes true.
            _resultAvailable.WaitOne();
        }

        protected override void CleanUp()
        {
            // Releases the event's handle, so the object must not be waited on or given a result
            // afterwards.
            _resultAvailable.Close();
        }

    }
}
