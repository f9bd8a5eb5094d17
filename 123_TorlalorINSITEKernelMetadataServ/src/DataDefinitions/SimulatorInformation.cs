/*
 * Describes one simulator, built from its type and display name. Those two values are read-only
 * after construction. Detect, ECU, engine and system types start at 0, and only code in the same
 * assembly can change them afterwards through the internal setters.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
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
				return detectType;
			}
			internal set
			{
				detectType = value;
			}
		}

		public int ECUType
		{
			get
			{
				return ecuType;
			}
			internal set
			{
				ecuType = value;
			}
		}

		public int EngineType
		{
			get
			{
				return engineType;
			}
			internal set
			{
				engineType = value;
			}
		}

		public string SimulatorName
		{
			get
			{
				return simulatorName;
			}
		}

		public int SimulatorType
		{
			get
			{
				return simulatorType;
			}
		}

		public int SystemType
		{
			get
			{
				return systemType;
			}
			internal set
			{
				systemType = value;
			}
		}

		/// <summary>
		/// The displayName argument becomes SimulatorName. The remaining int fields keep their
		/// default value of 0 until they are set.
		/// </summary>
		public SimulatorInformation(int simulatorType, string displayName)
		{
			this.simulatorType = simulatorType;
			this.simulatorName = displayName;
		}
	}
}
