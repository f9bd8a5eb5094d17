/*
 * Holds the reply to a calibration download check: DownloadChecker.FindMatches accepts an ECM only
 * when statusCode equals StatusCodes.Success, and then uses fileId as the entry's Location.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.CNL.CalibrationProvider.JSONResponseSerializers
{
	[DataContract]
	internal class CalibrationDownloadCheckInfo
	{
		private string statusCodeValue;

		private string fileIdValue;

		/// <summary>
		/// If the reply is null or this key is absent, the value is null, and FindMatches treats
		/// that as a failed check.
		/// </summary>
		[DataMember]
		public string statusCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return statusCodeValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				statusCodeValue = value;
			}
		}

		[DataMember]
		public string fileId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return fileIdValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				fileIdValue = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CalibrationDownloadCheckInfo()
		{
		}
	}
}
