/*
 * Implements ISystemConnector on top of two injected services: an ECM services object that builds
 * and sends control messages and detects systems, and an IConnections collection that holds the
 * connections. Connect sends a "Connect" control message that carries the configuration as XML. It
 * then adds a physical connection to the collection, tracks that connection in a status table
 * until it reports DISCONNECTED, and notifies subscribers. ConnectSystem and ConnectSystems hand
 * the work to the ECM services detection call instead. The IConnections members forward reads to
 * the wrapped collection, while most members that would change it only assert in debug builds, and
 * IsReadOnly returns true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Diagnostics;
using Torlalor.INSITE.MessageLogger;
using System.Collections;
using System.Windows.Forms;
using Torlalor.INSITE.Kernel.ECMServicesAPI.Serializer;



namespace Torlalor.INSITE.Kernel.ECMServices
{
    internal partial class SystemConnector : ISystemConnector
    {
        /// <summary>
        /// Used to create and send the connect message and to detect systems; Connect also takes
        /// its loop-timer callback from here.
        /// </summary>
        IECMServices _ecmServicesPreGTIS = null;
        IConnections _connections = null;
        /// <summary>
        /// Keyed by connection object. Connect adds each entry as (false, null, protocol), and the
        /// status handler drops the entry when that connection reports DISCONNECTED.
        /// </summary>
        Dictionary<IConnection, Tuple<bool, IConnections, ConnectionProtocol>> _connectionStatusTable = new Dictionary<IConnection, Tuple<bool, IConnections, ConnectionProtocol>>();

        /// <summary>
        /// This action is used for the when a new connection is established
        /// This action allows all subscribers to be notified that a new connection was established
        /// It is used in SystemConnector.Connect 
        /// </summary>
        public event Action<IConnection> OnNewConnectionEstablished;
           
        /// <summary>
        /// Stays null until the first Connect has run, so the first call invokes nothing; every
        /// later Connect invokes it with the connection it just added.
        /// </summary>
        Action<IConnection> lastConnectToR4Event = null;
        /// <summary>
        /// Starts at -1 and is only read through ActiveConnectionId.
        /// </summary>
        int activeConnectionId = -1;

        public SystemConnector(IECMServices ecmServicesPreGTIS, IConnections connections)
        {
            _ecmServicesPreGTIS = ecmServicesPreGTIS;
            _connections = connections;
        }

        public GTISLevel GTISLevel 
        {
            get
            {
                // Reads the level from whatever connection the collection returns for
                // ActiveConnectionId.
                return _connections.Get(ActiveConnectionId).GTISLevel;
            }

            private set { }
        }

        public int ActiveConnectionId
        {
            get
            {
                return activeConnectionId;
            }

            private set { }
        }

        public GTISLevel GetConnectionGTISLevel(int connectionId)
        {
            return _connections.Get(connectionId).GTISLevel;
        }

        public IConnection ConnectSystem(ISystem system, IConnectionConfiguration connectionConfiguration)
        {
            // Wraps the single system in a systems collection so it goes through the same
            // detection path as ConnectSystems.
            IConnection connection = ConnectSystems(GetSystemsFromSystem(system), connectionConfiguration);
            
            return connection;
        }

        public IConnection Connect(IConnectionConfiguration connectionConfiguration)
        {
            var connectMessage = _ecmServicesPreGTIS.CreateMessage();

            IMessageProperty producerProperty = connectMessage.Properties.Add();
            producerProperty.Name = "Producer";
            producerProperty.Value = ProducerMessagingName;

            IMessageProperty consumerProperty = connectMessage.Properties.Add();
            consumerProperty.Name = "Consumer";
            consumerProperty.Value = ConsumerMessagingName;

            // Only physical configurations carry an address; any other configuration is sent with
            // address 0.
            int connectionAddress = 0x00;
            if (connectionConfiguration is IPhysicalConnectionConfiguration)
            {
                connectionAddress = ((IPhysicalConnectionConfiguration)connectionConfiguration).Address;
            }

            IMessageProperty addressProperty = connectMessage.Properties.Add();
            addressProperty.Name = "Address";
            addressProperty.Value = connectionAddress.ToString();

            IMessageProperty controlMessageProperty = connectMessage.Properties.Add();
            controlMessageProperty.Name = "Control";
            controlMessageProperty.Value = "Connect";

            IMessageProperty connectionConfigurationProperty = connectMessage.Properties.Add();
            connectionConfigurationProperty.Name = "ConnectionConfiguration";
            StringBuilder ccXMLString = new StringBuilder();
            XmlSerializer ccXMLSerializer = new XmlSerializer(typeof(SerializableConnectionConfiguration));
            using (StringWriter ccStringWriter = new StringWriter())
            {
                // Setting NewLine to a space keeps the serialized XML on one line, so the property
                // value contains no line breaks.
                ccStringWriter.NewLine = " ";
                ccXMLSerializer.Serialize(ccStringWriter, new SerializableConnectionConfiguration(connectionConfiguration));
                ccXMLString.Append(ccStringWriter.ToString());
                connectionConfigurationProperty.Value = ccXMLString.ToString();
            }

            // The message goes out before the connection is added locally, so the callback and
            // subscribers below get a connection whose request has already been sent.
            _ecmServicesPreGTIS.SystemMessageUtil.SendMessage(connectMessage);

            IConnection newConnection = _connections.Add(ConnectionType.Physical, connectionConfiguration.VisibleConnection);
            newConnection.StatusChanged += new ConnectionsStatusChanged(OnConnectionStatusChangeEventHandler);
            // Dictionary.Add throws ArgumentException if this connection object is already a key
            // in the table.
            _connectionStatusTable.Add(newConnection, new Tuple<bool, IConnections, ConnectionProtocol>(false, null, connectionConfiguration.ConnectionProtocol));

            // Example: on the first Connect the field is null and nothing runs. On the second
            // Connect, StartLoopTimerAfterR3Disconnect runs with the second connection.
            if (lastConnectToR4Event != null)
            {
                lastConnectToR4Event(newConnection);
            }

            lastConnectToR4Event = _ecmServicesPreGTIS.StartLoopTimerAfterR3Disconnect;

            // The null check skips the call when the event has no subscribers.
            if (OnNewConnectionEstablished != null)
            {
                OnNewConnectionEstablished(newConnection);
            }

            return newConnection;
        }

        /// <summary>
        /// Reacts only to DISCONNECTED. The ContainsKey check means a repeated disconnect report,
        /// or one for a connection not added by Connect, changes nothing.
        /// </summary>
        void OnConnectionStatusChangeEventHandler(object sender, ConnectionStatusEventArgs statusEvent)
        {
            if (statusEvent.Status == ConnectionStatus.DISCONNECTED)
            {
                if (_connectionStatusTable.ContainsKey(statusEvent.Connection))
                {
                    _connectionStatusTable.Remove(statusEvent.Connection);
                }
            }
        }

        public IConnection ConnectSystems(ISystems systems, IConnectionConfiguration connectionConfig)
        {
            // Detection and connection setup both happen inside the ECM services call. The result
            // is returned as is and is not added to the status table.
            IConnection newConnection = _ecmServicesPreGTIS.DetectAndConnect(systems, connectionConfig);
            return newConnection;
        }

        public IConnection GetConnection(int connectionId)
        {
            return _connections.Get(connectionId);
        }

        public void RemoveConnection(int connectionId)
        {
            // Ids for which Get returns null are ignored. This method does not remove the
            // connection from the collection itself.
            IConnection preDisconnectConnection = _connections.Get(connectionId);
            if (preDisconnectConnection != null)
            {
                SetupForIdleMessagesOnR4Event(connectionId);
            }        
        }

        private void OnConnectionIsEstablished(IConnection o)
        {
            
        }

        /// <summary>
        /// Returns the highest level among visible connections that use protocol s and contain
        /// system o, and never returns less than GTIS45. Example: if no connection matches, or all
        /// matching ones are at GTIS45 or lower, the result stays GTIS45.
        /// </summary>
        private GTISLevel GetHighestConnectionGTISLevelForConnectionProtocol(ISystem o, ConnectionProtocol s)
        {
            GTISLevel HighestGTISLevel = GTISLevel.GTIS45;

            // go through all the visible connections
            // If the System is the same AND protocols are the same
            // then check the current GTIS Level (should be the highest one after connect is completed) 
            // if the system DOSEN'T match then ignore that connection 

            foreach (IConnection connection in _connections)
            {


                if ((connection.Visible) && (connection.PhysicalConnection.ConnectionProtocol == s) && (connection.Systems.GetSystem(o.SystemID) != null))
                {
                    if (connection.GTISLevel > HighestGTISLevel)
                    {
                        HighestGTISLevel = connection.GTISLevel;
                        
                    }

                }

            }

            return HighestGTISLevel;
        }
        

        #region IConnections Implementation

        /// <summary>
        /// Each mutating member of this interface only asserts in debug builds. In release builds
        /// these members return null or false, or do nothing.
        /// </summary>
        public IConnection Add(ConnectionType connectionType, bool isVisibleConnection)
        {
            Debug.Assert(false);
            return null;
        }

        public IConnection AddConnectionForSystem(ISystem detectedSystem)
        {
            Debug.Assert(false);
            return null;
        }

        public int Count
        {
            get 
            {
                return _connections.Count;
            }
        }

        public ISystems Detect(IPhysicalConnectionConfiguration connectionConfiguration)
        {
            Debug.Assert(false);
            return null;
        }

        public IConnection Get(int connectionId)
        {
            return _connections.Get(connectionId);
        }

        public void Remove(int connectionId)
        {
            Debug.Assert(false);
        }

        public int IndexOf(IConnection item)
        {
            return _connections.IndexOf(item);
        }

        public void Insert(int index, IConnection item)
        {
            Debug.Assert(false);
        }

        public void RemoveAt(int index)
        {
            Debug.Assert(false);
        }

        /// <summary>
        /// The getter reads from the wrapped collection, and the setter writes straight into it.
        /// </summary>
        public IConnection this[int index]
        {
            get 
            {
                return _connections[index];
            }

            set 
            {
                _connections[index] = value;
            }
        }

        public void Add(IConnection item)
        {
            Debug.Assert(false);
        }

        public void Clear()
        {
            Debug.Assert(false);
        }

        public bool Contains(IConnection item)
        {
            return  _connections.Contains(item);
        }

        public void CopyTo(IConnection[] array, int arrayIndex)
        {
            _connections.CopyTo(array, arrayIndex);
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(IConnection item)
        {
            Debug.Assert(false);
            return false;
        }

        /// <summary>
        /// Enumeration, Count, Contains, IndexOf and CopyTo all read the wrapped collection
        /// directly, so they include the connections that Connect adds.
        /// </summary>
        public IEnumerator<IConnection> GetEnumerator()
        {
            return _connections.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _connections.GetEnumerator();
        }

        #endregion
		
        
    }
}
