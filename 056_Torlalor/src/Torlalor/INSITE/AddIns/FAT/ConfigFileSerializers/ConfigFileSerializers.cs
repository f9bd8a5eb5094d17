/*
 * Declares the shapes that data-contract serialization maps a configuration file onto: a test
 * stage with its timeout, progress, operation and lists of settings, conditions and parameters,
 * plus a string name/value entry.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.AddIns.FAT.ConfigFileSerializers
{
	[DataContract]
	internal class TestStage
	{
		[DataMember]
		public string Title { get; set; }

		[DataMember]
		public int Timeout { get; set; }

		[DataMember]
		public int PercentComplete { get; set; }

		[DataMember]
		public string Operation { get; set; }

		[DataMember]
		public List<Setting> Settings { get; set; }

		[DataMember]
		public List<string> LogParameters { get; set; }

		[DataMember]
		public string N_Conditions { get; set; }

		[DataMember]
		public List<Condition> Conditions { get; set; }

		[DataMember]
		public List<Parameter> Parameters { get; set; }

		/// <summary>
		/// Uses the same Condition type as Conditions but is kept as a separate list.
		/// </summary>
		[DataMember]
		public List<Condition> AdvanceConditions { get; set; }
	}

	[DataContract]
	internal class Write
	{
		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// Value is held as a string whatever it represents.
		/// </summary>
		[DataMember]
		public string Value { get; set; }
	}
}
