/*
 * Immutable event data pairing a connection's integer id with its status, both fixed in the
 * constructor and read-only afterwards; the class is hidden from COM.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	[ComVisible(false)]
	public class ConnectionStatusEventArgs : EventArgs
	{
		private readonly int connectionId;

		private readonly ConnectionStatus status;

		public ConnectionStatusEventArgs(int connectionId, ConnectionStatus status)
		{
			this.connectionId = connectionId;
			this.status = status;
		}

		public int ConnectionId
		{
			get
			{
				return connectionId;
			}
		}

		public ConnectionStatus Status
		{
			get
			{
				return status;
			}
		}
	}
}
