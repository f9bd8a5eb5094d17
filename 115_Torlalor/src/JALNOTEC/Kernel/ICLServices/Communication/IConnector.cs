using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.JALNOTEC.Kernel.ICLServices.Communication
{
    /// <summary>
    /// Connects, serves and disconnects the ECUs of each connection; every call names the
    /// connection by the id the caller gave it at Connect.
    /// </summary>
    public interface IConnector
    {
        /// <summary>
        /// True for a connector with no physical link (images); its connections need no
        /// disconnect.
        /// </summary>
        bool IsOfflineConnector { get; }

        /// <summary>
        /// Connects and returns the properties of the ECUs found, or null when no communication
        /// library serves the configuration's connection type.
        /// </summary>
        ISystemProperties Connect(IConnectionConfiguration configuration, int connectionId);

        void DisconnectConnection(int connectionId, bool forceDisconnect);

        void OpenSession(int connectionId, int sourceAddress, ISessionInfo sessionInfo);

        void PingECU(int connectionId, int sourceAddress);

        void RemoveModules(IList<int> sourceAddresses, int connectionId);

        string GetFirmwareVersion(int connectionId);

        /// <summary>
        /// Queued requests wait from SuspendCommunication until ResumeCommunication.
        /// </summary>
        void SuspendCommunication(int connectionId);

        void ResumeCommunication(int connectionId);

        IReader GetReader(int connectionId);

        IWriter GetWriter(int connectionId);
    }
}
