using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Exposed to COM through its interfaces only, with no class interface, so clients bind through
	/// IPhysicalConnectionConfiguration or IConnectionConfiguration, and the Guid and ProgId
	/// identify the class to them.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("A80522E3-FE00-40A8-855D-898057E033A8")]
	[ProgId("Torlalor.INSITE.Kernel.PhysicalConnectionConfiguration.1")]
	[ComVisible(true)]
	public sealed class PhysicalConnectionConfiguration : ConnectionConfiguration, IPhysicalConnectionConfiguration, IConnectionConfiguration
	{
		private int port;

		private int irq;

		private bool isAutoDetect;

		private DLAType dlaType;

		private ConnectionProtocol protocol;

		private string protocolString;

		private int rp1210DeviceId;

		private string rp1201IniFileName;

		private bool fireConnectionEvents;

		private bool pingConnection;

		private bool prepareConnectionAsynchronously;

		public PhysicalConnectionConfiguration()
		{
		}

		/// <summary>
		/// Returns the enum's zero value, so every physical configuration reports the same
		/// connection type whatever its other settings.
		/// </summary>
		public override ConnectionType ConnectionType
		{
			get
			{
				return default(ConnectionType);
			}
		}

		/// <summary>
		/// The getter returns 0 and the setter keeps nothing, so a value written here reads back as
		/// 0.
		/// </summary>
		public int Port
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public int IRQ
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public bool IsAutoDetect
		{
			get
			{
				return default(bool);
			}
			set
			{
			}
		}

		public DLAType DLAType
		{
			get
			{
				return default(DLAType);
			}
			set
			{
			}
		}

		/// <summary>
		/// Reads back null even after a string is assigned.
		/// </summary>
		public string ProtocolString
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
		/// The RP1201 spelling differs from RP1210DeviceId and both names stand as declared.
		/// </summary>
		public string RP1201IniFileName
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public int RP1210DeviceId
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public ConnectionProtocol Protocol
		{
			get
			{
				return default(ConnectionProtocol);
			}
			set
			{
			}
		}

		/// <summary>
		/// Like the other flags, this always reads false regardless of what was set.
		/// </summary>
		public bool FireConnectionEvents
		{
			get
			{
				return default(bool);
			}
			set
			{
			}
		}

		public bool PingConnection
		{
			get
			{
				return default(bool);
			}
			set
			{
			}
		}

		public bool PrepareConnectionAsynchronously
		{
			get
			{
				return default(bool);
			}
			set
			{
			}
		}
	}
}
