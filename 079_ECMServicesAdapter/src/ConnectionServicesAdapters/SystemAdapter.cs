using System;
using System.Runtime.InteropServices;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace ECMServicesAdapter.ConnectionServicesAdapters
{
	/// <summary>
	/// COM-visible wrapper for one ISystem of a connection; the adaptee may be null, and then every
	/// member returns null or 0.
	/// </summary>
	[System.Runtime.InteropServices.Guid("5117F59F-A454-4E25-89EE-108E02AFE7D2")]
	[System.Runtime.InteropServices.ProgId("ECMServices.System.1")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class SystemAdapter : ECMSERVICESAPILib.ISystemOld
	{
		// Constructor
		public SystemAdapter(IConnection connection, ISystem adaptee)
		{
			this._Connection_ = connection;
			this._Adaptee_ = adaptee;
		}
		/// <summary>
		/// This constructor leaves the adaptee null, so the object only answers with null or 0.
		/// </summary>
		public SystemAdapter(int index)
		{
			this._Index_ = index;
		}

		// ISystem implementation

		/// <summary>
		/// The kernel's system has no id of its own; its name stands for it.
		/// </summary>
		public string ID {
			get {
				if (this._Adaptee_ != null)
				{
					return this._Adaptee_.Name;
				}
				return null;
			}
		}
		public ECMSERVICESAPILib.ICommunicationsLock CommunicationsLock {
			get {
				// Built once on first read and cached, so repeated reads give the same COM object;
				// while the adaptee is null it stays null and is retried each read. The lock is the
				// connection's.
				if (this._CommunicationsLock_ == null)
				{
					if (this._Adaptee_ != null)
					{
						this._CommunicationsLock_ = new CommunicationsLockAdapter(this._Connection_);
					}
				}
				return this._CommunicationsLock_;
			}
		}
		public ECMSERVICESAPILib.IModules Modules {
			get {
				// Same lazy cache as CommunicationsLock.
				if (this._Modules_ == null)
				{
					if (this._Adaptee_ != null)
					{
						this._Modules_ = new ModulesAdapter(this._Adaptee_.TorlalorECUs);
					}
				}
				return this._Modules_;
			}
		}
		public string Name {
			get {
				if (this._Adaptee_ != null)
				{
					return this._Adaptee_.Name;
				}
				return null;
			}
		}
		public string PrimaryModuleID {
			get {
				if (this._Adaptee_ != null)
				{
					return this._Adaptee_.PrimaryECUId.ToString();
				}
				return null;
			}
		}
		public ECMSERVICESAPILib.ISmartDevices SmartDevices {
			get {
				// Wraps the adaptee's other devices, the ECUs that are not Torlalor ECUs.
				if (this._SmartDevices_ == null)
				{
					if (this._Adaptee_ != null)
					{
						this._SmartDevices_ = new SmartDevicesAdapter(this._Adaptee_.OtherDevices);
					}
				}
				return this._SmartDevices_;
			}
		}
		public int type {
			get {
				if (this._Adaptee_ != null)
				{
					return this._Adaptee_.SystemType;
				}
				return 0;
			}
		}

		// Private data members

		private IConnection _Connection_;
		private ISystem _Adaptee_;
		private ModulesAdapter _Modules_;
		private SmartDevicesAdapter _SmartDevices_;
		private CommunicationsLockAdapter _CommunicationsLock_;
		/// <summary>
		/// Set only by the index constructor and read nowhere here.
		/// </summary>
		private int _Index_;
	}
}
