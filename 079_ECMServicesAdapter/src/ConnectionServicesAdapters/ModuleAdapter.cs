using System;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace ECMServicesAdapter.ConnectionServicesAdapters
{
	/// <summary>
	/// COM-visible wrapper over one ITorlalorECU; with ClassInterfaceType.None, COM clients reach it
	/// only through IModule, so the Guid and ProgId must stay fixed for registered clients.
	/// </summary>
	[System.Runtime.InteropServices.Guid("9A7BA713-C986-4A08-97B4-AD5D5FC9D760")]
	[System.Runtime.InteropServices.ProgId("ECMServices.Module.1")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class ModuleAdapter : ECMSERVICESAPILib.IModule
	{
		// Constructor
		public ModuleAdapter(ITorlalorECU adaptee)
		{
			this._Adaptee_ = adaptee;
		}

		// IModule implementation

		public ECMSERVICESAPILib.IGroupDefinitions GroupDefinitions {
			get {
				// Every IModule member returns a fixed default, null, 0 or true, whatever the
				// adaptee holds.
				return null;
			}
		}
		public int HarnessKeyStatus {
			get {
				return 0;
			}
		}
		public string ID {
			get {
				return null;
			}
		}
		public int ModuleType {
			get {
				return 0;
			}
		}
		public int DetectType {
			get {
				return 0;
			}
		}
		public string Name {
			get {
				return null;
			}
		}
		public string ServiceECMMarketingName {
			get {
				return null;
			}
		}
		public int SourceAddress {
			get {
				return 0;
			}
		}
		public bool IsConnected {
			get {
				return true;
			}
		}
		public string EcmPartNumber {
			get {
				return null;
			}
		}
		public int ECMSerialNumber {
			get {
				return 0;
			}
		}
		public int RunLocation {
			get {
				return 0;
			}
		}

		/// <summary>
		/// Stored by the constructor but read by no member here.
		/// </summary>
		private ITorlalorECU _Adaptee_;
	}
}
