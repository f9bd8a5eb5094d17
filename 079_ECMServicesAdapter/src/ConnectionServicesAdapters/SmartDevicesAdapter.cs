using System;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace ECMServicesAdapter.ConnectionServicesAdapters
{
	/// <summary>
	/// COM-visible collection over IECUs, reached only through ISmartDevices.
	/// </summary>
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
				return 0;
			}
		}

		/// <summary>
		/// Returns null for any key, while Count stays 0.
		/// </summary>
		public ECMSERVICESAPILib.ISmartDevice get_Item(object key)
		{
			return null;
		}

		private IECUs _Adaptee_;
	}
}
