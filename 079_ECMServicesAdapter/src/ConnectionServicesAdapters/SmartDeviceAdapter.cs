/*
 * Presents one IECU to COM clients through ISmartDevice. Each read of ID, Name, SmartDeviceType or
 * SourceAddress goes to the wrapped ECU at call time. GroupDefinitions comes from
 * GroupDefinitionsAdapter rather than from the ECU.
 */
using System;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace ECMServicesAdapter.ConnectionServicesAdapters
{
	/// <summary>
	/// COM-visible wrapper over one IECU, reached only through ISmartDevice.
	/// </summary>
	[System.Runtime.InteropServices.Guid("48A27ABC-9A55-4C55-8018-B19C908656D3")]
	[System.Runtime.InteropServices.ProgId("ECMServices.SmartDevice.1")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class SmartDeviceAdapter : ECMSERVICESAPILib.ISmartDevice
	{
		// Constructor
		public SmartDeviceAdapter(IECU adaptee)
		{
			this._Adaptee_ = adaptee;
		}

		// ISmartDevice implementation

		public ECMSERVICESAPILib.IGroupDefinitions GroupDefinitions {
			get {
				return GroupDefinitionsAdapter.GroupDefinitions;
			}
		}
		public string ID {
			get {
				// SmartDevicesAdapter.get_Item compares string keys with this Id.ToString() text.
				return this._Adaptee_.Id.ToString();
			}
		}
		public string Name {
			get {
				return this._Adaptee_.Name;
			}
		}
		public int SmartDeviceType {
			get {
				// SmartDeviceType is the ECU's ECUType under another name.
				return this._Adaptee_.ECUType;
			}
		}
		public int SourceAddress {
			get {
				return this._Adaptee_.SourceAddress;
			}
		}

		private IECU _Adaptee_;
	}
}
