/*
 * Turns each read, write and operation call on one connection into a request, queues it for a
 * processor started in the constructor, and routes each processed result back by request id. A
 * synchronous call registers its request in a shared table with no callback, queues it, blocks
 * until the result arrives and then unregisters it. An asynchronous call registers its request
 * with a callback and returns the id at once. The processor's RequestProcessed event lands in
 * OnRequestProcessed, which finds the entry, stores the result and, for an asynchronous entry,
 * calls the callback. One lock guards the table and is shared by the calls, cancellation and
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;

using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// The reader, writer and operator of one connection. Each call becomes a request on the
    /// connection's queue, which its processor runs through the connection's communication
    /// library: a synchronous call waits for the result (and throws the error of a failed
    /// request), an asynchronous one hands the result to its callback.
    /// </summary>
    internal class ReaderWriter : DisposableObject, IReader, IWriter, IOperator
    {
        /// <summary>
        /// Passed into every request built here, so the processor and communication library know
        /// which connection to use.
        /// </summary>
        private readonly int _connectionId;

        /// <summary>
        /// Created only in the constructor; Run and RunAsync add every request to it.
        /// </summary>
        private readonly RequestQueue _queue;

        /// <summary>
        /// Reads from _queue; its RequestProcessed event is this class's only source of results.
        /// </summary>
        private readonly RequestProcessor _processor;

        /// <summary>
        /// The requests waiting for their result, by request id.
        /// </summary>
        private readonly Dictionary<int, AsyncRequestInfo> _requests = new Dictionary<int, AsyncRequestInfo>();

        /// <summary>
        /// Guards _requests. Run, OnRequestProcessed, the cancel methods and CleanUp all take it,
        /// and none of them waits or calls a callback while holding it.
        /// </summary>
        private readonly object _syncObject = new object();

        public ReaderWriter(int connectionId)
        {
            _connectionId = connectionId;
            _queue = new RequestQueue();
            _processor = new RequestProcessor(_queue);
            // Subscribed before StartProcessing so that no result can be raised before this
            // handler is attached.
            _processor.RequestProcessed += OnRequestProcessed;
            _processor.StartProcessing();
        }

        /// <summary>
        /// Raised only around the blocking group calls GetParameterValues, SetParametersValues and
        /// ExecuteOperation, not around single or asynchronous calls.
        /// </summary>
        public event EventHandler GroupReadWriteExecuteOperationStart;

        public event EventHandler GroupReadWriteExecuteOperationComplete;

        public int ConnectionId
        {
            get { return _connectionId; }
        }

        #region IReader

        public IParameterValue GetParameterValue(object parameter, int sourceAddress, Protocol protocol)
        {
            return (IParameterValue)Run(RequestFactory.CreateNewRequest(RequestType.SingleRead, parameter, _connectionId, sourceAddress, protocol, true)).Result[0];
        }

        public List<string> GetDM30MessageValue(object parameter, int sourceAddress, Protocol protocol, List<KeyValuePair<int, int>> spnData)
        {
            RequestProcessingResult result = Run(RequestFactory.CreateNewRequest(RequestType.DM30MessageRead, parameter, spnData, _connectionId, sourceAddress, protocol, true, -1));
            // Null lists are skipped and the rest are flattened in order: [["a","b"], null, ["c"]]
            // gives ["a","b","c"].
            return ((IEnumerable<List<string>>)result.Result[0]).Where(messages => null != messages).SelectMany(messages => messages).ToList();
        }

        public IParameterValue GetArrayValue(int arrayId, int sourceAddress, Protocol protocol)
        {
            return (IParameterValue)Run(RequestFactory.CreateNewRequest(RequestType.ArrayRead, new ArrayReadRequestSpecification(arrayId), _connectionId, sourceAddress, protocol, true)).Result[0];
        }

        public int GetParameterValueAsync(object parameter, int sourceAddress, Protocol protocol, int repeatPeriod, RequestCompleteDelegate callback)
        {
            // Returns the request id at once. With repeatPeriod above zero the entry stays
            // registered and the callback runs after every run until the request is cancelled.
            return RunAsync(RequestFactory.CreateNewRequest(RequestType.SingleRead, parameter, _connectionId, sourceAddress, protocol, false, repeatPeriod), callback);
        }

        public IParameterValues GetParameterValues(IList<object> parameters, int sourceAddress, Protocol protocol, out IEnumerable<object> unreadParameters)
        {
            // Start is raised before queuing and Complete in finally, so listeners see a matching
            // pair even when Run throws.
            RaiseGroupEvent(GroupReadWriteExecuteOperationStart);
            try
            {
                RequestProcessingResult result = Run(RequestFactory.CreateNewRequest(RequestType.MultipleRead, parameters, _connectionId, sourceAddress, protocol, true));
                unreadParameters = (IEnumerable<object>)result.Result[1];
                return (IParameterValues)result.Result[0];
            }
            finally
            {
                RaiseGroupEvent(GroupReadWriteExecuteOperationComplete);
            }
        }

        public int GetParameterValuesAsync(IList<object> parameters, int sourceAddress, Protocol protocol, int repeatPeriod, RequestCompleteDelegate callback)
        {
            return RunAsync(RequestFactory.CreateNewRequest(RequestType.MultipleRead, parameters, _connectionId, sourceAddress, protocol, false, repeatPeriod), callback);
        }

        /// <summary>
        /// The request is not run again; its callback is not called any more.
        /// </summary>
        public void CancelAsyncRequest(int requestId)
        {
            AsyncRequestInfo requestInfo;
            lock (_syncObject)
            {
                // Unknown ids and entries without a callback are left alone, so this cannot cancel
                // a synchronous call waiting in Run.
                if (!_requests.TryGetValue(requestId, out requestInfo) || null == requestInfo.RequestCallback)
                    return;
                // With the entry removed first, any result still coming from the processor finds
                // nothing in OnRequestProcessed and is dropped.
                _requests.Remove(requestId);
            }
            requestInfo.Request.Cancel();
            requestInfo.Cancelled = true;
        }

        public void CancelAllAsyncRequests()
        {
            List<int> requestIds;
            lock (_syncObject)
            {
                // Ids are copied under the lock and cancelled outside it, because
                // CancelAsyncRequest takes the lock itself and removes entries.
                requestIds = _requests.Keys.ToList();
            }
            foreach (int requestId in requestIds)
            {
                CancelAsyncRequest(requestId);
            }
        }

        public IParameterValue GetDataPlateParameterValue(object parameter, int sourceAddress, Protocol protocol)
        {
            // The parameter is converted to an int before queuing, so a value that cannot be
            // converted throws here rather than in the processor.
            return (IParameterValue)Run(RequestFactory.CreateNewRequest(RequestType.DataPlateRead, Convert.ToInt32(parameter), _connectionId, sourceAddress, protocol, true)).Result[0];
        }

        public IParameterValue GetPCLErrorCode(Exception ex, object parameter)
        {
            // Nothing is queued. The error code of an ECMServicesException, or UnknownError for
            // any other exception, is wrapped in a value of unknown type with no data.
            ECMServicesException ecmServicesException = ex as ECMServicesException;
            return new ParameterValue(parameter, null, ParameterValueType.Unknown,
                (null == ecmServicesException) ? ECMServicesErrorCodes.UnknownError : ecmServicesException.ErrorCode);
        }

        public IParameterValue[,] Get2DParameterValue(object parameter, string tableName, short xElementCount, short yElementCount, int sourceAddress, Protocol protocol)
        {
            return (IParameterValue[,])Run(RequestFactory.CreateNewRequest(RequestType.ZAxisParameterRead, parameter, tableName, xElementCount, yElementCount, _connectionId, sourceAddress, protocol, true, -1)).Result[0];
        }

        public void SetParameterToCBFMapping(KeyValuePair<string, string> paramtoCBF)
        {
            // Bypasses the queue and calls the library for this connection's type directly, on the
            // calling thread.
            ConnectionType connectionType = CommunicationLibraryManager.Manager.Connector.GetConnectionType(_connectionId);
            CommunicationLibraryManager.Manager.GetCommunicationLibrary(connectionType).SetCBFForParameter(paramtoCBF);
        }

        #endregion

        #region IWriter

        public void SetParameterValue(object parameter, object value, int sourceAddress, Protocol protocol)
        {
            // The result is discarded; a failed write shows up only as the exception thrown by
            // Run.
            Run(RequestFactory.CreateNewRequest(RequestType.SingleWrite, parameter, value, _connectionId, sourceAddress, protocol, true));
        }

        public IEnumerable<object> SetParametersValues(IDictionary<object, object> paramValues, int sourceAddress, Protocol protocol)
        {
            RaiseGroupEvent(GroupReadWriteExecuteOperationStart);
            try
            {
                return (IEnumerable<object>)Run(RequestFactory.CreateNewRequest(RequestType.MultipleWrite, paramValues, _connectionId, sourceAddress, protocol, true)).Result[0];
            }
            finally
            {
                RaiseGroupEvent(GroupReadWriteExecuteOperationComplete);
            }
        }

        public void SetFieldParameterValue(object parameter, object fieldParameter, object value, int sourceAddress, Protocol protocol)
        {
            Run(RequestFactory.CreateNewRequest(RequestType.FieldWriteRequest, parameter, fieldParameter, value, _connectionId, sourceAddress, protocol, true));
        }

        public void SetArrayValueByIndex(object parameter, object index, object value, int sourceAddress, Protocol protocol)
        {
            Run(RequestFactory.CreateNewRequest(RequestType.WriteArray, new ArrayWriteRequestSpecification(parameter, value, Convert.ToInt32(index)), _connectionId, sourceAddress, protocol, true));
        }

        #endregion

        #region IOperator

        public int ExecuteOperation(string operationName, IDictionary<object, object> inputArgs, int sourceAddress, Protocol protocol, out IParameterValues paramValues)
        {
            RaiseGroupEvent(GroupReadWriteExecuteOperationStart);
            try
            {
                RequestProcessingResult result = Run(RequestFactory.CreateNewRequest(RequestType.ExecuteOperation, operationName, inputArgs, _connectionId, sourceAddress, protocol, true));
                paramValues = (IParameterValues)result.Result[0];
                return (int)result.Result[1];
            }
            finally
            {
                RaiseGroupEvent(GroupReadWriteExecuteOperationComplete);
            }
        }

        #endregion

        /// <summary>
        /// Holds the processing of requests; those added meanwhile wait in the queue.
        /// </summary>
        internal void SuspendProcessing()
        {
            _processor.SuspendProcessing();
        }

        internal void ResumeProcessing()
        {
            _processor.ResumeProcessing();
        }

        protected override void CleanUp()
        {
            _processor.RequestProcessed -= OnRequestProcessed;
            // Unsubscribing before disposal keeps late results away from the table cleared below.
            _processor.Dispose();

            // Callers still waiting are released, under the lock: a caller that takes its
            // request out meanwhile disposes of it only after this.
            lock (_syncObject)
            {
                foreach (AsyncRequestInfo requestInfo in _requests.Values)
                {
                    requestInfo.Request.Cancel();
                    requestInfo.Cancelled = true;
                }
                _requests.Clear();
            }
        }

        /// <summary>
        /// Queues the request and waits for its result; a failed request throws its error.
        /// </summary>
        private RequestProcessingResult Run(Request request)
        {
            if (null == request)
                throw new ArgumentException(string.Format(ResourceStrings.RequestNotBuilt, _connectionId));

            // The using block disposes the entry on every exit path, including the throws below.
            using (var requestInfo = new AsyncRequestInfo(request, null))
            {
                lock (_syncObject)
                {
                    // Registered before queuing; otherwise the processor could report the result
                    // before the entry exists, OnRequestProcessed would drop it, and this call
                    // would keep waiting.
                    _requests.Add(request.RequestId, requestInfo);
                }
                _queue.AddRequest(request);
                requestInfo.WaitForResultAvailability();
                // Synchronous entries are removed here, because OnRequestProcessed removes only
                // finished entries that have a callback.
                lock (_syncObject)
                {
                    _requests.Remove(request.RequestId);
                }

                // Only CleanUp sets Cancelled on a synchronous entry, since CancelAsyncRequest
                // skips entries without a callback.
                if (requestInfo.Cancelled)
                    throw new OperationCanceledException(string.Format(ResourceStrings.RequestCancelled, request));

                RequestProcessingResult result = (RequestProcessingResult)requestInfo.Result;
                if (!requestInfo.ProcessingSuccessful)
                {
                    // The first Exception among the result objects is rethrown with its original
                    // stack trace. A failure that carries none becomes an ECMServicesException
                    // with UnknownError naming the request.
                    Exception error = result.Result.OfType<Exception>().FirstOrDefault();
                    if (null != error)
                        ExceptionDispatchInfo.Capture(error).Throw();
                    throw new ECMServicesException(ECMServicesErrorCodes.UnknownError, string.Format(ResourceStrings.RequestFailed, request));
                }
                return result;
            }
        }

        /// <summary>
        /// Queues the request; its callback gets each result. Returns the request id.
        /// </summary>
        private int RunAsync(Request request, RequestCompleteDelegate callback)
        {
            if (null == request)
                throw new ArgumentException(string.Format(ResourceStrings.RequestNotBuilt, _connectionId));

            // Registered before queuing for the same reason as in Run.
            lock (_syncObject)
            {
                _requests.Add(request.RequestId, new AsyncRequestInfo(request, callback));
            }
            _queue.AddRequest(request);
            return request.RequestId;
        }

        /// <summary>
        /// Runs on the processor: gives the result to the caller waiting for it or to its
        /// callback.
        /// </summary>
        private void OnRequestProcessed(RequestProcessingResult result)
        {
            AsyncRequestInfo requestInfo;
            bool finished;
            lock (_syncObject)
            {
                // No entry means the request was cancelled or has already finished, so its result
                // is dropped.
                if (!_requests.TryGetValue(result.Request.RequestId, out requestInfo))
                    return;
                // Only a one-shot asynchronous request finishes here. A callback with period -1
                // gives true; a callback with period 500 gives false, so the entry stays for the
                // next run; an entry without a callback gives false and is left for Run to remove.
                finished = (null != requestInfo.RequestCallback) && (result.Request.RequestRepeatPeriod <= 0);
                if (finished)
                    _requests.Remove(result.Request.RequestId);
            }

            // Run reads these two values once its wait ends.
            requestInfo.ProcessingSuccessful = result.ProcessingSuccessful;
            requestInfo.Result = result;

            if (null != requestInfo.RequestCallback)
            {
                try
                {
                    // The callback gets only Result[0], or null when the result list is empty.
                    requestInfo.RequestCallback(result.Request.RequestId, result.ProcessingSuccessful, (result.Result.Count > 0) ? result.Result[0] : null);
                }
                catch (Exception ex)
                {
                    // An exception from the callback is logged as an error instead of propagating
                    // out of this handler into the processor.
                    MessageLog.Instance.WriteMessage(ExceptionFormatter.FormatString(ResourceStrings.RequestCallbackFailed, ex), MessageType.ERR);
                }

                // Disposed only after the callback returns, and only for a finished one-shot
                // entry.
                if (finished)
                    requestInfo.Dispose();
            }
        }

        private void RaiseGroupEvent(EventHandler handler)
        {
            // The handler arrives as a parameter, so the null check and the call use the same
            // delegate even if a subscriber leaves in between.
            if (null != handler)
                handler(this, EventArgs.Empty);
        }
    }
}
