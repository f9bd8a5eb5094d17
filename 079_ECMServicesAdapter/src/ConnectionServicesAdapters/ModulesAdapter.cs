using System;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace ECMServicesAdapter.ConnectionServicesAdapters
{
	/// <summary>
	/// COM-visible collection over ITorlalorECUs, reached only through IModules.
	/// </summary>
	[System.Runtime.InteropServices.Guid("CAD418F6-1209-4845-ADF2-9441B65F0902")]
	[System.Runtime.InteropServices.ProgId("ECMServices.Modules.1")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class ModulesAdapter : ECMSERVICESAPILib.IModules
	{
		// Constructor
		public ModulesAdapter(ITorlalorECUs adaptee)
		{
			this._Adaptee_ = adaptee;
		}

		// IModules implementation

		public int Count {
			get {
				return 0;
			}
		}

		/// <summary>
		/// Returns null for any key, and Count is 0, so clients find no modules.
		/// </summary>
		public ECMSERVICESAPILib.IModule get_Item(object key)
		{
			return null;
		}

		private ITorlalorECUs _Adaptee_;
	}
}
