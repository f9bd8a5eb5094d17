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
		/// Error codes fall into bands: 0 means no error, ECM errors start 10000 above the base,
		/// ECU errors start 20000 above it.
		/// </summary>
		static ECMServicesException()
		{
			// -16389 is 0xFFFFBFFB when read as a 32-bit HRESULT.
			hresultBase = -16389;
			noError = 0;
			ecmErrorOffset = 10000;
			ecuErrorOffset = 20000;
		}

		public ECMServicesErrorCodes ErrorCode
		{
			get
			{
				return errorCode;
			}
		}

		/// <summary>
		/// Always returns 0, so neither overload yields a failure HRESULT.
		/// </summary>
		protected int convertToHRESULT(ECMServicesErrorCodes errorCode)
		{
			return 0;
		}

		protected int convertToHRESULT(int ecuErrorCode)
		{
			return 0;
		}

		public ECMServicesException(ECMServicesErrorCodes errorCode, string message)
			: base(message)
		{
			this.errorCode = errorCode;
		}
	}
}
