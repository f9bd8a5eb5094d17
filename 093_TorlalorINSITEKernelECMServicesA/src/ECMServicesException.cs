using System;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	[Serializable]
	public class ECMServicesException : Exception
	{
		private static readonly int hresultBase;

		private static readonly int noError;

		private static readonly int ecmErrorOffset;

		private static readonly int ecuErrorOffset;

		private ECMServicesErrorCodes errorCode;

		/// <summary>
		/// Error codes fall into bands: 0 means no error, ECM errors lie 10000 beyond the base,
		/// ECU errors 20000 beyond it (further below zero, so each is a failure HRESULT).
		/// </summary>
		static ECMServicesException()
		{
			// -16389 is 0xFFFFBFFB when read as a 32-bit HRESULT.
			hresultBase = -16389;
			noError = 0;
			ecmErrorOffset = 10000;
			ecuErrorOffset = 20000;
		}

		/// <summary>
		/// An exception for the error code; its message names the code.
		/// </summary>
		public ECMServicesException(ECMServicesErrorCodes errorCode)
			: this(errorCode, string.Format("ECM services error {0} ({1})", errorCode, (int)errorCode))
		{
		}

		public ECMServicesException(ECMServicesErrorCodes errorCode, string message)
			: base(message)
		{
			this.errorCode = errorCode;
			base.HResult = convertToHRESULT(errorCode);
		}

		public ECMServicesErrorCodes ErrorCode
		{
			get
			{
				return errorCode;
			}
		}

		protected int convertToHRESULT(ECMServicesErrorCodes errorCode)
		{
			if (errorCode == ECMServicesErrorCodes.NoError)
			{
				return noError;
			}
			return hresultBase - ecmErrorOffset - (int)errorCode;
		}

		protected int convertToHRESULT(int ecuErrorCode)
		{
			if (ecuErrorCode == noError)
			{
				return noError;
			}
			return hresultBase - ecuErrorOffset - ecuErrorCode;
		}
	}
}
