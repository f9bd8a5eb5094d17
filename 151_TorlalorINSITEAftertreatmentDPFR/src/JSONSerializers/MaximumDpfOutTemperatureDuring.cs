/*
 * Data contract holding just one double UpperSpec, with no lower bound and no units string.
 */
using Torlalor.INSITE.CNL.Localization;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class MaximumDpfOutTemperatureDuring
	{
		[DataMember]
		public double UpperSpec { get; set; }
	}
}
