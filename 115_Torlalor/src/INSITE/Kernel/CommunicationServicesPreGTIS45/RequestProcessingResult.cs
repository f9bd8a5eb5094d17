/*
 * Immutable event data for one processed request: it pairs the request with a success flag and the
 * result objects copied in when it is constructed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45
{
	internal class RequestProcessingResult : EventArgs
	{
		private readonly Request m_Request;
		private readonly bool m_IsSuccessful;
		private readonly List<object> m_Results;


		public RequestProcessingResult(Request request, bool isSuccessful, params object[] resultObjects)
		{
			m_Request = request;
			m_IsSuccessful = isSuccessful;
			m_Results = new List<object>();

			// A null params array, such as one passed as an explicit null, leaves the list empty
			// instead of failing.
			if (resultObjects != null)
			{
				foreach( object resultObject in resultObjects) { m_Results.Add(resultObject); }
			}
		}


		public Request Request
		{
			get { return m_Request; }
		}

		public bool ProcessingSuccessful
		{
			get { return m_IsSuccessful; }
		}

		public ReadOnlyCollection<object> Result
		{
			get { return m_Results.AsReadOnly(); }
		}

	}
}
