/*
 * Data contract with LowerSpec and UpperSpec as doubles and Units as text, stored as given with no
 * range checks.
 */
using Torlalor.INSITE.CNL.Localization;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class EGRValvePosition
	{
		[DataMember]
		public double LowerSpec { get; set; }

		[DataMember]
		public double UpperSpec { get; set; }

		[DataMember]
		public string Units { get; set; }
	}
}
