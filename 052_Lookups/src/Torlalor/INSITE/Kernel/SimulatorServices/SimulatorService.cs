/*
 * Starts and stops one simulated ECM on a simulator connection. StartSimulation validates its
 * input, then loads the device configuration through the Nemesis facade singleton, registers the
 * device under a name built from the connection and address, and starts it. That name is kept in
 * _simulatorDeviceName, and StopSimulation uses it to stop and remove the device. StopSimulation
 * does nothing unless a start has recorded a name.
 */
using System.IO;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.SimulatorServices
{
    /// <summary>
    /// The simulator of one simulator connection: runs a simulated ECM at a source address of the
    /// connection from a simulation file (a Nemesis device configuration), through the Nemesis
    /// simulator and its licence.
    /// </summary>
    internal class SimulatorService : ISimulatorService
    {
        private IDataServices _dataServices;
        private IConfigMetadataProvider _configMetadataProvider;
        private IConnector _connector;
        private SimulatorServices _simulatorServices;
        private int _connectionId;

        /// <summary>
        /// The name of the simulated device this service started; null while none runs.
        /// </summary>
        private string _simulatorDeviceName;

        public SimulatorService(IDataServices dataServices, IConfigMetadataProvider configMetadataProvider, IConnector connector, SimulatorServices simulatorServices, int connectionId)
        {
            _dataServices = dataServices;
            _configMetadataProvider = configMetadataProvider;
            _connector = connector;
            _simulatorServices = simulatorServices;
            _connectionId = connectionId;
        }

        public void StartSimulation(string simConfigPath, int sourceAddress)
        {
            // Three checks run before anything reaches the simulator: the file exists, the
            // connection is a simulator, and its properties hold an ECU at the address. Each
            // failure throws ECMServicesException with its own error code.
            if (!File.Exists(simConfigPath))
            {
                throw new ECMServicesException(ECMServicesErrorCodes.FileNotFound, "Simulation file not found: " + simConfigPath);
            }
            if (_connector.GetConnectionType(_connectionId) != ConnectionType.Simulator)
            {
                throw new ECMServicesException(ECMServicesErrorCodes.InvalidConnectionType, "Connection " + _connectionId + " is not a simulator connection.");
            }
            ISystemProperties systemProperties = _connector.GetConnectionProperties(_connectionId);
            if (systemProperties == null || systemProperties.GetECUPropertiesBySourceAddress(sourceAddress) == null)
            {
                throw new ECMServicesException(ECMServicesErrorCodes.NoDevicesDetected, "Connection " + _connectionId + " holds no ECU at source address " + sourceAddress + ".");
            }

            Nemesis.NemesisAppFacade simulator = Nemesis.NemesisAppFacade.Instance;
            Nemesis.DeviceConfigParameters deviceConfig = simulator.LoadDeviceConfiguration(simConfigPath);
            // The address loaded from the file is replaced, so the same simulation file can serve
            // any validated source address.
            deviceConfig.DeviceAddress = sourceAddress;
            // For example, connection 3 at source address 0 gives "Connection3_0", so there is one
            // name per connection and address.
            string simulatorDeviceName = "Connection" + _connectionId + "_" + sourceAddress;
            simulator.AddSimDevice(simulatorDeviceName, deviceConfig);
            simulator.StartSimulation(simulatorDeviceName);
            // The name is recorded only after both simulator calls return. If either throws, the
            // field keeps its previous value.
            _simulatorDeviceName = simulatorDeviceName;
            Logger.Log(MessageType.Info, "Simulation started from " + simConfigPath + " at source address " + sourceAddress);
        }

        public void StopSimulation()
        {
            if (_simulatorDeviceName != null)
            {
                Nemesis.NemesisAppFacade.Instance.StopSimulation(_simulatorDeviceName);
                Nemesis.NemesisAppFacade.Instance.RemoveSimDevice(_simulatorDeviceName);
                // Clearing the name makes a repeated StopSimulation call do nothing.
                _simulatorDeviceName = null;
            }
        }
    }
}
