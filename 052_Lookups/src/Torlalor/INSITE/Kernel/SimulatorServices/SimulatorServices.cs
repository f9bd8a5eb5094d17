/*
 * Keeps a registry of per-connection simulator services that share the data services,
 * configuration metadata provider and connector given at construction. Each add method builds a
 * SimulatorService from those shared dependencies, this registry and a connection id, stores it in
 * a list and returns it; Remove takes it back out.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.DataServices;

namespace Torlalor.INSITE.Kernel.SimulatorServices
{
    public class SimulatorServices : ISimulatorServices
    {
        private IDataServices _dataServices;
        private IConfigMetadataProvider _configMetadataProvider;
        private Torlalor.INSITE.Kernel.CommunicationServices.IConnector _connector;

        /// <summary>
        /// Holds services in the order they were added; connection ids are not checked, so adding
        /// the same id twice gives two separate entries.
        /// </summary>
        private List<ISimulatorService> _simulatorServicesList;

        internal static SimulatorServices Instance = null;

        /// <summary>
        /// Classes that implement ISimulatorServices will normally delegate it's creation to SimulatorServicesFactory.
        /// Note: the constructor is public to allow DirectRegistrationService to perform reflective construction.
        /// </summary>
        public SimulatorServices(IDataServices dataServices, IConfigMetadataProvider configMetadataProvider, IConnector connector)
        {

            this._dataServices = dataServices;
            this._configMetadataProvider = configMetadataProvider;
            this._connector = connector;

            // Initialize the list of Simulator Services.
            _simulatorServicesList = new List<ISimulatorService>();
        }

        public ISimulatorService Add(int connectionId)
        {
            ISimulatorService simulatorService = null;

            simulatorService = new SimulatorService(_dataServices, _configMetadataProvider, _connector, this, connectionId);
            _simulatorServicesList.Add(simulatorService);

            return simulatorService;
        }

        /// <summary>
        /// Builds the service exactly as Add does; the shown code sets nothing specific to this
        /// variant.
        /// </summary>
        public ISimulatorService AddMLSSimulatorService(int connectionId)
        {
            ISimulatorService simulatorService = new SimulatorService(_dataServices, _configMetadataProvider, _connector, this, connectionId);

            _simulatorServicesList.Add(simulatorService);

            return simulatorService;
        }

        /// <summary>
        /// Removes only the first entry equal to simService; a service not in the list is ignored,
        /// since List.Remove just returns false.
        /// </summary>
        public void Remove(ISimulatorService simService)
        {
            _simulatorServicesList.Remove(simService);
        }

    }
}
