/*
 * Data contract holding LowerSpec and UpperSpec doubles and a Units string; missing doubles
 * default to 0 and a missing Units to null.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class CatalystOutletTemperature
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
