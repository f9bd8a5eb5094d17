using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45
{
    /// <summary>
    /// A connection over a datalink adapter: it connects through the connector (the communication
    /// layer), builds one system from the ECUs found there and opens a session with each, and hands
    /// suspend, resume and the firmware question to the connector. Each connection made gets the next id.
    /// </summary>
    internal abstract class PhysicalConnection : Connection
    {
        private static int _lastConnectionId;
        private List<IECUProperties> _ecuProperties;

        protected PhysicalConnection() : base(Interlocked.Increment(ref _lastConnectionId))
        {
        }

        public override string FirmwareVersion
        {
            get { return _connector.GetFirmwareVersion(_connectionId); }
        }

        /// <summary>
        /// The connector suspends the whole connection, whatever the ECU.
        /// </summary>
        public override void SuspendCommunication(int ecuId)
        {
            _connector.SuspendCommunication(_connectionId);
        }

        public override void SuspendCommunicationSynchronously(int ecuId)
        {
            _connector.SuspendCommunication(_connectionId);
        }

        public override void ResumeCommunication(int ecuId)
        {
            _connector.ResumeCommunication(_connectionId);
        }

        public override IConnection Connect(IConnectionConfiguration connectionConfiguration)
        {
            return Connect(connectionConfiguration, null);
        }

        public override IConnection ConnectSystem(ISystem system, IConnectionConfiguration connectionConfiguration)
        {
            return Connect(connectionConfiguration, Addresses(system).ToList());
        }

        public override IConnection ConnectSystems(ISystems systems, IConnectionConfiguration connectionConfiguration)
        {
            return Connect(connectionConfiguration, systems.SelectMany(Addresses).ToList());
        }

        /// <summary>
        /// Connects with the configuration already given, to the module addresses (IEnumerable of
        /// int) only.
        /// </summary>
        public override void ConnectSystem(object ModuleAddressesInSystem)
        {
            Connect(_connectionConfiguration, ((IEnumerable<int>)ModuleAddressesInSystem).ToList());
        }

        /// <summary>
        /// The ECUs of the system no longer answer on this connection.
        /// </summary>
        public override void Disconnect(bool forceDisconnect, Boolean fireEvent = true)
        {
            base.Disconnect(forceDisconnect, fireEvent);
            foreach (ECU ecu in (_systems ?? new Systems()).SelectMany(system => system.TorlalorECUs).OfType<ECU>())
            {
                ecu.IsConnected = false;
            }
        }

        /// <summary>
        /// The configuration the connector is given for this kind of connection.
        /// </summary>
        protected virtual IConnectionConfiguration LinkConfiguration(IConnectionConfiguration configuration)
        {
            return configuration;
        }

        /// <summary>
        /// One system of Torlalor ECUs, numbered from 1 in the order of their addresses; the first
        /// is the primary ECU.
        /// </summary>
        protected override void BuildSystem()
        {
            if (_ecuProperties == null || _ecuProperties.Count == 0)
            {
                Systems = null;
                return;
            }
            TorlalorECUs ecus = new TorlalorECUs();
            foreach (IECUProperties properties in _ecuProperties)
            {
                ecus.Add(new TorlalorECU(ecus.Count + 1)
                {
                    Name = properties.ECUName,
                    ECUId = properties.ECUId,
                    ECUDetectType = properties.DetectType,
                    GTISLevel = properties.GTISLevel,
                    HierarchyState = properties.HierarchyState,
                    ProductId = properties.ProductId,
                    RunLocation = properties.RunLocation,
                    SourceAddress = properties.SourceAddress,
                    ECMVersion = properties.ECMVersion,
                    ECMPhase = properties.ECMPhase,
                    ECMPartNumber = properties.ECMPartNumber,
                    ECMSerialNumber = properties.ECMSerialNumber,
                    ECMState = properties.ECMState,
                    HarnessKeyECMInstance = properties.HarnessKeyECMInstance,
                    HarnessKeyStatus = properties.HarnessKeyStatus,
                    TorlalorECU = true,
                    Visible = true,
                    IsConnected = true
                });
            }
            Systems = new Systems { new System { Name = ecus[0].Name, TorlalorECUs = ecus, OtherDevices = new ECUs(), PrimaryECUId = ecus[0].Id, Connection = this } };
        }

        private IConnection Connect(IConnectionConfiguration configuration, IList<int> moduleAddresses)
        {
            _connectionConfiguration = configuration;
            ISystemProperties found = _connector.Connect(LinkConfiguration(configuration), _connectionId);
            if (found == null)
            {
                Logger.Log(MessageType.Error, "No communication library serves connection " + _connectionId + " of type " + ConnectionType);
            }
            else if (moduleAddresses != null)
            {
                _connector.RemoveModules(found.Select(ecu => ecu.SourceAddress).Except(moduleAddresses).ToList(), _connectionId);
            }
            _ecuProperties = found == null ? null : found.Where(ecu => moduleAddresses == null || moduleAddresses.Contains(ecu.SourceAddress)).ToList();
            BuildSystem();
            PrepareConnection();
            IsConnected = _systems != null;
            return this;
        }

        private static IEnumerable<int> Addresses(ISystem system)
        {
            return system.TorlalorECUs.Select(ecu => ecu.SourceAddress).Concat((system.OtherDevices ?? new ECUs()).Select(ecu => ecu.SourceAddress));
        }
    }

    /// <summary>J1939 over an RP1210 adapter, through the J1939 pass-through of the connector.</summary>
    internal class J1939Connection : PhysicalConnection
    {
        public override ConnectionType ConnectionType
        {
            get { return ConnectionType.J1939; }
        }

        protected override IConnectionConfiguration LinkConfiguration(IConnectionConfiguration configuration)
        {
            return new J1939PassthruConnectionConfiguration(configuration);
        }
    }

    /// <summary>J1939 over the RP1210 .NET adapter interface (also adaptive and port sharing).</summary>
    internal class RP1210DotNetConnection : J1939Connection
    {
        private RP1210DotNetConnection()
        {
        }

        public static RP1210DotNetConnection CreateInstance()
        {
            return new RP1210DotNetConnection();
        }

        public override ConnectionType ConnectionType
        {
            get { return ConnectionType.RP1210DotNet; }
        }
    }

    /// <summary>Serial GTEC link; the connector has no library for it.</summary>
    internal class GTECConnection : PhysicalConnection
    {
        public override ConnectionType ConnectionType
        {
            get { return ConnectionType.SerialGTEC; }
        }
    }

    /// <summary>Serial ST link; the connector has no library for it.</summary>
    internal class STConnection : PhysicalConnection
    {
        private STConnection()
        {
        }

        public static STConnection CreateInstance()
        {
            return new STConnection();
        }

        public override ConnectionType ConnectionType
        {
            get { return ConnectionType.SerialST; }
        }
    }

    /// <summary>TCP/IP link; the connector has no library for it.</summary>
    internal class TCPIPConnection : PhysicalConnection
    {
        private TCPIPConnection()
        {
        }

        public static TCPIPConnection CreateInstance()
        {
            return new TCPIPConnection();
        }

        public override ConnectionType ConnectionType
        {
            get { return ConnectionType.TCPIP; }
        }
    }
}
