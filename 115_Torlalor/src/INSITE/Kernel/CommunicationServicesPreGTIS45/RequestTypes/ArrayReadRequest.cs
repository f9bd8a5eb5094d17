/*
 * Pooled request that reads a whole ECM array, identified by an integer id. Create takes an
 * instance from RequestPool and resets its routing, error, message and retry fields before it
 * stores the id. Process looks the array up on the implementor's ECM instance and returns the
 * array's values.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45.RequestTypes
{
	internal class ArrayReadRequest : Request
	{
		private int m_ArrayId;


		public static ArrayReadRequest Create(Protocol protocol, int connectionId, int sourceAddress, int arrayId)
		{
			ArrayReadRequest request = (ArrayReadRequest)RequestPool.GetRequest( protocol, RequestType.ArrayRead );

			request.SetConnectionId(connectionId);
			request.SetSourceAddress(sourceAddress);
			request.MsgDesc = null;
			request.SetDestinationAddress(DestinationAddress.Invalid);
			request.ClearError();
			request.SetMessages(null);
			request.SetMessageOrigin(true);
			request.NumAttempts = 0;
			request.TotalLength = 0;
            request.m_ArrayId = arrayId;
			
			return request;
		}

		public int ArrayId
		{
			get { return m_ArrayId; }
		}

		public override RequestType RequestType
		{
			get { return RequestType.ArrayRead; }
		}

		public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
		{
			SbpLogger.LogMessage(MessageType.Diagnostic, "Processing a new request: {0}", "CommunicationServices", "Datalink", this);

            ArrayDescription arrayDesc = (ArrayDescription)commImplementor.ECMInstance.Arrays[m_ArrayId];
            // On every run, Length is overwritten with the description's current element count
            // before the values are retrieved.
            arrayDesc.Length = arrayDesc.Elements.Count;

            CompuMasterValues arrayValues = (CompuMasterValues)arrayDesc.RetrieveArrayValues();
            // Success is the inverse of HasErrors, and the retrieved values are passed as the
            // result objects even when errors occurred.
            return new RequestProcessingResult(this, !arrayValues.HasErrors, arrayValues.Value);
		}
	}
}
