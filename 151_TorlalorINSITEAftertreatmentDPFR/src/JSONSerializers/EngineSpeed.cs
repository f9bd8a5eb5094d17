/*
 * Data contract holding the single double StdDevSpec and, unlike the other contracts here, no
 * units string.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract] 
	public class EngineSpeed
	{
		[DataMember]
		public double StdDevSpec { get; set; }
	}
}
