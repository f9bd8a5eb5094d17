/*
 * Pooled request that writes several ECM parameter values in one call. Create reuses a RequestPool
 * instance, resets its routing and retry state and keeps the caller's parameter-to-value
 * dictionary. Process hands that dictionary to the ECM parameter set's bulk update, logs
 * call-level and per-value failures separately, and reports only a success flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45.RequestTypes
{
    /// <summary>
    /// Class MultipleWriteRequest.
    /// </summary>
    internal class MultipleWriteRequest : Request
    {
        private IDictionary<object, object> m_ParamValues;

        public static MultipleWriteRequest Create(Protocol protocol, int connectionId, int sourceAddress, IDictionary<object, object> paramValues)
        {
            MultipleWriteRequest request = (MultipleWriteRequest)RequestPool.GetRequest(protocol, RequestType.MultipleWrite
            );

            request.SetConnectionId(connectionId);
            request.SetSourceAddress(sourceAddress);
            request.MsgDesc = null;
            request.SetDestinationAddress(DestinationAddress.Invalid);
            request.ClearError();
            request.SetMessages(null);
            request.SetMessageOrigin(true);
            request.NumAttempts = 0;
            request.TotalLength = 0;
            // The dictionary is stored by reference, not copied, so any changes the caller makes
            // before processing are what gets written.
            request.m_ParamValues = paramValues;

            return request;
        }

        public IDictionary<object, object> ParameterValues
        {
            get { return m_ParamValues; }
        }

        public override RequestType RequestType
        {
            get { return RequestType.MultipleWrite; }
        }

        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            // Write multiple values request
            SbpLogger.LogMessage(MessageType.Diagnostic, "Processing a new request: {0}", "CommunicationServices", "Datalink", this);

            // Receives call-level errors from the update; its diagnostic message is logged
            // whenever the result type is not NoError.
            CommonTypesResult extResult = new CommonTypesResult();

            // Get ECM info based on connection Id
            CompuMasterValues cmvResults 
                = (CompuMasterValues)commImplementor.ECMInstance.Parameters.UpdateMultipleValues(m_ParamValues, extResult, false);

            if (extResult.ResultType != ResultType.NoError)
            {
                string errorMsg = extResult.DiagnosticMessage;

                SbpLogger.LogMessage("Could not write multiple values: {0}"
                    , "CommunicationServices", "Datalink", errorMsg);
            }

            // Per-value exceptions are logged only when the call raised none. Unlike the other
            // request types, they are logged under the implementor's message origin service and
            // category instead of fixed names.
            if (!extResult.AnyException && cmvResults.HasErrors)
            {
                // Log detailed error to client log
                foreach (Exception e in cmvResults.Exceptions)
                    SbpLogger.LogMessage("Could not write multiple values."
                        , commImplementor.MessageOriginService, commImplementor.MessageOriginCategory, e);
            }

            // Success requires no call-level exception and no per-value errors; no result objects
            // are attached, so Result is empty.
            return new RequestProcessingResult(this, !extResult.AnyException && !cmvResults.HasErrors);
        }
    }
}
