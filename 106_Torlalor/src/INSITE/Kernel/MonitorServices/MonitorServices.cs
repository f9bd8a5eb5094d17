namespace Torlalor.INSITE.Kernel.MonitorServices
{
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
    using Torlalor.INSITE.Kernel.EvaluatorServices;
    using Torlalor.INSITE.MessageLogger;
    using Torlalor.INSITE.Kernel.CommunicationServices;
    using Torlalor.INSITE.Kernel.MetadataServices;
    using System.Collections.Generic;

    /// <summary>Monitor services internal implementation.</summary>
    public class MonitorServices : IMonitorServices
    {
        /// <summary>
        /// Data services
        /// </summary>
        private IDataServices _dataServices;

        /// <summary>
        /// Connector for connection logging
        /// </summary>
        private IConnector _connector = null;

        /// <summary>
        /// Dictionary of monitor services. The key is the connection ID the monitor service is associated with.
        /// </summary>
        private Dictionary<int, MonitorService> _monitorServices;

        /// <summary>
        /// Parameter factory.
        /// </summary>
        private IParameterFactory _parameterFactory;

        /// <summary>
        /// Create an instance of the monitor services object.
        /// </summary>
        /// <param name="dataServices">Data services</param>
        /// <param name="connections">Connections</param>
        /// <param name="connector">Connector for connection level logging</param>
        /// <param name="metadataServices">Metadata services</param>
        /// <param name="parameterMetadataProvider">Parameter metadata provider</param>
        /// <param name="parameterFactory">Parameter factory</param>
        public MonitorServices(
            IDataServices dataServices,
            IConnections connections,
            IConnector connector,
            IMetadataServices metadataServices,
            IParameterMetadataProvider parameterMetadataProvider,
            IParameterFactory parameterFactory)
        {
            _dataServices = dataServices;
            _connector = connector;
            _parameterFactory = parameterFactory;
            _monitorServices = new Dictionary<int, MonitorService>();
            Utilities.DataServices = dataServices;
            Utilities.Connections = connections;
            Utilities.Connector = connector;
            Utilities.MetadataServices = metadataServices;
            Utilities.ParameterMetadataProvider = parameterMetadataProvider;
            Utilities.ParameterFactory = parameterFactory;
        }

        /// <summary>
        /// The connections whose status changes are routed to the monitored parameter managers.
        /// </summary>
        private HashSet<int> _routedConnections = new HashSet<int>();

        /// <summary>
        /// Creates a monitor service for the specified connection.
        /// </summary>
        /// <param name="connectionId">Connection ID</param>
        public IMonitorService Add(int connectionId)
        {
            IECUDataService dataService = _dataServices == null ? null : _dataServices.AddECUDataService(connectionId);
            MonitorService monitorService = new MonitorService(connectionId, dataService, _parameterFactory, MonitoredParameterManager.GetManager(connectionId));
            IConnection connection = Utilities.GetConnection(connectionId);
            lock (_monitorServices)
            {
                _monitorServices.Add(monitorService.Id, monitorService);
                if (connection != null && _routedConnections.Add(connectionId))
                {
                    connection.ConnectionStatusChanged += (sender, e) => EventRouter.Instance.RaiseEvent((uint)MonitorServiceEvents.ConnectionStatusChanged, sender, e);
                }
            }
            return monitorService;
        }

        /// <summary>
        /// Creates a monitor service for an active connection, whereby the client can request parameters
        /// from protocols over the connection
        /// </summary>
        /// <param name="connectionId">Connection ID</param>
        /// <returns>Monitor Service ID</returns>
        public IMonitorService AddBroadcastMonitorService(int connectionId)
        {
            BroadcastMonitorService monitorService = new BroadcastMonitorService(connectionId, MonitoredParameterManager.GetManager(connectionId));
            lock (_monitorServices)
            {
                _monitorServices.Add(monitorService.Id, monitorService);
            }
            return monitorService;
        }

        /// <summary>
        /// Gets the monitor service.
        /// </summary>
        /// <param name="monitorServiceId">Monitor service ID</param>
        public IMonitorService Get(int monitorServiceId)
        {
            lock (_monitorServices)
            {
                MonitorService monitorService;
                _monitorServices.TryGetValue(monitorServiceId, out monitorService);
                return monitorService;
            }
        }

        /// <summary>
        /// Removes the specified monitor service.
        /// </summary>
        /// <param name="monitorServiceId">Monitor service ID</param>
        public void Remove(int monitorServiceId)
        {
            MonitorService monitorService;
            lock (_monitorServices)
            {
                if (!_monitorServices.TryGetValue(monitorServiceId, out monitorService))
                {
                    return;
                }
                _monitorServices.Remove(monitorServiceId);
            }
            monitorService.StopMonitoring();
        }
    }
}
