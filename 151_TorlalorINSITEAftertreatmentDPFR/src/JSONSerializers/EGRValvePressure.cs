/*
 * Data contract carrying lower and upper spec doubles with a units string, each marked DataMember
 * so serializers include it.
 */
using Torlalor.INSITE.CNL.Localization;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class EGRValvePressure
	{
		[DataMember]
		public double LowerSpec { get; set; }

		[DataMember]
		public double UpperSpec { get; set; }

		[DataMember]
		public string Units { get; set; }
	}
}
