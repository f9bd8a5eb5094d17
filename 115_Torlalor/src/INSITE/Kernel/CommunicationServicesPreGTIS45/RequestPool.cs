using System;
using System.Collections.Concurrent;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45.RequestTypes;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>
    /// Keeps processed requests for reuse, one stock a request type.
    /// </summary>
    internal static class RequestPool
    {
        private static readonly ConcurrentDictionary<RequestType, ConcurrentBag<Request>> _stock = new ConcurrentDictionary<RequestType, ConcurrentBag<Request>>();

        /// <summary>
        /// A request of the type from the stock, or a new one; either way with a new id.
        /// </summary>
        public static Request GetRequest(Protocol protocol, RequestType requestType)
        {
            Request request;
            if (!_stock.GetOrAdd(requestType, type => new ConcurrentBag<Request>()).TryTake(out request))
            {
                request = NewRequest(requestType);
            }
            request.Initialize(protocol);
            return request;
        }

        /// <summary>
        /// Puts a request whose result has been handed over back into the stock.
        /// </summary>
        public static void ReturnRequest(Request request)
        {
            // Single writes are built fresh for each use.
            if (request is SingleWriteRequest) return;
            _stock.GetOrAdd(request.RequestType, type => new ConcurrentBag<Request>()).Add(request);
        }

        private static Request NewRequest(RequestType requestType)
        {
            switch (requestType)
            {
                case RequestType.SingleRead: return new SingleReadRequest();
                case RequestType.MultipleRead: return new MultipleReadRequest();
                case RequestType.MultipleWrite: return new MultipleWriteRequest();
                case RequestType.ArrayRead: return new ArrayReadRequest();
                case RequestType.ArrayWrite: return new ArrayWriteRequest();
                case RequestType.ProcedureExecution: return new ProcedureExecutionRequest();
                default: throw new ArgumentException("No pooled request of type " + requestType, "requestType");
            }
        }
    }
}
