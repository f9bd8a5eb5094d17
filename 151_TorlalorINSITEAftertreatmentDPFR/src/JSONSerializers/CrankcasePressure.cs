/*
 * Data contract with a single UpperSpec double; absent input leaves it 0.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class CrankcasePressure
	{
		[DataMember]
		public double UpperSpec
		{
			get;
			set;
		}
	}
}
