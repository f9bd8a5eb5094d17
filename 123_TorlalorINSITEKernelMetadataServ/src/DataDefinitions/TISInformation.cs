/*
 * Describes one TIS record by its id, name, type, extension and enable ids. It also holds four
 * lists of ints for used and controlled parameters and operations. Each list is exposed twice:
 * once as a mutable IList through the *List properties and once as an IEnumerable. Both views
 * return the same list object, so entries added through an IList view also show up through the
 * matching IEnumerable view.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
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
		/// None of the four list properties has a setter. The lists are created in the constructor
		/// and can only be filled in place through these IList views.
		/// </summary>
		public IList<int> UsedParametersList
		{
			get
			{
				return usedParameters;
			}
		}

		public IList<int> ControlledParametersList
		{
			get
			{
				return controlledParameters;
			}
		}

		public IList<int> UsedOperationsList
		{
			get
			{
				return usedOperations;
			}
		}

		public IList<int> ControlledOperationsList
		{
			get
			{
				return controlledOperations;
			}
		}

		/// <summary>
		/// The id is fixed by the constructor, while the other scalar properties start at 0, null
		/// or the TISType default until internal code sets them.
		/// </summary>
		public int Id
		{
			get
			{
				return id;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			internal set
			{
				name = value;
			}
		}

		public int ExtensionOf
		{
			get
			{
				return extensionOf;
			}
			internal set
			{
				extensionOf = value;
			}
		}

		public TISType TISType
		{
			get
			{
				return tisType;
			}
			internal set
			{
				tisType = value;
			}
		}

		public int EnableId
		{
			get
			{
				return enableId;
			}
			internal set
			{
				enableId = value;
			}
		}

		public int UserSelectableId
		{
			get
			{
				return userSelectableId;
			}
			internal set
			{
				userSelectableId = value;
			}
		}

		/// <summary>
		/// This exposes the same object as UsedParametersList. A caller that casts it back to a
		/// list can still change it.
		/// </summary>
		public IEnumerable<int> UsedParameters
		{
			get
			{
				return usedParameters;
			}
		}

		public IEnumerable<int> ControlledParameters
		{
			get
			{
				return controlledParameters;
			}
		}

		public IEnumerable<int> UsedOperations
		{
			get
			{
				return usedOperations;
			}
		}

		public IEnumerable<int> ControlledOperations
		{
			get
			{
				return controlledOperations;
			}
		}

		/// <summary>
		/// All four lists start empty, so every list getter returns a non-null list.
		/// </summary>
		public TISInformation(int tisId)
		{
			this.id = tisId;
			this.usedParameters = new List<int>();
			this.controlledParameters = new List<int>();
			this.usedOperations = new List<int>();
			this.controlledOperations = new List<int>();
		}
	}
}
