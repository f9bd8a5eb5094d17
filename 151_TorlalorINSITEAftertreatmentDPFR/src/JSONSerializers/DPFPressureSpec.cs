/*
 * Data contract pairing LowerSpec and UpperSpec doubles with no unit field; missing keys leave 0.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class DPFPressureSpec
	{
		[DataMember]
		public double LowerSpec
		{
			get;
			set;
		}
		[DataMember]
		public double UpperSpec
		{
			get;
			set;
		}
	}
}
