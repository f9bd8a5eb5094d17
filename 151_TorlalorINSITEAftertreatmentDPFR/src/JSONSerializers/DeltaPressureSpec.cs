/*
 * Data contract with LowerSpec and UpperSpec doubles and no unit field, the same shape as
 * DPFPressureSpec.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class DeltaPressureSpec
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
