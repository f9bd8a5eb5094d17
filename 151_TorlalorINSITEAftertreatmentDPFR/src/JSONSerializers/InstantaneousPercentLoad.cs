/*
 * Data contract with only an integer upper bound and a units string; it has no lower bound.
 */
using Torlalor.INSITE.CNL.Localization;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract] 
	public class InstantaneousPercentLoad
	{
		[DataMember]
		public int UpperSpec { get; set; }

		[DataMember]
		public string Units { get; set; }
	}
}
