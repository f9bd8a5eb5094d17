using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45.RequestTypes;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45
{
	/// <summary>
	/// Class_RequestFactory
	/// </summary>
	internal abstract class RequestFactory
	{
		/// <summary>
		/// Method CreateNewRequest.
		/// </summary>
		/// <param name="requestType">Type of request</param>
		/// <param name="parameter">Request parameter, e.g. ECM field name</param>
		/// <param name="connectionId">Connection Id</param>
		/// <param name="sourceAddress">Source address</param>
		/// <param name="protocol">Protocol</param>
		/// <param name="synchronous">Set to true to indicate that processing results are needed right away (synchronous processing), else false</param>
		/// <returns>Request object</returns>
		public static Request CreateNewRequest(RequestType requestType, object parameter, int connectionId, int sourceAddress, Protocol protocol, bool synchronous)
		{
			// Passes a null value, so this overload only suits request types that carry no value,
			// such as the read types.
			return CreateNewRequest(requestType, parameter, null, connectionId, sourceAddress, protocol, synchronous);
		}

		public static Request CreateNewRequest(RequestType requestType, object parameter, int connectionId, int sourceAddress, Protocol protocol, bool synchronous, int repeatPeriod)
		{
			// The repeat period is set only after construction, so a request type the switch does
			// not handle returns null here and the assignment below throws.
			Request request = CreateNewRequest(requestType, parameter, null, connectionId, sourceAddress, protocol, synchronous);
			request.RepeatPeriod = repeatPeriod;
			return request;
		}

		/// <summary>
		/// Method CreateNewRequest.
		/// </summary>
		/// <param name="requestType">Type of request</param>
		/// <param name="parameter">Request parameter, e.g. ECM field name</param>
		/// <param name="value">Parameter value</param>
		/// <param name="connectionId">Connection Id</param>
		/// <param name="sourceAddress">Source address</param>
		/// <param name="protocol">Protocol</param>
		/// <param name="synchronous">Set to true to indicate that processing results are needed right away (synchronous processing), else false</param>
		/// <returns>Request object</returns>
		public static Request CreateNewRequest(RequestType requestType, object parameter, object value, int connectionId, int sourceAddress, Protocol protocol, bool synchronous)
		{
			Request request;

			// Create appropriate request
			switch(requestType)
			{
                case RequestType.SingleRead:
                    request = SingleReadRequest.Create(protocol, connectionId, sourceAddress, parameter);
                    break;

				case RequestType.SingleWrite:
				case RequestType.WriteToRawMemory:
				case RequestType.EraseToRawMemory:
					// The three raw memory and write types share one class and are told apart only
					// by the request type passed in, unlike the other types, which are built fresh
					// rather than taken from the pool.
					request = new SingleWriteRequest(protocol, requestType, connectionId, sourceAddress, parameter, value);
					break;
	
				case RequestType.ArrayRead:
					// Array reads take an integer array id, so any other parameter type fails this
					// cast with an exception rather than returning null.
					request = ArrayReadRequest.Create(protocol, connectionId, sourceAddress, (int)parameter);
					break;

				case RequestType.ArrayWrite:
					// Writes at element index zero; the overload taking a field parameter supplies
					// any other index.
					request = ArrayWriteRequest.Create(protocol, connectionId, sourceAddress, parameter, value, 0);
					break;
	
				default:
					// Unsupported types give null rather than an exception, so callers must check
					// the result.
					request = null;
					break;
			}

			// Synchronous marking happens only after a request exists, so a null result is
			// returned without it.
			if((request != null) && synchronous) { request.SetSynchronous(); }
			
			return request;
		}

		/// <summary>
		/// Method CreateNewRequest.
		/// </summary>
		/// <param name="requestType">Type of request</param>
		/// <param name="paramValues">Dictionary with pairs of parameters and values</param>
		/// <param name="connectionId">Connection Id</param>
		/// <param name="sourceAddress">Source address</param>
		/// <param name="protocol">Protocol</param>
		/// <param name="synchronous">Set to true to indicate that processing results are needed right away (synchronous processing), else false</param>
		/// <returns>Request object</returns>
		public static Request CreateNewRequest(RequestType requestType, IDictionary<object, object> paramValues, int connectionId, int sourceAddress, Protocol protocol, bool synchronous)
		{
			Request request;

			// Create appropriate type of request 
			switch(requestType)
			{
				case RequestType.MultipleRead:
					// Only the keys are used for a read; the dictionary values are ignored and the
					// keys are copied into a new list.
					request = MultipleReadRequest.Create(protocol, connectionId, sourceAddress, new List<object>(paramValues.Keys));
					break;

				case RequestType.MultipleWrite:
					request = MultipleWriteRequest.Create(protocol, connectionId, sourceAddress, paramValues);
					break;

                case RequestType.ProcedureExecution:
                    request = ProcedureExecutionRequest.Create(protocol, connectionId, sourceAddress, paramValues);
                    break;

                default:
				    request = null;
				    break;
			}

			if((request != null) && synchronous) { request.SetSynchronous(); }
			
			return request;
		}

		public static Request CreateNewRequest(RequestType requestType, string operationName, IDictionary<object, object> inputArgs, int connectionId, int sourceAddress,
            Protocol protocol, bool synchronous)
        {
            // Only procedure execution is built by operation name; every other type returns null.
            if (requestType != RequestType.ProcedureExecution)
                return null;

            Request request = ProcedureExecutionRequest.Create(protocol, connectionId, sourceAddress, operationName, inputArgs);

            if (synchronous)
                request.SetSynchronous();

            return request;
		}

		public static Request CreateNewRequest(RequestType requestType, object parameter, object fieldParameter, object value, int connectionId, int sourceAddress, Protocol protocol, bool synchronous)
		{
			Request request;

			// Create appropriate request
			switch(requestType)
			{
				case RequestType.ArrayWrite:
					// The field parameter is the element index and must be an integer, otherwise
					// this cast throws.
					request = ArrayWriteRequest.Create(protocol, connectionId, sourceAddress, parameter, value, (int)fieldParameter);
					break;
	
				default:
					request = null;
					break;
			}

			if((request != null) && synchronous) { request.SetSynchronous(); }
			
			return request;
		}
	}
}
