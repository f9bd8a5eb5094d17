/*
 * Holds one calibration history record from a JSON response as seven string properties. Each
 * property is a DataMember whose name is also its JSON key, so mixed casing such as WARRANTABLE
 * and ecmCode must match the response exactly. Every value, including the revision date and ESN
 * range, stays raw text; no parsing or checking happens here, so callers must convert and validate
 * them. Only the properties are serialized; the backing fields carry no attribute.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.CNL.CalibrationProvider.JSONResponseSerializers
{
	[DataContract]
	internal class CalibrationHistoryInfo
	{
		private string statusCodeValue;

		private string warrantableValue;

		private string descriptionValue;

		private string esnRangeValue;

		private string revisionDateValue;

		private string ecmCodeValue;

		private string campaignNumberValue;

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

		/// <summary>
		/// Renaming this property changes the JSON key it reads, so a response carrying WARRANTABLE
		/// would no longer fill it.
		/// </summary>
		[DataMember]
		public string WARRANTABLE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return warrantableValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				warrantableValue = value;
			}
		}

		[DataMember]
		public string DESCRIPTION
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return descriptionValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				descriptionValue = value;
			}
		}

		[DataMember]
		public string ESN_RANGE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return esnRangeValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				esnRangeValue = value;
			}
		}

		/// <summary>
		/// Kept as the response's text; any date format is up to the sender.
		/// </summary>
		[DataMember]
		public string REVISION_DATE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return revisionDateValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				revisionDateValue = value;
			}
		}

		[DataMember]
		public string ecmCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ecmCodeValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ecmCodeValue = value;
			}
		}

		[DataMember]
		public string CAMPAIGN_NUMBER
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return campaignNumberValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				campaignNumberValue = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CalibrationHistoryInfo()
		{
		}
	}
}
