/*
 * Pooled request that reads several ECM parameters in one call. RequestFactory builds it from the
 * keys of a parameter dictionary and ignores the values. Create reuses a RequestPool instance,
 * resets its routing and retry state and copies the key list. Process asks the implementor's ECM
 * parameter set for all the values at once, logs call-level and per-value failures separately, and
 * reports success only when both checks pass.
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
    /// Class MultipleReadRequest.
    /// </summary>
    internal class MultipleReadRequest : Request
    {
        private List<object> m_Parameters;

        public static MultipleReadRequest Create(Protocol protocol, int connectionId, int sourceAddress, List<object> parameters)
        {
            MultipleReadRequest request = (MultipleReadRequest)RequestPool.GetRequest(protocol, RequestType.MultipleRead );

            request.SetConnectionId(connectionId);
            request.SetSourceAddress(sourceAddress);
            request.MsgDesc = null;
            request.SetDestinationAddress(DestinationAddress.Invalid);
            request.ClearError();
            request.SetMessages(null);
            request.SetMessageOrigin(true);
            request.NumAttempts = 0;
            request.TotalLength = 0;
            // The list is copied, so later changes to the caller's list do not alter what this
            // request reads.
            request.m_Parameters = new List<object>(parameters);

            return request;
        }

        public List<object> Parameters
        {
            get { return m_Parameters; }
        }

        public override RequestType RequestType
        {
            get { return RequestType.MultipleRead; }
        }

        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            // Read multiple value request
            SbpLogger.LogMessage(MessageType.Diagnostic, "Processing a new request: {0}", "CommunicationServices", "Datalink", this);

            // extResult collects call-level errors from the retrieval, separate from the per-value
            // errors held inside cmvResults.
            CommonTypesResult extResult = new CommonTypesResult();

            // Get ECM info based on connection Id
            CompuMasterValues cmvResults 
                = (CompuMasterValues)commImplementor.ECMInstance.Parameters.RetrieveMultipleValues(m_Parameters, extResult, false);

            // Check if values could be retrieved
            if (extResult.ResultType != ResultType.NoError)
            {
                string errorMsg = extResult.DiagnosticMessage;

                SbpLogger.LogMessage("Could not read multiple values: {0}"
                    , "CommunicationServices", "Datalink", errorMsg);
            }

            // Per-value exceptions are logged one by one, and only when the call itself raised no
            // exception.
            if (!extResult.AnyException && cmvResults.HasErrors)
            {
                // Log detailed error to client log
                foreach(Exception e in cmvResults.Exceptions)
                    SbpLogger.LogMessage("Could not read multiple values."
                        , "CommunicationServices", "Datalink", e);
            }

            // For example, a clean call whose values include one error gives ProcessingSuccessful
            // false, and the values are still returned inside a new array.
            return new RequestProcessingResult(this, !extResult.AnyException && !cmvResults.HasErrors, new[]{ cmvResults.Value });
        }
    }
}
