/*
 * Exposes a connection's ISystems to COM clients through ISystemsOld. Each system it returns is
 * paired with the IConnection, so its SystemAdapter can build a communications lock later. Both
 * members log any exception as a Diagnostic message and return a default value, 0 or null, which
 * is also what they return when the adaptee is null. As a result, COM callers see empty results
 * rather than errors.
 */
using System;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace ECMServicesAdapter.ConnectionServicesAdapters
{
	[System.Runtime.InteropServices.Guid("EA7F1867-684E-4F73-833B-55A27AF2D6B7")]
	[System.Runtime.InteropServices.ProgId("ECMServices.Systems.1")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class SystemsAdapter : ECMSERVICESAPILib.ISystemsOld
	{
		// Constructor
		public SystemsAdapter(IConnection connection, ISystems adaptee)
		{
			this._Connection_ = connection;
			this._Adaptee_ = adaptee;
		}

		// ISystems implementation

		public int Count {
			get {
				// The default value of 0 stays the result when the adaptee is null or reading
				// Count throws.
				System.Int32 __ret__ = default(System.Int32);
				try
				{
					if (this._Adaptee_ != null)
					{
						__ret__ = this._Adaptee_.Count;
					}
				}
				catch (Exception e)
				{
					Logger.Log(MessageType.Diagnostic, e.ToString());
				}
				return __ret__;
			}
		}

		/// <summary>
		/// The key is converted with Convert.ToInt32 and is not range-checked here. If the
		/// conversion or the indexer throws, the exception is logged and null is returned.
		/// </summary>
		public ECMSERVICESAPILib.ISystemOld get_Item(object key)
		{
			ECMSERVICESAPILib.ISystemOld __ret__ = default(ECMSERVICESAPILib.ISystemOld);
			try
			{
				if (this._Adaptee_ != null)
				{
					// A new SystemAdapter is made on every call, so two reads of one key give
					// distinct objects with separate caches; the key is the system's position.
					__ret__ = new global::ECMServicesAdapter.ConnectionServicesAdapters.SystemAdapter(this._Connection_, this._Adaptee_[System.Convert.ToInt32(key)]);
				}
			}
			catch (Exception e)
			{
				Logger.Log(MessageType.Diagnostic, e.ToString());
			}
			return __ret__;
		}

		private IConnection _Connection_;
		private ISystems _Adaptee_;
	}
}
