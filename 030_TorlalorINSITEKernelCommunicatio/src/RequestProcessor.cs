using System;
using System.IO;
using System.Threading;

using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// Takes requests off the queue one at a time, opens the client connection each one needs, and
    /// raises RequestProcessed with each result.
    /// </summary>
    internal class RequestProcessor : DisposableObject
    {
        public RequestProcessor(RequestQueue queue)
        {
            _Queue = queue;
            _Queue.RequestAvailable += QueueRequestAvailable;

            //If using a M3 server, the requests must be processed on the main thread to prevent it from crashing.
            if (InstanceContext.Instance.UserPreferences.CommunicationType != CommType.HostedM3)
            {
                _ResetEvent = new ManualResetEvent(false);

                // The worker thread is only created outside HostedM3. When there is no thread, the
                // code below processes requests inline on the thread that calls StartProcessing or
                // adds a request.
                _ProcessingThread = new Thread(ProcessQueue);
                _ProcessingThread.IsBackground = true;
            }
        }

        /// <summary>
        /// The nested finally blocks make sure the queue is unhooked and disposed, and the event
        /// closed, even if stopping the thread throws.
        /// </summary>
        protected override void CleanUp()
        {
            try
            {
                StopProcessing();
            }
            finally
            {
                try
                {
                    if (null != _Queue)
                    {
                        _Queue.RequestAvailable -= QueueRequestAvailable;
                        _Queue.Dispose();
                    }
                }
                finally
                {
                    if (null != _ResetEvent)
                        _ResetEvent.Close();
                }
            }
        }

        public event Action<RequestProcessingResult> RequestProcessed;

        /// <summary>
        /// Without a worker thread, this drains the queue on the calling thread and returns once
        /// the queue is empty.
        /// </summary>
        public void StartProcessing()
        {
            _ShouldProcess = true;
            if (null != _ProcessingThread)
            {
                // Thread.Start throws if it is called a second time, so StartProcessing can only
                // be used once per processor.
                _ProcessingThread.Start();
            }
            else
            {
                ProcessQueueInternal();
            }
        }

        public void StopProcessing()
        {
            _ShouldProcess = false;
            if (null != _ProcessingThread)
            {
                // Setting the event wakes the worker from WaitOne so it can see _ShouldProcess as
                // false and exit before the Join.
                _ResetEvent.Set();
                if (_ProcessingThread.IsAlive)
                    _ProcessingThread.Join();
            }

            _ShouldProcess = false;
        }

        /// <summary>
        /// Resetting the event only takes effect after the current pass over the queue ends. A
        /// request added later calls Set again and resumes processing.
        /// </summary>
        public void SuspendProcessing()
        {
            if (null != _ResetEvent)
            {
                _ResetEvent.Reset();
            }
        }

        public void ResumeProcessing()
        {
            if (null != _ResetEvent)
            {
                _ResetEvent.Set();
            }
        }

        private void ProcessQueue()
        {
            // Each pass drains the queue, then waits until a new request or a resume sets the
            // event.
            while (_ShouldProcess)
            {
                ProcessQueueInternal();
                if ((null != _ResetEvent) && (true == _ShouldProcess))
                {
                    _ResetEvent.WaitOne();
                    _ResetEvent.Reset();
                }
            }
        }

        private void ProcessQueueInternal()
        {
            bool moreRequests = true;
            while ((!InstanceContext.Instance.DebugToolManager.IsBreakInEffect) && (_ShouldProcess) && (moreRequests))
            {
                // The peek leaves the request in the queue, so it is only removed by itself on
                // completion or by the removal calls below.
                Request request = _Queue.GetRequest();
                if (null != request)
                {
                    if (_Client == null)
                    {
                        _Client = CommServicesFactory.CreateCommunicationClient();
                        _Client.Disconnected += ConnectionBroke;
                    }

                    // A lost connection is reopened using the address of the request now at the
                    // head of the queue.
                    if (_Client.IsConnected == false)
                    {
                        try
                        {
                            _Client.Close(true);
                            _Client.Open(request.ConnectionId, request.SourceAddress, request.Protocol);
                        }
                        catch (InvalidOperationException ex)
                        {
                            // The request that triggered the processor is no longer valid, so remove it, report it processed, and break out of the request loop.
                            request.RemoveRequestFromQueue(); // We can do this because it's not the job of the processor to remove the request from the queue.
                            RaiseRequestProcessed(new RequestProcessingResult(request, false, ex)); // from the standpoint of the processor, the request has been 'processed'. 
                            // Stopping the loop after a failed open avoids retrying at once. The
                            // remaining requests wait until the next signal.
                            moreRequests = false;
                        }
                        catch (TimeoutException)
                        {
                            MessageLog.Instance.WriteMessage(ResourceStrings.RequestProcessor01, MessageType.ERR);
                            request.RemoveRequestFromQueue(); // We can do this because it's not the job of the processor to remove the request from the queue.
                            RaiseRequestProcessed(new RequestProcessingResult(request, false)); // from the standpoint of the processor, the request has been 'processed'. 
                            moreRequests = false;
                        }
                        catch (IOException exception)
                        {
                            MessageLog.Instance.WriteMessage(ResourceStrings.RequestProcessor01, MessageType.ERR);
                            request.RemoveRequestFromQueue(); // We can do this because it's not the job of the processor to remove the request from the queue.
                            RaiseRequestProcessed(new RequestProcessingResult(request, false)); // from the standpoint of the processor, the request has been 'processed'. 
                            moreRequests = false;
                        }
                    }

                    // A request for a different connection than the open client closes the client,
                    // so the next pass opens it for that request. Device discovery is exempt and
                    // runs on whatever connection is open.
                    if (((request.ConnectionId != _Client.ConnectionId) || (request.SourceAddress != _Client.SourceAddress) || (request.Protocol != _Client.Protocol)) && request.RequestType != RequestType.DeviceDiscovery)
                    {
                        _Client.Close(true);
                    }
                    else
                    {
                        // The handler unsubscribes itself in ReportRequestProcessed. That keeps a
                        // repeating request from collecting a second handler each time it runs.
                        request.WasProcessed += ReportRequestProcessed;
                        request.ProcessRequest(_Client);
                    }
                }
                else
                {
                    moreRequests = false;
                }
            }
        }

        private void ReportRequestProcessed(object sender, RequestProcessingResult resultSet)
        {
            Request request = resultSet.Request;
            request.WasProcessed -= ReportRequestProcessed;
            RaiseRequestProcessed(resultSet);
        }

        private void RaiseRequestProcessed(RequestProcessingResult result)
        {
            if (null != RequestProcessed)
                RequestProcessed(result);
        }

        private void QueueRequestAvailable()
        {
            if (null != _ResetEvent)
            {
                _ResetEvent.Set();
            }
            else
            {
                ProcessQueueInternal();
            }
        }

        /// <summary>
        /// This event handler shuts down the connection if the communications client has insitgated a disconnection.
        /// </summary>
        /// <param name="sender">The communications client object that triggered the event</param>
        private void ConnectionBroke(object sender)
        {
            // A negative ConnectionId is taken to mean no connection is open, so there is nothing
            // to close.
            if (_Client.ConnectionId >= 0)
            {
                //close the connection
                _Client.Close(false); // We know it's not connected.
            }
        }


        private readonly RequestQueue _Queue;

        private readonly ManualResetEvent _ResetEvent;
        private readonly Thread _ProcessingThread;
        private bool _ShouldProcess;
        private CommunicationClient _Client;
    }

    /// <summary>
    /// Holds the request, a success flag, and any result objects. On failure the result objects may
    /// hold the exception.
    /// </summary>
    class RequestProcessingResult : EventArgs
    {
        public RequestProcessingResult(Request request, bool isSuccessful, params Object[] resultObjects)
        {
            _Request = request;
            _ProcessingSuccessful = isSuccessful;

            // When params is given no arguments it is an empty array, so Result is empty and never
            // null.
            _ResultObjects = new System.Collections.Generic.List<object>(resultObjects);
        }

        public Request Request
        {
            get { return _Request; }
        }

        public bool ProcessingSuccessful
        {
            get { return _ProcessingSuccessful; }
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<object> Result
        {
            get { return _ResultObjects.AsReadOnly(); }
        }

        readonly Request _Request;
        readonly bool _ProcessingSuccessful;
        readonly System.Collections.Generic.List<object> _ResultObjects;
    }
}
