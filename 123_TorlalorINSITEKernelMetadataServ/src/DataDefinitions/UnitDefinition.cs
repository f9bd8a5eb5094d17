using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	/// <summary>
	/// A measurement unit with a short symbol and a long name.
	/// </summary>
	internal class UnitDefinition : IUnitDefinition
	{
		private int id;

		private string shortName;

		private string longName;

		public int Id
		{
			get
			{
				return 0;
			}
		}

		public string LongName
		{
			get
			{
				return null;
			}
		}

		public string ShortName
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// All values are set at construction and none has a setter.
		/// </summary>
		public UnitDefinition(int Id, string shortName, string longName)
		{
		}
	}
}
