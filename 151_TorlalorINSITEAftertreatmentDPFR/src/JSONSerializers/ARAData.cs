/*
 * Root data contract holding a list of Product entries and a list of parameter-name strings; a
 * list absent from the input deserializes as null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.JSONSerializers
{
	[DataContract]
	internal class ARAData
	{
		[DataMember]
		public List<Product> Products
		{
			get;
			set;
		}
		[DataMember]
		public List<string> ParametersToMonitor
		{
			get;
			set;
		}
	}
}
