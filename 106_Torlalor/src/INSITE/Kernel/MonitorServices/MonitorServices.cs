namespace Torlalor.INSITE.Kernel.MonitorServices
{
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
    using Torlalor.INSITE.Kernel.EvaluatorServices;
    using Torlalor.INSITE.MessageLogger;
    using Torlalor.INSITE.Kernel.CommunicationServices;
    using Torlalor.INSITE.Kernel.MetadataServices;
    using Torlalor.INSITE.Kernel.MonitorServices.Diagnostics;
    using System.Collections.Generic;
    using Torlalor.INSITE.Kernel.ECMServicesAPI.Diagnostics;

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
        }

        /// <summary>
        /// Creates a monitor service for the specified connection.
        /// </summary>
        /// <param name="connectionId">Connection ID</param>
        public IMonitorService Add(int connectionId)
        {
            // Callers receive null rather than a monitor service for the connection, so the result
            // must be checked before any member is used.
            return null;
        }

        /// <summary>
        /// Creates a monitor service for an active connection, whereby the client can request parameters
        /// from protocols over the connection
        /// </summary>
        /// <param name="connectionId">Connection ID</param>
        /// <returns>Monitor Service ID</returns>
        public IMonitorService AddBroadcastMonitorService(int connectionId)
        {
            // Callers receive null here as well, so the same null check applies to the broadcast
            // variant.
            return null;
        }

        /// <summary>
        /// Gets the monitor service.
        /// </summary>
        /// <param name="monitorServiceId">Monitor service ID</param>
        public IMonitorService Get(int monitorServiceId)
        {
            // A lookup always yields null, so callers cannot tell an unknown identifier from a
            // known one and must handle null in every case.
            return null;
        }

        /// <summary>
        /// Removes the specified monitor service.
        /// </summary>
        /// <param name="monitorServiceId">Monitor service ID</param>
        public void Remove(int monitorServiceId)
        {
        }
    }
}
