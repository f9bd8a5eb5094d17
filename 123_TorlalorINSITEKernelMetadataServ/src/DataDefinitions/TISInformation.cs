using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	/// <summary>
	/// Describes a feature grouping with the parameters and operations it uses or controls, and
	/// optional links to another grouping.
	/// </summary>
	internal class TISInformation : ITISInformation
	{
		private int id;

		private string name;

		private int extensionOf;

		private TISType tisType;

		private int enableId;

		private int userSelectableId;

		private List<int> usedParameters;

		private List<int> controlledParameters;

		private List<int> usedOperations;

		private List<int> controlledOperations;

		/// <summary>
		/// The list forms allow indexing and change; the IEnumerable forms below give read-only
		/// iteration over the same kinds of ids.
		/// </summary>
		public IList<int> UsedParametersList
		{
			get
			{
				return null;
			}
		}

		public IList<int> ControlledParametersList
		{
			get
			{
				return null;
			}
		}

		public IList<int> UsedOperationsList
		{
			get
			{
				return null;
			}
		}

		public IList<int> ControlledOperationsList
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

		public string Name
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
		/// Refers to another grouping by id, so a consumer resolving extensions must guard against
		/// cycles.
		/// </summary>
		public int ExtensionOf
		{
			get
			{
				return 0;
			}
			internal set
			{
			}
		}

		public TISType TISType
		{
			get
			{
				return default(TISType);
			}
			internal set
			{
			}
		}

		public int EnableId
		{
			get
			{
				return 0;
			}
			internal set
			{
			}
		}

		public int UserSelectableId
		{
			get
			{
				return 0;
			}
			internal set
			{
			}
		}

		public IEnumerable<int> UsedParameters
		{
			get
			{
				return null;
			}
		}

		public IEnumerable<int> ControlledParameters
		{
			get
			{
				return null;
			}
		}

		public IEnumerable<int> UsedOperations
		{
			get
			{
				return null;
			}
		}

		public IEnumerable<int> ControlledOperations
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Only the id is fixed here; names, types, links and id lists are filled in afterwards.
		/// </summary>
		public TISInformation(int tisId)
		{
		}
	}
}
