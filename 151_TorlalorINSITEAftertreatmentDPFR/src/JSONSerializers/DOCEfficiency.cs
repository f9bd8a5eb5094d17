/*
 * Data contract with a single LowerSpec double; absent input leaves it 0.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class DOCEfficiency
	{
		[DataMember]
		public double LowerSpec
		{
			get;
			set;
		}
	}
}
