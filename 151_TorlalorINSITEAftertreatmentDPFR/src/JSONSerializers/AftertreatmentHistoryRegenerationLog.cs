/*
 * Data contract with only a LowerSpec double, which stays 0 when absent from the input.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class AftertreatmentHistoryRegenerationLog
	{
		[DataMember]
		public double LowerSpec
		{
			get;
			set;
		}
	}
}
