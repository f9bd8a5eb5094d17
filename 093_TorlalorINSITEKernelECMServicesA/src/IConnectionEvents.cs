using System;
using System.Runtime.InteropServices;


namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Connection status changes will be notified through this interface.
	/// </summary>

	[Guid("D7ACCB06-479D-4937-962A-20373D31B22F")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IConnectionEvents
	{
		/// <summary>
		/// Notifies when the connection status changes.
		/// </summary>
		/// <param name="connectionId">Connection Id</param>
		/// <param name="status">Connection status</param>
		[DispId(1)]		
		void OnConnectionStatusChanged(int connectionId, ConnectionStatus status);
	}
}
