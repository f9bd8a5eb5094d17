/*
 * Data contract with lower and upper spec bounds, a separate UpperLimit, and a units string; every
 * value except Units is a double.
 */
using Torlalor.INSITE.CNL.Localization;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class ExhaustPressure2
	{
		[DataMember]
		public double LowerSpec { get; set; }

		[DataMember]
		public double UpperSpec { get; set; }

		[DataMember]
		public double UpperLimit { get; set; }

		[DataMember]
		public string Units { get; set; }
	}
}
