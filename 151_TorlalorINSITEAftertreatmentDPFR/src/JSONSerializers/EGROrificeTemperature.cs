/*
 * Data contract holding a lower and an upper spec bound plus a units string; all three DataMember
 * properties are serialized.
 */
using Torlalor.INSITE.CNL.Localization;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class EGROrificeTemperature
	{
		[DataMember]
		public double LowerSpec { get; set; }

		[DataMember]
		public double UpperSpec { get; set; }

		[DataMember]
		public string Units { get; set; }
	}
}
