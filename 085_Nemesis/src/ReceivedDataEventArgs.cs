using System;
using System.Collections.Generic;

namespace Nemesis
{
	/// <summary>
	/// EventArgs for all Sim Devices that send Responses. 
	/// </summary>
	public class ReceivedDataEventArgs : EventArgs
	{
		/// <summary>
		/// Marked not CLS compliant because the parameter keys are unsigned integers.
		/// </summary>
		[CLSCompliant(false)]
		public IEnumerable<KeyValuePair<uint, string>> ParameterData
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the request data.
		/// </summary>
		/// <value>The request data.</value>
		public string RequestData
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the type of the request.
		/// </summary>
		/// <value>The type of the request.</value>
		public NemesisCore.CallbackData.RequestTypes TypeOfRequest
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the timestamp.
		/// </summary>
		/// <value>
		/// The timestamp.
		/// </value>
		public DateTime Timestamp
		{
			get;
			private set;
		}

		[CLSCompliant(false)]
		public ReceivedDataEventArgs(IEnumerable<KeyValuePair<uint, string>> parameterData, string requestData, NemesisCore.CallbackData.RequestTypes requestType, DateTime timeStamp)
		{
			// The sequence is stored as given, so handlers see whatever the caller passed,
			// including null, and later changes to a backing collection show through.
			ParameterData = parameterData;
			RequestData = requestData;
			// The timestamp is taken from the caller, not from the clock here, so it marks when
			// the request arrived rather than when the event was raised.
			Timestamp = timeStamp;
			TypeOfRequest = requestType;
		}
 	}
}
