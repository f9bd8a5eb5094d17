/*
 * A COM-visible collection over IECUs, reached only through ISmartDevices. Count and lookups read
 * the wrapped collection live, and every successful lookup wraps its ECU in a new
 * SmartDeviceAdapter.
 */
using System;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace ECMServicesAdapter.ConnectionServicesAdapters
{
	[System.Runtime.InteropServices.Guid("DE844AE2-59D6-4C86-AEDA-E966A47C28BF")]
	[System.Runtime.InteropServices.ProgId("ECMServices.SmartDevices.1")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class SmartDevicesAdapter : ECMSERVICESAPILib.ISmartDevices
	{
		// Constructor
		public SmartDevicesAdapter(IECUs adaptee)
		{
			this._Adaptee_ = adaptee;
		}

		// ISmartDevices implementation

		public int Count {
			get {
				return this._Adaptee_.Count;
			}
		}

		/// <summary>
		/// A device by its ID (a string) or by its position (a number); null when there is none.
		/// </summary>
		public ECMSERVICESAPILib.ISmartDevice get_Item(object key)
		{
			// A string key is taken as an ID and compared with each device in turn, so the first
			// match wins. Any other key is converted to a position.
			if (key is string)
			{
				foreach (var ecu in this._Adaptee_)
				{
					if (ecu.Id.ToString() == (string)key)
					{
						return new SmartDeviceAdapter(ecu);
					}
				}
				return null;
			}
			// Convert.ToInt32 rounds a fractional key, so 2.6 becomes 3, and a null key becomes 0,
			// the first device.
			int index = Convert.ToInt32(key);
			// An index outside 0 to Count-1, such as -1 or Count, returns null instead of
			// throwing.
			return (index >= 0 && index < this._Adaptee_.Count) ? new SmartDeviceAdapter(this._Adaptee_[index]) : null;
		}

		private IECUs _Adaptee_;
	}
}
