/*
 * Turns each IReader and IWriter call into a request for this connection id. Every call but the
 * asynchronous read goes through Process, which runs it on the connector, returns it to the
 * request pool and turns an error with no result into an exception. Reads hand back the first
 * element of the result, and writes report only whether processing succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>
    /// Reads and writes for one connection: each call makes a request (RequestFactory), queues it
    /// on the connector and waits for its result, except the asynchronous read.
    /// </summary>
    internal class ReaderWriter : DisposableObject, IReader, IWriter
    {
        private readonly int _connectionId;

        public ReaderWriter(int connectionId)
        {
            _connectionId = connectionId;
        }

        public int ConnectionId
        {
            get { return _connectionId; }
        }

        public IParameterValue GetParameterValue(object parameter, int sourceAddress, Protocol protocol)
        {
            // The single value read is the first element of the result.
            return (IParameterValue)Process(RequestFactory.CreateNewRequest(RequestType.SingleRead, parameter, _connectionId, sourceAddress, protocol, true)).Result[0];
        }

        public IParameterValues GetParameterValues(IList<object> parameters, int sourceAddress, Protocol protocol)
        {
            // Distinct is needed because ToDictionary throws on a repeated key; for example, [A,
            // B, A] becomes {A: null, B: null}. Only the keys name the parameters to read, so the
            // values stay null.
            IDictionary<object, object> keys = parameters.Distinct().ToDictionary(parameter => parameter, parameter => (object)null);
            return (IParameterValues)Process(RequestFactory.CreateNewRequest(RequestType.MultipleRead, keys, _connectionId, sourceAddress, protocol, true)).Result[0];
        }

        /// <summary>
        /// The array as one value whose children are its elements.
        /// </summary>
        public IParameterValue GetArrayValue(int arrayId, int sourceAddress, Protocol protocol)
        {
            RequestProcessingResult result = Process(RequestFactory.CreateNewRequest(RequestType.ArrayRead, arrayId, _connectionId, sourceAddress, protocol, true));
            // ReadStatus is NoError or ErrorFromECU, depending on ProcessingSuccessful. The
            // children are taken from the first result element in both cases.
            return new ParameterValue(arrayId, null, ParameterValueType.Array,
                result.ProcessingSuccessful ? ECMServicesErrorCodes.NoError : ECMServicesErrorCodes.ErrorFromECU, children: (IParameterValues)result.Result[0]);
        }

        public int GetParameterValueAsync(object parameter, int sourceAddress, Protocol protocol, RequestCompleteDelegate callback)
        {
            // The last argument here is false, where every synchronous call passes true.
            Request request = RequestFactory.CreateNewRequest(RequestType.SingleRead, parameter, _connectionId, sourceAddress, protocol, false);
            CommunicationLibraryManager.Manager.Connector.QueueRequest(request, callback);
            // Unlike Process, this method neither waits for the request nor returns it to the
            // pool. The caller matches this id against the requestId the callback receives.
            return request.RequestId;
        }

        public bool SetParameterValue(object parameter, object value, int sourceAddress, Protocol protocol)
        {
            return Process(RequestFactory.CreateNewRequest(RequestType.SingleWrite, parameter, value, _connectionId, sourceAddress, protocol, true)).ProcessingSuccessful;
        }

        public bool SetParametersValues(IDictionary<object, object> paramValues, int sourceAddress, Protocol protocol)
        {
            return Process(RequestFactory.CreateNewRequest(RequestType.MultipleWrite, paramValues, _connectionId, sourceAddress, protocol, true)).ProcessingSuccessful;
        }

        public bool SetArrayValueByIndex(int arrayId, object value, int index, int sourceAddress, Protocol protocol)
        {
            return Process(RequestFactory.CreateNewRequest(RequestType.ArrayWrite, arrayId, index, value, _connectionId, sourceAddress, protocol, true)).ProcessingSuccessful;
        }

        public IParameterValues ExecuteOperation(string operationName, IDictionary<object, object> inputArgs, int sourceAddress, Protocol protocol)
        {
            RequestProcessingResult result = Process(RequestFactory.CreateNewRequest(RequestType.ProcedureExecution, operationName, inputArgs, _connectionId, sourceAddress, protocol, true));
            // A failed operation yields null rather than whatever its result holds.
            return result.ProcessingSuccessful ? (IParameterValues)result.Result[0] : null;
        }

        /// <summary>
        /// Processes the request through the connector's queue and puts it back into the pool. A
        /// request that ended with no result (an exception) throws it to the caller.
        /// </summary>
        private static RequestProcessingResult Process(Request request)
        {
            RequestProcessingResult result = CommunicationLibraryManager.Manager.Connector.ProcessRequest(request);
            // The error is taken before ReturnRequest, so it is never read from a request that is
            // already back in the pool.
            Exception error = request.Error;
            RequestPool.ReturnRequest(request);
            // A request that returned at least one result comes back normally even when it also
            // carries an error. Callers then judge it by ProcessingSuccessful.
            if (result.Result.Count == 0 && error != null)
            {
                // The original exception is kept as the inner exception.
                throw new InvalidOperationException(error.Message, error);
            }
            return result;
        }
    }
}
