/*
 * Data contract pairing LowerSpec and UpperSpec doubles with a Units string; only these three
 * DataMember properties are serialized.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class BoostPressure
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
		[DataMember]
		public string Units
		{
			get;
			set;
		}
	}
}
