/*
 * Pooled request that reads one ECM parameter value, keyed by the parameter object, such as a
 * field name. Create reuses a RequestPool instance and resets its routing, error, message and
 * retry state before it stores the key. Process looks that parameter up on the implementor's ECM
 * instance, retrieves its value, logs any failures and wraps the value in a
 * RequestProcessingResult.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45.RequestTypes
{
    /// <summary>
    /// Class SingleReadRequest.
    /// </summary>
    internal class SingleReadRequest : Request
    {
        private object m_Parameter;

        public static SingleReadRequest Create(Protocol protocol, int connectionId, int sourceAddress, object parameter)
        {
            // Reuse a previously created Single Read Request
            SingleReadRequest request = (SingleReadRequest)RequestPool.GetRequest(protocol, RequestType.SingleRead);

            request.SetConnectionId(connectionId);
            request.SetSourceAddress(sourceAddress);
            request.MsgDesc = null;
            request.SetDestinationAddress(DestinationAddress.Invalid);
            request.ClearError();
            request.SetMessages(null);
            request.SetMessageOrigin(true);
            request.NumAttempts = 0;
            request.TotalLength = 0;
            // The key is stored as given and is only resolved against the ECM parameter set when
            // Process runs.
            request.m_Parameter = parameter;

            return request;
        }

        public object Parameter
        {
            get { return m_Parameter; }
        }

        public override RequestType RequestType
        {
            get { return RequestType.SingleRead; }
        }

        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            // Read single value request
            SbpLogger.LogMessage( MessageType.Diagnostic, "Processing a new request: {0}"
                , "CommunicationServices", "Datalink", this);

            // extResult records call-level errors from RetrieveValue, while the returned value
            // carries its own single Exception for value-level errors.
            CommonTypesResult extResult = new CommonTypesResult();

            // Get ECM info on parameter based on connection Id
            CompuMasterValue cmvResults = (CompuMasterValue)commImplementor.ECMInstance.Parameters[m_Parameter].RetrieveValue(extResult);

            // Check if value could be retrieved
            if (extResult.ResultType != ResultType.NoError )
            {
                string errorMsg = extResult.DiagnosticMessage;
                SbpLogger.LogMessage("Could not read single value: {0}", "CommunicationServices", "Datalink", errorMsg);
            }

            // The value-level exception is logged only when no call-level exception was recorded.
            if (!extResult.AnyException && cmvResults.HasErrors)
            {
                // Log detailed error to client log
                SbpLogger.LogMessage("Could not read single value."
                    , "CommunicationServices", "Datalink", cmvResults.Exception);
            }

            // The value is returned even on failure; for example, a clean call with a value-level
            // error gives ProcessingSuccessful false alongside that value.
            return new RequestProcessingResult(this, !extResult.AnyException && !cmvResults.HasErrors, cmvResults.Value);
        }
    }
}
