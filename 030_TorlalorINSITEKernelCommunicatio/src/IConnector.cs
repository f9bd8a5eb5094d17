/*
 * Declares the contract for managing device connections, where every operation after connecting is
 * keyed by an integer connection id that the caller supplies to Connect or ConnectSystem. A caller
 * can detect and identify devices from a connection configuration and connect. It can then fetch a
 * reader, writer and operator for that connection id to read, write and execute operations.
 * Broadcast monitoring, suspension and connection properties are also handled per id, and
 * ModuleLost reports modules that stop answering.
 */
namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    public interface IConnector
    {
        System.Collections.Generic.IList<int> Detect(Torlalor.INSITE.Kernel.ECMServicesAPI.IConnectionConfiguration detectionConfiguration);
        Torlalor.INSITE.Kernel.ECMServicesAPI.IECUProperties IdentifyDevice(Torlalor.INSITE.Kernel.ECMServicesAPI.IConnectionConfiguration detectionConfig, int ecuAddress);
        void Connect(Torlalor.INSITE.Kernel.ECMServicesAPI.IConnectionConfiguration connectionConfiguration, int connectionId);
        /// <summary>
        /// Overload that takes a list of source addresses instead of a configuration; RemoveModules
        /// takes the same pair of arguments.
        /// </summary>
        void Connect(System.Collections.Generic.IList<int> sourceAddresses, int connectionId);
        void OpenBroadcastChannel(int connectionId);
        /// <summary>
        /// Values arrive through the ParameterValueReceived callback rather than a return value;
        /// StopBroadcastMonitoring needs only the connection id.
        /// </summary>
        void StartBroadcastMonitoring(int connectionId, System.Collections.Generic.List<string> parametersForMonitoring, Torlalor.INSITE.Kernel.CommunicationServices.ParameterValueReceived valueReceivedCallback);
        void StopBroadcastMonitoring(int connectionId);
        void PrepareConnection(int connectionId, int sourceAddress);
        void Disconnect(int connectionId);
        void OpenSession(int connectionId, int sourceAddress, Torlalor.INSITE.Kernel.ECMServicesAPI.ISessionInfo sessionInfo);
        string GetFirmwareVersion(int connectionId);
        void SuspendCommunication(int connectionId);
        void ResumeCommunication(int connectionId);
        Torlalor.INSITE.Kernel.ECMServicesCommonTypes.ISystemProperties GetConnectionProperties(int connectionId);
        void SetConnectionProperties(int connectionId, Torlalor.INSITE.Kernel.ECMServicesCommonTypes.ISystemProperties connectionProperties);
        Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionType GetConnectionType(int connectionId);
        void PingECU(int connectionId, int ecuAddress);
        Torlalor.INSITE.Kernel.CommunicationServices.IReader GetReader(int connectionId);
        Torlalor.INSITE.Kernel.CommunicationServices.IWriter GetWriter(int connectionId);
        Torlalor.INSITE.Kernel.CommunicationServices.IOperator GetOperator(int connectionId);
        void RemoveModules(System.Collections.Generic.IList<int> sourceAddresses, int connectionId);

        void ConnectSystem(int connectionId, Torlalor.INSITE.Kernel.ECMServicesAPI.IConnectionConfiguration configuration, Torlalor.INSITE.Kernel.ECMServicesAPI.ISystem system);

        /// <summary>
        /// Raised with a connection's id and the source address of a module that no longer answers
        /// on it.
        /// </summary>
        event System.Action<int, int> ModuleLost;
    }
}
