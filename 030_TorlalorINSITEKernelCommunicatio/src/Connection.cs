using System;
using System.Collections.Generic;

using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;


namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// This class represents the base set of functions and properties which
    /// will be exposed to the application as part of the ECMAccessibility
    /// connection object.
    /// </summary>
    internal class Connection : DisposableObject
    {
        private int _connectionId;

        private IConnectionConfiguration _connectionConfiguration = null;

        private ConnectionType _connectionType;

        private ISystemProperties _systemProperties;

        private ReaderWriter _readerWriter;

        private ISystem _system;


        /// <summary>
        /// Keeps the id and system even for a null configuration, so that kind of connection still
        /// has an identity.
        /// </summary>
        public Connection(int Id, IConnectionConfiguration connectionConfiguration, ISystem system)
        {
            _connectionId = Id;
            _system = system;
            
            // A NullConnectionConfiguration leaves the configuration and reader-writer null and
            // the connection type at its default.
            if (connectionConfiguration is NullConnectionConfiguration) return;

            _connectionConfiguration = connectionConfiguration;
            _connectionType = connectionConfiguration.ConnectionType;
            
            // Created only for a real configuration, and bound to this connection's id.
            _readerWriter = new ReaderWriter(Id);

        }

        /// <summary>
        /// Called when the object is disposed, as required by DisposableObject.
        /// </summary>
        protected override void CleanUp()
        {
            if (null != _readerWriter)
                _readerWriter.Dispose();
        }

        #region Public Properties

        /// <summary>
        /// Get the ID associated with this connection.
        /// </summary>
        public int Id
        {
            get { return _connectionId; }
        }

        /// <summary>
        /// Get the configuration data used to create this connection.
        /// </summary>
        public IConnectionConfiguration ConnectionConfiguration
        {
            get { return _connectionConfiguration; }
        }

        /// <summary>
        /// Get the type of connection required.
        /// The type being used determines the communication
        /// protocol which will be used by this connection.
        /// </summary>
        public ConnectionType ConnectionType
        {
            get { return _connectionType; }
        }

        /// <summary>
        /// Get/Set the properties owned by the ECM.
        /// </summary>
        public ISystemProperties SystemProperties
        {
            get { return _systemProperties; }
            set { _systemProperties = value; }
        }

        /// <summary>
        /// Get the reader interface
        /// </summary>
        public IReader Reader
        {
            get
            {
                return _readerWriter;
            }
        }

        /// <summary>
        /// Get the writer interface
        /// </summary>
        public IWriter Writer
        {
            get
            {
                return _readerWriter;
            }
        }

        /// <summary>
        /// Get the comm operator interface
        /// </summary>
        public IOperator Operator
        {
            get
            {
                return _readerWriter;
            }
        }
        #endregion

        #region Public Functionality

        /// <summary>
        /// Connect to the ECM being accessed by this connection and keep the ECM's properties; a
        /// connection made for a given system then connects that system.
        /// </summary>
        public void Connect()
        {
            _systemProperties = Library.Connect(_connectionId, _connectionConfiguration);
            if (null != _system)
                Library.Connect(_connectionId, _connectionConfiguration, _system);
        }

        /// <summary>
        /// Prepares communication with the module at sourceAddress on this connection.
        /// </summary>
        public void PrepareConnection(int sourceAddress)
        {
            Library.PrepareConnection(_connectionId, sourceAddress);
        }

        /// <summary>
        /// Disconnect the ECM being accessed by this connection.
        /// </summary>
        public void Disconnect()
        {
            Library.Disconnect(_connectionId);
        }

        /// <summary>
        /// Get a new instance of the protocol service which provides the Session
        /// security services for this connection.
        /// </summary>
        public void OpenSession(int sourceAddress, ISessionInfo sessionInfo)
        {
        }

        /// <summary>
        /// Get the Firmware version of the module.
        /// </summary>
        /// <returns>String representing the fw version</returns>
        public string GetFirmwareVersion()
        {
            // The communication libraries report no firmware version.
            return string.Empty;
        }

        /// <summary>
        /// Requests the physical server to suspend active communications with all physical ECMs.
        /// </summary>
        public void SuspendCommunication()
        {
            if (null != _readerWriter)
                _readerWriter.SuspendProcessing();
        }

        /// <summary>
        /// Requests the physical server to resume active communications with all physical ECMs.
        /// Any ECM communication that is attempted while communications are suspended will be queued.
        /// Upon the resuming of communications the queued ECM communication requests will be dispatched.
        /// </summary>
        public void ResumeCommunication()
        {
            if (null != _readerWriter)
                _readerWriter.ResumeProcessing();
        }

        /// <summary>
        /// Opens the channel that must exist before broadcast monitoring can start.
        /// </summary>
        public void OpenBroadcastChannel()
        {
            Library.OpenJ1939BroadcastConnection(_connectionId, _connectionConfiguration);
        }

        /// <summary>
        /// The callback receives each monitored value as it arrives, until StopBroadcastMonitoring
        /// is called.
        /// </summary>
        public void StartBroadcastMonitoring(List<string> parametersForMonitoring, ParameterValueReceived paramValueReceivedCallback)
        {
            Library.StartBroadcastMonitoring(_connectionId, parametersForMonitoring, paramValueReceivedCallback);
        }

        public void StopBroadcastMonitoring()
        {
            Library.StopBroadcastMonitoring(_connectionId);
        }

        /// <summary>
        /// Checks that the module at sourceAddress responds on this connection.
        /// </summary>
        public void PingECU(int sourceAddress)
        {
            Library.PingECU(_connectionId, sourceAddress, CommunicationLibraryManager.Manager.GetProtocol(_connectionType));
        }

        /// <summary>
        /// Takes its own connectionId rather than this connection's id, so a caller can pass a
        /// different one.
        /// </summary>
        public void RemoveModules(IList<int> sourceAddresses, int connectionId)
        {
            Library.RemoveModules(sourceAddresses, connectionId);
        }

        #endregion

        /// <summary>
        /// The communication library of this connection's type.
        /// </summary>
        private CommunicationImplementor Library
        {
            get { return CommunicationLibraryManager.Manager.GetCommunicationLibrary(_connectionType); }
        }

    }
}
