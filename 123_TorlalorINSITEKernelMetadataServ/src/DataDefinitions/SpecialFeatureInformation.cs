/*
 * Describes a special feature, identified by an id and display name fixed in the constructor. It
 * also carries a resource id, two GUIDs, a config TIS value, assembly names and two lists of ints
 * for detect types and TIS ids. Some properties have internal setters and some have public
 * setters. The three internal-only properties are hidden from the interface and serve code in the
 * same assembly.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	internal class SpecialFeatureInformation : ISpecialFeatureInformation
	{
		private int id;

		private string displayName;

		private int resourceId;

		/// <summary>
		/// The GUID fields start as Guid.Empty until LogicGUID or PageGUID is assigned.
		/// </summary>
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
		/// The getter returns the live list, so code can add to it in place. The setter swaps in
		/// the given reference without copying it, and a null value is accepted here.
		/// </summary>
		internal List<int> SupportedInDetectTypes
		{
			get
			{
				return supportedInDetectTypes;
			}
			set
			{
				supportedInDetectTypes = value;
			}
		}

		/// <summary>
		/// This works the same way as SupportedInDetectTypes: the list is shared in place and
		/// replaced by reference.
		/// </summary>
		internal List<int> TISIds
		{
			get
			{
				return tisIds;
			}
			set
			{
				tisIds = value;
			}
		}

		internal string TisType
		{
			get
			{
				return tisType;
			}
			set
			{
				tisType = value;
			}
		}

		public string DisplayName
		{
			get
			{
				return displayName;
			}
		}

		public int Id
		{
			get
			{
				return id;
			}
		}

		public int ResourceId
		{
			get
			{
				return resourceId;
			}
			internal set
			{
				resourceId = value;
			}
		}

		public Guid LogicGUID
		{
			get
			{
				return logicGuid;
			}
			internal set
			{
				logicGuid = value;
			}
		}

		public Guid PageGUID
		{
			get
			{
				return pageGuid;
			}
			internal set
			{
				pageGuid = value;
			}
		}

		public int ConfigTis
		{
			get
			{
				return configTis;
			}
			internal set
			{
				configTis = value;
			}
		}

		/// <summary>
		/// These three string properties have public setters, so any holder of the concrete type
		/// can change them. They stay null until they are set.
		/// </summary>
		public string SupportedInSingleModule
		{
			get
			{
				return supportedInSingleModule;
			}
			set
			{
				supportedInSingleModule = value;
			}
		}

		public string AssemblyName
		{
			get
			{
				return assemblyName;
			}
			set
			{
				assemblyName = value;
			}
		}

		public string ResourceAssemblyName
		{
			get
			{
				return resourceAssemblyName;
			}
			set
			{
				resourceAssemblyName = value;
			}
		}

		/// <summary>
		/// Both lists start empty, so reading them never yields null unless a setter later assigns
		/// null.
		/// </summary>
		public SpecialFeatureInformation(int id, string displayName)
		{
			this.id = id;
			this.displayName = displayName;
			this.supportedInDetectTypes = new List<int>();
			this.tisIds = new List<int>();
		}
	}
}
