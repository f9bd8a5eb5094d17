/*
 * Writes one parameter value through the ECM instance as a request that never goes through
 * RequestPool: each one is built by its constructor with all fields fixed, and
 * RequestPool.ReturnRequest drops it. Process checks the request type first, so the raw memory
 * types end unsuccessful without reaching the ECM.
 */
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45.RequestTypes
{
    /// <summary>
    /// Writes one value. The same class carries the raw memory write and erase types, which the
    /// communication library does not serve: they end unsuccessful.
    /// </summary>
    internal class SingleWriteRequest : Request
    {
        private readonly RequestType m_RequestType;
        private readonly object m_Parameter;
        private readonly object m_Value;

        public SingleWriteRequest(Protocol protocol, RequestType requestType, int connectionId, int sourceAddress, object parameter, object value)
        {
            // Called here as RequestPool.GetRequest does for pooled types, since this class never
            // passes through the pool.
            Initialize(protocol);
            // The type is not checked here; a type other than SingleWrite is turned away only in
            // Process.
            m_RequestType = requestType;
            SetConnectionId(connectionId);
            SetSourceAddress(sourceAddress);
            SetDestinationAddress(DestinationAddress.Invalid);
            SetMessageOrigin(true);
            m_Parameter = parameter;
            m_Value = value;
        }

        public object Parameter
        {
            get { return m_Parameter; }
        }

        public object Value
        {
            get { return m_Value; }
        }

        public override RequestType RequestType
        {
            get { return m_RequestType; }
        }

        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            SbpLogger.LogMessage(MessageType.Diagnostic, "Processing a new request: {0}", "CommunicationServices", "Datalink", this);

            // Only SingleWrite reaches the ECM; every other type gets a failed result with no
            // value.
            if (m_RequestType != RequestType.SingleWrite)
            {
                SbpLogger.LogMessage("Could not write single value: {0}", "CommunicationServices", "Datalink", m_RequestType + " is not served by the communication library");
                return new RequestProcessingResult(this, false);
            }

            CommonTypesResult extResult = new CommonTypesResult();
            // The parameter object is the key into the ECM's parameters. UpdateValue writes the
            // value and reports failure both in extResult and in the returned value.
            CompuMasterValue cmvResult = commImplementor.ECMInstance.Parameters[m_Parameter].UpdateValue(m_Value, extResult);

            if (extResult.ResultType != ResultType.NoError)
            {
                SbpLogger.LogMessage("Could not write single value: {0}", "CommunicationServices", "Datalink", extResult.DiagnosticMessage);
            }

            // Success needs no exception and no errors on the written value.
            return new RequestProcessingResult(this, !extResult.AnyException && !cmvResult.HasErrors, cmvResult.Value);
        }
    }
}
