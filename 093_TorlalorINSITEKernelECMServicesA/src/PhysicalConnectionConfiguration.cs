/*
 * Collects the settings for a physical connection in a COM-creatable object whose ConnectionType
 * is fixed to Physical. Every other member is a field with a matching get/set property that stores
 * the value unchanged. Nothing validates or couples the fields, so Protocol and ProtocolString can
 * disagree, and setting IsAutoDetect leaves Port and IRQ as they were.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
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

		/// <summary>
		/// These three flags stay false unless set, since the constructor assigns nothing.
		/// </summary>
		private bool fireConnectionEvents;

		private bool pingConnection;

		private bool prepareConnectionAsynchronously;

		/// <summary>
		/// Leaves every field at its default: zero, false, null, or the enum's zero value.
		/// </summary>
		public PhysicalConnectionConfiguration()
		{
		}

		/// <summary>
		/// Constant and read-only, so this object always reports itself as a physical connection.
		/// </summary>
		public override ConnectionType ConnectionType
		{
			get
			{
				return ConnectionType.Physical;
			}
		}

		public int Port
		{
			get
			{
				return port;
			}
			set
			{
				port = value;
			}
		}

		public int IRQ
		{
			get
			{
				return irq;
			}
			set
			{
				irq = value;
			}
		}

		public bool IsAutoDetect
		{
			get
			{
				return isAutoDetect;
			}
			set
			{
				isAutoDetect = value;
			}
		}

		public DLAType DLAType
		{
			get
			{
				return dlaType;
			}
			set
			{
				dlaType = value;
			}
		}

		public string ProtocolString
		{
			get
			{
				return protocolString;
			}
			set
			{
				protocolString = value;
			}
		}

		public string RP1201IniFileName
		{
			get
			{
				return rp1201IniFileName;
			}
			set
			{
				rp1201IniFileName = value;
			}
		}

		public int RP1210DeviceId
		{
			get
			{
				return rp1210DeviceId;
			}
			set
			{
				rp1210DeviceId = value;
			}
		}

		public ConnectionProtocol Protocol
		{
			get
			{
				return protocol;
			}
			set
			{
				protocol = value;
			}
		}

		public bool FireConnectionEvents
		{
			get
			{
				return fireConnectionEvents;
			}
			set
			{
				fireConnectionEvents = value;
			}
		}

		public bool PingConnection
		{
			get
			{
				return pingConnection;
			}
			set
			{
				pingConnection = value;
			}
		}

		public bool PrepareConnectionAsynchronously
		{
			get
			{
				return prepareConnectionAsynchronously;
			}
			set
			{
				prepareConnectionAsynchronously = value;
			}
		}	}
}
