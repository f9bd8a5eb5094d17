using System;
using System.Globalization;
using System.Linq;

namespace Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45
{
	internal abstract partial class Utilities
	{
		/// <summary>
		/// The ids of the connections that are connected.
		/// </summary>
		static private int[] GetValidConnections()
		{
			return connections == null ? new int[0] : connections.Where(connection => connection.IsConnected).Select(connection => connection.ConnectionId).ToArray();
		}

		/// <summary>
		/// The ids of the connected connections that found a system.
		/// </summary>
		static private int[] GetValidSystems()
		{
			return connections == null ? new int[0] : connections.Where(connection => connection.IsConnected && connection.Systems != null && connection.Systems.Count > 0)
				.Select(connection => connection.ConnectionId).ToArray();
		}

		/// <summary>
		/// The timestamp as the log files write it.
		/// </summary>
		public virtual string GetTimestampString(DateTime timestamp)
		{
			return timestamp.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
		}
	}
}
