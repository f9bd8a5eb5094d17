using System;
using System.Collections.Generic;
using System.Threading;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.JALNOTEC.Kernel.ICLServices.Communication;

namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>
    /// Keeps the connections by id and the one request queue their reads and writes wait in; a
    /// worker thread (RequestProcessor) processes the queue and hands each result to the caller
    /// that waits for it or to its callback.
    /// </summary>
    internal class Connector : IConnector
    {
        private readonly Dictionary<int, Connection> _connections = new Dictionary<int, Connection>();
        private readonly Dictionary<Request, AsyncRequestInfo> _pendingRequests = new Dictionary<Request, AsyncRequestInfo>();
        private readonly RequestQueue _queue = new RequestQueue();
        private readonly RequestProcessor _processor;
        private readonly object _processingLock = new object();
        private bool _suspended;

        public Connector()
        {
            _processor = new RequestProcessor(_queue);
            _processor.RequestProcessed += OnRequestProcessed;
            _queue.RequestAvailable += OnRequestAvailable;
            // A first run over the empty queue makes the processor ready to suspend and resume.
            _processor.StartProcessing();
        }

        public bool IsOfflineConnector
        {
            get { return false; }
        }

        /// <summary>
        /// A connection no library serves (no properties) is not kept.
        /// </summary>
        public ISystemProperties Connect(IConnectionConfiguration configuration, int connectionId)
        {
            Connection connection = new Connection(connectionId, configuration);
            try
            {
                connection.Connect();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            if (connection.SystemProperties == null)
            {
                connection.Dispose();
                return null;
            }
            lock (_connections)
            {
                _connections[connectionId] = connection;
            }
            return connection.SystemProperties;
        }

        /// <summary>
        /// An id that is not connected is ignored.
        /// </summary>
        public void DisconnectConnection(int connectionId, bool forceDisconnect)
        {
            Connection connection;
            lock (_connections)
            {
                if (!_connections.TryGetValue(connectionId, out connection)) return;
                _connections.Remove(connectionId);
            }
            try
            {
                connection.Disconnect();
            }
            finally
            {
                connection.Dispose();
            }
        }

        public void OpenSession(int connectionId, int sourceAddress, ISessionInfo sessionInfo)
        {
            GetConnection(connectionId).OpenSession(sourceAddress, sessionInfo);
        }

        public void PingECU(int connectionId, int sourceAddress)
        {
            GetConnection(connectionId).PingECU(sourceAddress);
        }

        public void RemoveModules(IList<int> sourceAddresses, int connectionId)
        {
            GetConnection(connectionId).RemoveModules(sourceAddresses, connectionId);
        }

        public string GetFirmwareVersion(int connectionId)
        {
            return GetConnection(connectionId).GetFirmwareVersion(connectionId);
        }

        public void SuspendCommunication(int connectionId)
        {
            GetConnection(connectionId).SuspendCommunication();
        }

        public void ResumeCommunication(int connectionId)
        {
            GetConnection(connectionId).ResumeCommunication();
        }

        public IReader GetReader(int connectionId)
        {
            return GetConnection(connectionId).Reader;
        }

        public IWriter GetWriter(int connectionId)
        {
            return GetConnection(connectionId).Writer;
        }

        internal IConnectionConfiguration GetConnectionConfiguration(int connectionId)
        {
            return GetConnection(connectionId).ConnectionConfiguration;
        }

        /// <summary>
        /// Queues the request and waits for its result.
        /// </summary>
        internal RequestProcessingResult ProcessRequest(Request request)
        {
            using (AsyncRequestInfo info = new AsyncRequestInfo(request, null))
            {
                Queue(request, info);
                info.WaitForResultAvailability();
                return (RequestProcessingResult)info.Result;
            }
        }

        /// <summary>
        /// Queues the request; its callback gets the result on a pool thread.
        /// </summary>
        internal void QueueRequest(Request request, RequestCompleteDelegate callback)
        {
            Queue(request, new AsyncRequestInfo(request, callback));
        }

        /// <summary>
        /// Requests stay queued from now until ResumeRequestProcessing.
        /// </summary>
        internal void SuspendRequestProcessing()
        {
            lock (_processingLock)
            {
                _suspended = true;
                _processor.SuspendProcessing();
            }
        }

        internal void ResumeRequestProcessing()
        {
            lock (_processingLock)
            {
                _suspended = false;
                _processor.ResumeProcessing();
                _processor.StartProcessing();
            }
        }

        private Connection GetConnection(int connectionId)
        {
            lock (_connections)
            {
                Connection connection;
                if (!_connections.TryGetValue(connectionId, out connection))
                {
                    throw new ArgumentException("Connection " + connectionId + " is not connected", "connectionId");
                }
                return connection;
            }
        }

        private void Queue(Request request, AsyncRequestInfo info)
        {
            lock (_pendingRequests)
            {
                _pendingRequests.Add(request, info);
            }
            _queue.AddRequest(request);
        }

        /// <summary>
        /// The processor's thread ends when the queue is empty, so each new request starts it
        /// again (after the running one has finished), unless processing is suspended.
        /// </summary>
        private void OnRequestAvailable()
        {
            lock (_processingLock)
            {
                if (!_suspended)
                {
                    _processor.StartProcessing();
                }
            }
        }

        private void OnRequestProcessed(RequestProcessingResult result)
        {
            AsyncRequestInfo info;
            lock (_pendingRequests)
            {
                if (!_pendingRequests.TryGetValue(result.Request, out info)) return;
                _pendingRequests.Remove(result.Request);
            }
            info.ProcessingSuccessful = result.ProcessingSuccessful;
            info.Result = result;
            if (info.RequestCallback == null)
            {
                info.ResultAvailable();
                return;
            }
            // The callback runs off the processing thread, so it may queue requests of its own.
            ThreadPool.QueueUserWorkItem(state =>
            {
                info.RequestCallback(result.Request.RequestId, result.ProcessingSuccessful, result.Result.Count > 0 ? result.Result[0] : null);
                info.Dispose();
                RequestPool.ReturnRequest(result.Request);
            });
        }
    }
}
