/*
 * Exposes one ITorlalorECU to COM clients through IModule. Each property read goes to the wrapped
 * ECU at the moment it is called, so the values are current rather than copied when the adapter is
 * built. GroupDefinitions is the one exception: it comes from a type-level member of
 * GroupDefinitionsAdapter, not from the ECU.
 */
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
			// Every getter except GroupDefinitions dereferences this reference on each read.
			this._Adaptee_ = adaptee;
		}

		// IModule implementation

		public ECMSERVICESAPILib.IGroupDefinitions GroupDefinitions {
			get {
				return GroupDefinitionsAdapter.GroupDefinitions;
			}
		}
		public int HarnessKeyStatus {
			get {
				return this._Adaptee_.HarnessKeyStatus;
			}
		}
		public string ID {
			get {
				// ModulesAdapter.get_Item compares string keys with this same Id.ToString() text,
				// so the two must produce matching text for lookup by ID to work.
				return this._Adaptee_.Id.ToString();
			}
		}
		public int ModuleType {
			get {
				return this._Adaptee_.ECUType;
			}
		}
		public int DetectType {
			get {
				return this._Adaptee_.ECUDetectType;
			}
		}
		public string Name {
			get {
				return this._Adaptee_.Name;
			}
		}
		public string ServiceECMMarketingName {
			get {
				return this._Adaptee_.ServiceECMMarketingName;
			}
		}
		public int SourceAddress {
			get {
				return this._Adaptee_.SourceAddress;
			}
		}
		public bool IsConnected {
			get {
				return this._Adaptee_.IsConnected;
			}
		}
		public string EcmPartNumber {
			get {
				return this._Adaptee_.ECMPartNumber;
			}
		}
		public int ECMSerialNumber {
			get {
				return this._Adaptee_.ECMSerialNumber;
			}
		}
		public int RunLocation {
			get {
				// IModule exposes RunLocation as an int, so the adaptee's value is cast before it
				// is returned.
				return (int)this._Adaptee_.RunLocation;
			}
		}

		private ITorlalorECU _Adaptee_;
	}
}
