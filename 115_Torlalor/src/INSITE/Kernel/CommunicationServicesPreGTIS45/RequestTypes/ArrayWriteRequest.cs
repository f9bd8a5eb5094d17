/*
 * Pooled request that writes one value into an ECM array at a given index. Create reuses a
 * RequestPool instance, resets its routing and retry state, then stores the array id, the value
 * and the index. Process performs the write through the implementor's ECM instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45.RequestTypes
{
	internal class ArrayWriteRequest : Request
	{
		private object m_Value;
		private object m_Parameter;
		private int m_Index;

		/// <summary>
		/// RequestFactory passes index 0 for the plain array-write overload, and the field
		/// parameter cast to int for the overload that takes one.
		/// </summary>
		public static ArrayWriteRequest Create(Protocol protocol, int connectionId, int sourceAddress, object parameter, object value, int index)
		{
			ArrayWriteRequest request = (ArrayWriteRequest)RequestPool.GetRequest(protocol, RequestType.ArrayWrite );

			request.SetConnectionId(connectionId);
			request.SetSourceAddress(sourceAddress);
			request.MsgDesc = null;
			request.SetDestinationAddress(DestinationAddress.Invalid);
			request.ClearError();
			request.SetMessages(null);
			request.SetMessageOrigin(true);
			request.NumAttempts = 0;
			request.TotalLength = 0;

			request.m_Parameter = parameter;
			request.m_Value = value;
			request.m_Index = index;

            return request;
		}

		public override RequestType RequestType
		{
			get { return RequestType.ArrayWrite; }
		}

		public object Parameter
		{
			get { return m_Parameter; }
		}

		public object Value
		{
			get { return m_Value; }
		}

		public int Index
		{
			get { return m_Index; }
		}

		public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
		{
			SbpLogger.LogMessage(MessageType.Diagnostic, "Processing a new request: {0}", "CommunicationServices", "Datalink", this);

			// The stored parameter must be a boxed int array id; a value of any other type makes
			// this cast throw.
			CompuMasterValues cmvResults = (CompuMasterValues)commImplementor.ECMInstance.Arrays[(int)m_Parameter].UpdateValue(m_Value, m_Index);


			// No result objects are supplied, so Result is empty and only the success flag carries
			// the outcome.
			return new RequestProcessingResult( this, !cmvResults.HasErrors );
		}
	}
}
