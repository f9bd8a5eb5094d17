/*
 * Data contract with UpperSpec and UpperLimit doubles and a Units string, but no lower bound; the
 * property names serve as the serialized keys.
 */
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class CatalystSootFilterOutletTemperature
	{
		[DataMember]
		public double UpperSpec
		{
			get;
			set;
		}
		[DataMember]
		public double UpperLimit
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
