/*
 * Data contract holding LowerSpec and UpperSpec doubles; its unit string is named TempUnit, so the
 * input must use that key.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class CoolantTemperature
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
		public string TempUnit
		{
			get;
			set;
		}
	}
}
