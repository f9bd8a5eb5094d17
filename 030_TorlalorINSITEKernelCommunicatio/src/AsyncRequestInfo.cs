using System.Threading;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;


namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// Carries a request and its completion callback, with the cancelled and successful flags and
    /// the result.
    /// </summary>
    internal class AsyncRequestInfo : DisposableObject
    {
        private Request _request;

        private RequestCompleteDelegate _requestCallback;

        private bool _cancelled;

        private bool _processingSuccessful;

        private object _result;

        /// <summary>
        /// Lets WaitForResultAvailability block until a result is set.
        /// </summary>
        private ManualResetEvent _resultAvailable;

        public AsyncRequestInfo(Request request, RequestCompleteDelegate callback)
        {
        }

        public Request Request
        {
            get { return null; }
        }

        public RequestCompleteDelegate RequestCallback
        {
            get { return null; }
        }

        public bool Cancelled
        {
            get { return true; }
            set { }
        }

        public bool ProcessingSuccessful
        {
            get { return true; }
            set { }
        }

        public object Result
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Blocks the caller until the result is available.
        /// </summary>
        public void WaitForResultAvailability()
        {
        }

        /// <summary>
        /// Called when the object is disposed, where held resources such as the wait handle are
        /// released.
        /// </summary>
        protected override void CleanUp()
        {
        }

    }
}
