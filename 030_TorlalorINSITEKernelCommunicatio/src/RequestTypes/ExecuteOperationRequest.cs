/*
 * Runs a named operation on a module through the communication implementor, passing the input
 * argument dictionary. It returns the operation's outputs and status code in a result, or the
 * caught exception on failure.
 */
using System;
using System.Collections.Generic;

using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CommunicationServices.RequestTypes
{
    /// <summary>
    /// Runs a named module operation; the result objects are its output values and its status.
    /// </summary>
    internal class ExecuteOperationRequest : Request
    {
        public ExecuteOperationRequest(String operationName, IDictionary<Object, Object> inputArgs, int connectionId, int sourceAddress, Protocol protocol)
            : base(connectionId, sourceAddress, protocol)
        {
            _OperationName = operationName;
            // The dictionary is kept by reference and is exposed unchanged through InputArgs.
            _InputArgs = inputArgs;
        }

        public string OperationName
        {
            get { return _OperationName; }
        }

        public IDictionary<object, object> InputArgs
        {
            get { return _InputArgs; }
        }

        public override RequestType RequestType
        {
            get { return RequestType.ExecuteOperation; }
        }

        
        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            RequestProcessingResult returnValue;

            // A null or empty name is replaced only in the log text, and the call below still
            // receives the original name.
            MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.ExecuteOperationRequest01,
                (string.IsNullOrEmpty(_OperationName) ? ResourceStrings.ExecuteOperationRequest00 : _OperationName)));

            try
            {
                IParameterValues results;
                int status = commImplementor.ExecuteOperation(ConnectionId, SourceAddress, Protocol, _OperationName, _InputArgs, out results);
                // Result[0] holds the output values and Result[1] holds the boxed int status. The
                // request counts as successful whatever status comes back.
                returnValue = new RequestProcessingResult(this, true, results, status);
                MessageLog.Instance.WriteMessage(ResourceStrings.ExecuteOperationRequest02);
            }
            catch (Exception ex)
            {
                // The exception becomes the only result object and is logged as a warning rather
                // than as an error.
                returnValue = new RequestProcessingResult(this, false, ex);
                MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.ExecuteOperationRequest02a, ex.Message), MessageType.WRN);
            }

            return returnValue;
        }

        private readonly string _OperationName;
        private readonly IDictionary<object, object> _InputArgs;
    }
}
