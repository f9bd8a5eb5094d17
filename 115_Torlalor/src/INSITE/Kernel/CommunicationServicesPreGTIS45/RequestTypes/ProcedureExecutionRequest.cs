/*
 * Runs an ECU operation as a pooled request. Create takes an instance from RequestPool and resets
 * every per-use field on it. The request processor later calls Process, which passes the operation
 * name and input arguments to the ECM instance. The output values come back in the processing
 * result, and the connector may then return the instance to the pool for reuse.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45.RequestTypes
{
    /// <summary>
    /// Runs an operation of the ECU with its input arguments; the result holds its output values.
    /// </summary>
    internal class ProcedureExecutionRequest : Request
    {
        private string m_OperationName;
        private IDictionary<object, object> m_InputArgs;

        /// <summary>
        /// An operation given by its arguments only (no name).
        /// </summary>
        public static ProcedureExecutionRequest Create(Protocol protocol, int connectionId, int sourceAddress, IDictionary<object, object> paramValues)
        {
            // The operation name stays null, so ExecuteProcedure gets only the arguments.
            return Create(protocol, connectionId, sourceAddress, null, paramValues);
        }

        public static ProcedureExecutionRequest Create(Protocol protocol, int connectionId, int sourceAddress, string operationName, IDictionary<object, object> inputArgs)
        {
            // The cast holds because the pool builds a ProcedureExecutionRequest for this type and
            // files returned requests under their RequestType, which this class fixes below.
            // GetRequest has already called Initialize.
            ProcedureExecutionRequest request = (ProcedureExecutionRequest)RequestPool.GetRequest(protocol, RequestType.ProcedureExecution);

            // A pooled instance still carries the state of its last use, so every one of these
            // fields is reset, even those the caller gives no value for.
            request.SetConnectionId(connectionId);
            request.SetSourceAddress(sourceAddress);
            request.MsgDesc = null;
            request.SetDestinationAddress(DestinationAddress.Invalid);
            request.ClearError();
            request.SetMessages(null);
            request.SetMessageOrigin(true);
            request.NumAttempts = 0;
            request.TotalLength = 0;
            request.m_OperationName = operationName;
            request.m_InputArgs = inputArgs;

            return request;
        }

        public string OperationName
        {
            get { return m_OperationName; }
        }

        /// <summary>
        /// This value is fixed, so a returned instance always goes back into the ProcedureExecution
        /// stock.
        /// </summary>
        public override RequestType RequestType
        {
            get { return RequestType.ProcedureExecution; }
        }

        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            SbpLogger.LogMessage(MessageType.Diagnostic, "Processing a new request: {0}", "CommunicationServices", "Datalink", this);

            CommonTypesResult extResult = new CommonTypesResult();
            CompuMasterValues outArgs = commImplementor.ECMInstance.ExecuteProcedure(m_OperationName, m_InputArgs, extResult);

            if (extResult.ResultType != ResultType.NoError || outArgs.HasErrors)
            {
                // The logged text is the diagnostic message when there is an exception, and
                // otherwise the first error in the output values.
                SbpLogger.LogMessage("Could not execute operation {0}: {1}", "CommunicationServices", "Datalink", m_OperationName,
                    extResult.AnyException ? extResult.DiagnosticMessage : outArgs.Exceptions[0].Message);
            }

            // Success needs both no exception and no errors in the output values; the values are
            // passed on even when the request fails.
            return new RequestProcessingResult(this, !extResult.AnyException && !outArgs.HasErrors, outArgs.Value);
        }
    }
}
