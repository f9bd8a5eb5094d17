/*
 * What a caller can do with one connection: read its type, settings, systems and status, and
 * follow status changes through either of two events. It can also register a disconnect callback
 * and later remove it with the returned cookie, disconnect, and suspend or resume communication
 * with each ECU by id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>An open connection to the ECUs of one vehicle network, a simulator or an image.</summary>
    [ComVisible(true)]
    public interface IConnection
    {
        event EventHandler<ConnectionStatusEventArgs> ConnectionStatusChanged;

        event ConnectionStatusChangedDelegate OnConnectionStatusChanged;

        ConnectionType ConnectionType { get; }

        IConnectionConfiguration ConnectionConfiguration { get; }

        int ConnectionId { get; }

        bool IsConnected { get; }

        string Name { get; set; }

        ISystems Systems { get; }

        string FirmwareVersion { get; }

        GTISLevel GTISLevel { get; }

        int RegisterDisconnectCallback(IDisconnectCallback callback);

        void UnregisterDisconnectCallback(int cookie);

        bool CanDisconnect { get; }

        /// <summary>
        /// fireEvent defaults to true when a caller passes only forceDisconnect.
        /// </summary>
        void Disconnect(bool forceDisconnect, bool fireEvent = true);

        void Reinitialize();

        void ResumeCommunication(int ecuId);

        void SuspendCommunication(int ecuId);

        void SuspendCommunicationSynchronously(int ecuId);

        void Remove(int connectionId);
    }
}
