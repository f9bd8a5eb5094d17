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
				return this._Adaptee_.Count;
			}
		}

		/// <summary>
		/// A device by its ID (a string) or by its position (a number); null when there is none.
		/// </summary>
		public ECMSERVICESAPILib.IModule get_Item(object key)
		{
			if (key is string)
			{
				foreach (var ecu in this._Adaptee_)
				{
					if (ecu.Id.ToString() == (string)key)
					{
						return new ModuleAdapter(ecu);
					}
				}
				return null;
			}
			int index = Convert.ToInt32(key);
			return (index >= 0 && index < this._Adaptee_.Count) ? new ModuleAdapter(this._Adaptee_[index]) : null;
		}

		private ITorlalorECUs _Adaptee_;
	}
}
