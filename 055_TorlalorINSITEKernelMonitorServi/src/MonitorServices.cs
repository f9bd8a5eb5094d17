using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.Kernel.ICLServices.Communication;

namespace Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45
{
	/// <summary>
	/// The monitor services of the pre-GTIS4.5 kernel: one monitor service (a Monitor) per Add, kept
	/// by its id.
	/// </summary>
	public class MonitorServices : IMonitorServices
	{
		private readonly IDataServices dataServices;
		private readonly Dictionary<int, Monitor> monitors = new Dictionary<int, Monitor>();

		/// <param name="connections">The pre-GTIS4.5 connections</param>
		/// <param name="connector">The pre-GTIS4.5 communication services' connector</param>
		/// <param name="metadataServices">The pre-GTIS4.5 metadata services</param>
		/// <param name="dataServices">The pre-GTIS4.5 data services (may be null)</param>
		public MonitorServices(IConnections connections, IConnector connector, IMetadataServices metadataServices, IDataServices dataServices)
		{
			Utilities.Connections = connections;
			Utilities.Connector = connector;
			Utilities.MetadataServices = metadataServices;
			this.dataServices = dataServices;
		}

		public IMonitorService Add(int connectionId)
		{
			Monitor monitor = new Monitor(connectionId, dataServices == null ? null : dataServices.AddECUDataService(connectionId));
			lock (monitors)
			{
				monitors.Add(monitor.Id, monitor);
			}
			return monitor;
		}

		/// <summary>
		/// Pre-GTIS4.5 ECUs send no broadcast the monitor services read.
		/// </summary>
		public IMonitorService AddBroadcastMonitorService(int connectionId)
		{
			throw new ECMServicesException(ECMServicesErrorCodes.ProtocolNotSuportedByECU);
		}

		public void Remove(int monitorServiceId)
		{
			Monitor monitor;
			lock (monitors)
			{
				if (!monitors.TryGetValue(monitorServiceId, out monitor))
				{
					return;
				}
				monitors.Remove(monitorServiceId);
			}
			monitor.StopMonitoring();
		}

		public IMonitorService Get(int monitorServiceId)
		{
			lock (monitors)
			{
				Monitor monitor;
				monitors.TryGetValue(monitorServiceId, out monitor);
				return monitor;
			}
		}
	}
}
