/*
 * Data contract carrying a LowerSpec and UpperSpec pair of doubles; a key missing from the input
 * leaves its value at 0.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class AftDocdCalculationValue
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
