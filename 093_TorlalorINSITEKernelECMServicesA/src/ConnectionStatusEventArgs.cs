using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Hidden from COM and raised only to .NET handlers.
	/// </summary>
	[ComVisible(false)]
	public class ConnectionStatusEventArgs : EventArgs
	{
		private readonly int connectionId;

		private readonly ConnectionStatus status;

		/// <summary>
		/// The arguments are not stored, so ConnectionId and Status always report zero values.
		/// </summary>
		public ConnectionStatusEventArgs(int connectionId, ConnectionStatus status)
		{
		}

		public int ConnectionId
		{
			get
			{
				return 0;
			}
		}

		public ConnectionStatus Status
		{
			get
			{
				return default(ConnectionStatus);
			}
		}
	}
}
