using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	/// <summary>
	/// Describes one special feature, its display resources, the logic and page GUIDs that host it,
	/// and where it is supported.
	/// </summary>
	internal class SpecialFeatureInformation : ISpecialFeatureInformation
	{
		private int id;

		private string displayName;

		private int resourceId;

		private Guid logicGuid;

		private Guid pageGuid;

		private List<int> supportedInDetectTypes;

		private List<int> tisIds;

		private string tisType;

		private int configTis;

		private string supportedInSingleModule;

		private string assemblyName;

		private string resourceAssemblyName;

		/// <summary>
		/// Internal with a public setter inside the assembly, so it is not part of the public
		/// feature interface.
		/// </summary>
		internal List<int> SupportedInDetectTypes
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		internal List<int> TISIds
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		internal string TisType
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string DisplayName
		{
			get
			{
				return null;
			}
		}

		public int Id
		{
			get
			{
				return 0;
			}
		}

		public int ResourceId
		{
			get
			{
				return 0;
			}
			internal set
			{
			}
		}

		/// <summary>
		/// Guid.Empty is the default value, so an unset GUID reads as all zeros rather than null.
		/// </summary>
		public Guid LogicGUID
		{
			get
			{
				return default(Guid);
			}
			internal set
			{
			}
		}

		public Guid PageGUID
		{
			get
			{
				return default(Guid);
			}
			internal set
			{
			}
		}

		public int ConfigTis
		{
			get
			{
				return 0;
			}
			internal set
			{
			}
		}

		/// <summary>
		/// These three properties have public setters, unlike the rest, so any holder of the
		/// concrete type can change them.
		/// </summary>
		public string SupportedInSingleModule
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string AssemblyName
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string ResourceAssemblyName
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Only the id and display name are fixed at construction; everything else is set
		/// afterwards.
		/// </summary>
		public SpecialFeatureInformation(int id, string displayName)
		{
		}
	}
}
