using System.Collections.Generic;

using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.JALNOTEC.Kernel.ICLServices.Communication;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.ICLServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    /// <summary>Class for managing data services.</summary>
    public partial class DataServices : List<IDataService>, IDataServices
    {
        /// <summary> All connections.</summary>
        private IConnections _connections;

        /// <summary> The target instance.</summary>
        private IConnector _connector;

        /// <summary> A dictionary of all Data Services attempted to be created.Initial capacity matched to maximum tool sessions and single connections</summary>
        private Dictionary<int, IDataService> _lookupTable = new Dictionary<int, IDataService>(3);

        /// <summary> A parameter factory for creating parameter objects. </summary>
        private IParameterFactory _parameterFactory;

        /// <summary> The metadata the definitions are taken from.</summary>
        private IMetadataServices _metadataServices;

        /// <summary>Initializes a new instance of the DataServices class.</summary>
        /// <param name="metadataServices">The Metadata Services object.</param>
        /// <param name="connections">The all Tool Sessions.</param>
        /// <param name="connector">The target instance.</param>
        /// <param name="parameterDefinitions">list of parameter definition</param>
        public DataServices(IMetadataServices metadataServices, IConnections connections, IConnector connector, IParameterDefinitions parameterDefinitions)
        {
            _metadataServices = metadataServices;
            _connections = connections;
            _connector = connector;
            // Each connection's factory is made on first use from these definitions and connections.
            DataServicesPreGTIS45.ParameterFactory.ParameterDefinitions = parameterDefinitions;
            DataServicesPreGTIS45.ParameterFactory.Connections = connections;
            _parameterFactory = new ParameterFactoryProxy();
        }

        /// <summary>Return Parameter Factory</summary>
        /// <value>The parameter factory</value>
        public IParameterFactory ParameterFactory
        {
            get { return _parameterFactory; }
        }

        #region IDataServices Members

        /// <summary> Adds a new ECU data service.</summary>
        /// <param name="connectionId">Identifier for the connection</param>
        /// <returns> Data service for the ECU.</returns>
        public IECUDataService AddECUDataService(int connectionId)
        {
            // Nothing is created or registered unless the connection reports connected; callers
            // must handle a null return.
            if (IsConnected(connectionId))
            {
                // Each data service gets its own dependency definition provider, the ICL module
                // access of the connection.
                var depDefProvider = new ICLDependencyDefinitionProvider(connectionId, _connector.GetReader(connectionId));
                // The connector's reader goes to the data reader and its writer to the data writer.
                DataService dataService = new ECUDataService(_connections.Get(connectionId), _connector.GetReader(connectionId), _connector.GetWriter(connectionId), depDefProvider);
                // Dictionary.Add throws on a duplicate key; ids come from a static counter, so a
                // clash is not expected here.
                _lookupTable.Add(dataService.Id, (IECUDataService)dataService);
                base.Add((IECUDataService)dataService);
                return (IECUDataService)dataService;
            }

            return null;
        }

        /// <summary> Adds a new system data service.</summary>
        /// <param name="connectionId">Identifier for the connection</param>
        /// <returns> Data service for the system.</returns>
        public ISystemDataService AddSystemDataService(int connectionId)
        {
            if (IsConnected(connectionId))
            {
                var depDefProvider = new ICLDependencyDefinitionProvider(connectionId, _connector.GetReader(connectionId));
                // As for ECU services, the reader goes to the data reader and the writer to the
                // data writer.
                DataService dataService = new SystemDataService(_connections.Get(connectionId), _connector.GetReader(connectionId), _connector.GetWriter(connectionId), depDefProvider);
                _lookupTable.Add(dataService.Id, (IDataService)dataService);
                base.Add((IDataService)dataService);
                return (ISystemDataService)dataService;
            }

            return null;
        }

        /// <summary> Returns the data service as requested by the Id. Or null if it is not found.</summary>
        /// <param name="dataServiceId">Identifier for the data service</param>
        public IDataService Get(int dataServiceId)
        {
            // A missing id gives null rather than an exception.
            if (_lookupTable.ContainsKey(dataServiceId))
            {
                return _lookupTable[dataServiceId];
            }

            return null;
        }

        public void Remove(int dataServiceId)
        {
            // The search runs over the list itself; each service added is in the list and the table.
            var wire = this.Find(ds => ds.Id == dataServiceId);
            if (wire != null)
            {
                // Dispatch is by type name as a string, so renaming either service class silently
                // turns removal into a no-op.
                switch (wire.GetType().Name)
                {
                    case "ECUDataService":
                        RemoveECUDataService(dataServiceId);
                        // The list entry is removed first, then the service is closed and the
                        // table entry dropped; a throw from Close leaves the id in the table.
                        ((DataService)wire).Close();
                        _lookupTable.Remove(dataServiceId);
                        break;
                    case "SystemDataService":
                        RemoveSystemDataService(dataServiceId);
                        ((DataService)wire).Close();
                        _lookupTable.Remove(dataServiceId);
                        break;
                }
            }
        }

        #endregion
    }
}
