using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	/// <summary>
	/// Describes one simulator and the detect, ECU, engine and system types it applies to.
	/// </summary>
	internal class SimulatorInformation : ISimulatorInformation
	{
		private int detectType;

		private int ecuType;

		private int engineType;

		private int simulatorType;

		private int systemType;

		private string simulatorName;

		public int DetectType
		{
			get
			{
				return 0;
			}
			internal set
			{
			}
		}

		public int ECUType
		{
			get
			{
				return 0;
			}
			internal set
			{
			}
		}

		public int EngineType
		{
			get
			{
				return 0;
			}
			internal set
			{
			}
		}

		public string SimulatorName
		{
			get
			{
				return null;
			}
		}

		public int SimulatorType
		{
			get
			{
				return 0;
			}
		}

		public int SystemType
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
		/// Only the simulator type and display name are set here; the remaining types are filled in
		/// later through internal setters.
		/// </summary>
		public SimulatorInformation(int simulatorType, string displayName)
		{
		}
	}
}
