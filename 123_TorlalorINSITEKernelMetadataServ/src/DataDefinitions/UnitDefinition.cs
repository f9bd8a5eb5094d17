/*
 * Holds a unit's id, short name and long name. All three are set once in the constructor and are
 * read-only afterwards.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	internal class UnitDefinition : IUnitDefinition
	{
		private int id;

		private string shortName;

		private string longName;

		public int Id
		{
			get
			{
				return id;
			}
		}

		public string LongName
		{
			get
			{
				return longName;
			}
		}

		public string ShortName
		{
			get
			{
				return shortName;
			}
		}

		/// <summary>
		/// The arguments are stored as given, with no check for null or empty names.
		/// </summary>
		public UnitDefinition(int Id, string shortName, string longName)
		{
			this.id = Id;
			this.shortName = shortName;
			this.longName = longName;
		}
	}
}
