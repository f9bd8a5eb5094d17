using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>Information carried for an asynchronous request</summary>
    internal class AsyncRequestInfo : DisposableObject
    {

        // Task specific info    
        private Request _request;
        private RequestCompleteDelegate _requestCallback;
        private bool _complete;
        private bool _success;
        private object _result;
        private ManualResetEvent _waitHandle;

        /// <summary>Constructs the instance.</summary>
        /// <param name="request">The request whose information is to be carried by this instance.</param>
        /// <param name="callback">Callback to be invoked when the data is ready.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncRequestInfo(Request request, RequestCompleteDelegate callback)
        {
            // The request and callback are fixed here; only the completion state and result change
            // later.
            _request = request;
            // The callback is run once the result is ready; this class only holds it.
            _requestCallback = callback; // Callback has to be declared in the ECM services subsystem itself.
            _waitHandle = new ManualResetEvent(false);
        }

        /// <summary>The request for which the instance contains information.</summary>       
		public Request Request 
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {return _request;}
		}

        /// <summary>The callback that will be invoked when the request is completed.</summary>       
		public RequestCompleteDelegate RequestCallback 
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {return _requestCallback;}
		}

        /// <summary>The caller (i.e.: ECMServices) will call the listener to stop processing.</summary>       
		public bool Cancelled
		{
			// Cancelled shares its backing flag with the completion state, so setting one sets the
			// other.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {return _complete;}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set{_complete = value;}
		}

        /// <summary>How the processing was.</summary>       
		public bool ProcessingSuccessful
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {return _success;}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set{_success = value;}
		}

        /// <summary>The result of the request.</summary>       
		public object Result {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {return _result;}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set{_result = value;}
		}

        /// <summary>Wait method to know when the data is processed.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void WaitForResultAvailability()
        {
            // Blocks the calling thread until the handle is signalled.
            _waitHandle.WaitOne();

            // The handle is closed and cleared after one wait, so CleanUp does not close it a
            // second time.
            _waitHandle.Close();
			_waitHandle = null;
        }

        /// <summary>Releases the waits for the result.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResultAvailable()
        {
            _waitHandle.Set();
        }

        /// <summary>Standard IDisposable stuff</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		protected override void CleanUp()
        {
            // The handle may already be closed and cleared by WaitForResultAvailability.
            if(_waitHandle != null)
            {
                _waitHandle.Close();
            }
        }

    }
}
