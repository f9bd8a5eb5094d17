using System.Collections.Generic;

using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;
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

        /// <summary>Initializes a new instance of the DataServices class.</summary>
        /// <param name="metadataServices">The Metadata Services object.</param>
        /// <param name="connections">The all Tool Sessions.</param>
        /// <param name="connector">The target instance.</param>
        /// <param name="parameterDefinitions">list of parameter definition</param>
        public DataServices(IMetadataServices metadataServices, IConnections connections, IConnector connector, IParameterDefinitions parameterDefinitions)
        {
            _connections = connections;
            _connector = connector;
            _parameterFactory = new ParameterFactory(parameterDefinitions);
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
            if (_connections.IsConnected(connectionId))
            {
                // Each data service gets its own dependency evaluator, all built on the one shared
                // parameter factory.
                var depDefProvider = new DependencyEvaluator(_parameterFactory, _connections);
                // Two separate sessions are opened on the same connection, the first going to the
                // reader and the second to the writer, so reads and writes do not share one
                // session.
                DataService dataService = new ECUDataService(_connections.Get(connectionId), _connector.CreateSession(connectionId), _connector.CreateSession(connectionId), depDefProvider);
                // Dictionary.Add throws on a duplicate key; ids come from a static counter, so a
                // clash is not expected here.
                _lookupTable.Add(dataService.Id, (IECUDataService)dataService);
                return (IECUDataService)dataService;
            }

            return null;
        }

        /// <summary> Adds a new system data service.</summary>
        /// <param name="connectionId">Identifier for the connection</param>
        /// <returns> Data service for the system.</returns>
        public ISystemDataService AddSystemDataService(int connectionId)
        {
            if (_connections.IsConnected(connectionId))
            {
                var depDefProvider = new DependencyEvaluator(_parameterFactory, _connections);
                // As for ECU services, the first session is the reader's and the second the
                // writer's.
                DataService dataService = new SystemDataService(_connections.Get(connectionId), _connector.CreateSession(connectionId), _connector.CreateSession(connectionId), depDefProvider);
                _lookupTable.Add(dataService.Id, (ISystemDataService)dataService);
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
            // The search runs over the list itself, not the lookup table, so a service that sits
            // only in the table is never closed or removed here.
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
                        wire.Close();
                        _lookupTable.Remove(dataServiceId);
                        break;
                    case "SystemDataService":
                        RemoveSystemDataService(dataServiceId);
                        wire.Close();
                        _lookupTable.Remove(dataServiceId);
                        break;
                }
            }
        }

        #endregion
    }
}
