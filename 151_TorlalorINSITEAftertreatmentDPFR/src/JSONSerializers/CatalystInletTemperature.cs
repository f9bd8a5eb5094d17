/*
 * Data contract with a LowerSpec double plus two separate strings, Unit and Units, each serialized
 * under its own key.
 */
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	public class CatalystInletTemperature
	{
		[DataMember]
		public double LowerSpec
		{
			get;
			set;
		}
		[DataMember]
		public string Unit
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
