/*
 * Reads a whole array from a module by its id and returns it as a single result object, logging
 * the start and the outcome of the read.
 */
using System;

using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CommunicationServices.RequestTypes
{
    internal class ArrayReadRequest : Request
    {
        public ArrayReadRequest(ArrayReadRequestSpecification spec, int connectionId, int sourceAddress, Protocol protocol) :
            base (connectionId, sourceAddress, protocol)
        {
            // Only the id is kept from the specification, so the specification must not be null.
            _ArrayId = spec.ArrayId;
        }

        public int ArrayId
        {
            get { return _ArrayId; }
        }
        

        public override RequestType RequestType
        {
            get { return RequestType.ArrayRead; }
        }

        
        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            RequestProcessingResult returnValue = null;

            MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.ArrayReadRequest01, _ArrayId));

            try
            {
                // Any exception from this read is caught below and becomes a failed result with no
                // result objects. Callers should check ProcessingSuccessful before they read
                // Result[0].
                IParameterValue arrayDescriptor = commImplementor.GetArrayValue(ConnectionId, SourceAddress, Protocol, _ArrayId);
                returnValue = new RequestProcessingResult(this, true, arrayDescriptor);
                MessageLog.Instance.WriteMessage(ResourceStrings.ArrayReadRequest02);
            }
            catch (Exception)
            {
                returnValue = new RequestProcessingResult(this, false);
                MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.UnableToLoadRequestedArray, _ArrayId), MessageType.ERR);
            }

            return returnValue;
        }

        private readonly int _ArrayId;
    }
}
