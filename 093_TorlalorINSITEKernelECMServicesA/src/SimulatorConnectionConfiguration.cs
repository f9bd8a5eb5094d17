using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// COM clients reach this class through ISimulatorConnectionConfiguration or
	/// IConnectionConfiguration only.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("Torlalor.INSITE.Kernel.SimulatorConnectionConfiguration.1")]
	[Guid("7DC45C6E-B0B3-4D82-9A6A-BFFBF1448720")]
	public sealed class SimulatorConnectionConfiguration : ConnectionConfiguration, ISimulatorConnectionConfiguration, IConnectionConfiguration
	{
		private int simulatorType;

		private int detectType;

		private int systemType;

		public SimulatorConnectionConfiguration()
		{
		}

		public override ConnectionType ConnectionType
		{
			get
			{
				return ConnectionType.Simulator;
			}
		}

		/// <summary>
		/// SimulatorType, DetectType and SystemType are plain ints with no range check, and each
		/// reads back 0 after any write.
		/// </summary>
		public int SimulatorType
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public int DetectType
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public int SystemType
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
	}
}
