/*
 * Data contract whose SamplesForComplete and MaxTestTime are integers rather than doubles,
 * alongside a units string, stored without checks.
 */
using Torlalor.INSITE.CNL.Localization;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class GoodDataCount
	{
		[DataMember]
		public int SamplesForComplete { get; set; }

		[DataMember]
		public int MaxTestTime { get; set; }

		[DataMember]
		public string Units { get; set; }
	}
}
