using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	/// <summary>
	/// Describes a system layout: one primary product and ECU plus any number of secondary ones.
	/// </summary>
	internal class SystemInformation : ISystemInformation
	{
		private int systemType;

		private string primaryProductId;

		private string primaryEcuId;

		private List<string> secondaryProductIds;

		private List<string> secondaryEcuIds;

		public int SystemType
		{
			get
			{
				return 0;
			}
		}

		public string PrimaryProductId
		{
			get
			{
				return null;
			}
		}

		public string PrimaryECUId
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The secondary lists are exposed as IList, so a caller holding one can add or remove
		/// entries.
		/// </summary>
		public IList<string> SecondaryProductIds
		{
			get
			{
				return null;
			}
			internal set
			{
			}
		}

		public IList<string> SecondaryECUIds
		{
			get
			{
				return null;
			}
			internal set
			{
			}
		}

		/// <summary>
		/// Secondary ids are not taken here and are set afterwards through the internal setters.
		/// </summary>
		public SystemInformation(int systemType, string primaryProductId, string primaryECUId)
		{
		}
	}
}
