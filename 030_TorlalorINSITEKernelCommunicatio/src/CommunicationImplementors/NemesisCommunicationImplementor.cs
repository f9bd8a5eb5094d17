namespace Torlalor.INSITE.Kernel.CommunicationServices.CommunicationImplementors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using Torlalor.INSITE.Kernel.CommunicationServices.Common;
    using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
    using ECMServicesAPI;
    using MessageLogger;
    using NemesisFacade;

    /// <summary>
    /// This Class implements the ICommunicationImplementor Interface for the Nemesis server.
    /// </summary>
    internal class NemesisCommunicationImplementor : CommunicationImplementor
    {
        #region Fields
        /// <summary>
        /// SSS Enabled member
        /// </summary>
        private bool isSSSEnabled = false;

        /// <summary>
        /// The RP1210 client of each connection's broadcast channel.
        /// </summary>
        private readonly Dictionary<int, short> broadcastClients = new Dictionary<int, short>();
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="NemesisCommunicationImplementor"/> class.
        /// </summary>
        public NemesisCommunicationImplementor()
        {
            // The setting is read once, at construction. A change to Config.Default.SSSEnabled
            // after this point does not reach this instance or the shared handler.
            if (Config.Default.SSSEnabled)
            {
                // Kept per instance; it mirrors the static flag only at the time this instance was
                // built.
                this.isSSSEnabled = true;
                // This static flag is only ever set to true here, never cleared. Once one instance
                // is built with the setting on, it stays on for the shared handler, even if a
                // later instance is built after the setting changes.
                SharedCommunicationsHandler.SSSEnabled = true;
            }
            // A simulated ECM that stops is a module lost to the kernel's connector.
            SharedCommunicationsHandler.Instance.ConnectionLost += (connectionId, sourceAddress) => CommunicationLibraryManager.Manager.Connector?.ReportModuleLost(connectionId, sourceAddress);
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Connection entry point; opens the connection to the simulated ECMs through the shared
        /// handler.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="configuration">The connection configuration.</param>
        /// <returns>The properties of the simulated ECMs, one per ECM.</returns>
        public override Torlalor.INSITE.Kernel.ECMServicesCommonTypes.ISystemProperties Connect(int connectionId, Torlalor.INSITE.Kernel.ECMServicesAPI.IConnectionConfiguration configuration)
        {
            // The handler throws when no simulated ECM is running.
            return SharedCommunicationsHandler.Instance.Connect(connectionId);
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId"></param>
        /// <param name="sourceAddress"></param>
        public override void PrepareConnection(int connectionId, int sourceAddress)
        {
        }

        /// <summary>
        /// Closes the connection to the simulated ECMs, and its broadcast channel.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        public override void Disconnect(int connectionId)
        {
            StopBroadcastMonitoring(connectionId);
            SharedCommunicationsHandler.Instance.Disconnect(connectionId);
        }

        /// <summary>
        /// An empty read: throws when no simulated ECM answers at the source address.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress">source address for the module</param>
        /// <param name="protocol">protocol currently being used for communications</param>
        public override void PingECU(int connectionId, int sourceAddress, Protocol protocol)
        {
            IEnumerable<object> unreadParameters;
            SharedCommunicationsHandler.Instance.GetParameterValues(connectionId, sourceAddress, protocol, new object[0], out unreadParameters);
        }

        /// <summary>
        /// Gets one parameter value, through GetParameterValues
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress"> module sourceaddress</param>
        /// <param name="protocol"> active running protocol</param>
        /// <param name="parameter">the Ios Name or SPN</param>
        /// <returns>The value; an unread one carries its error in ReadStatus.</returns>
        public override IParameterValue GetParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter)
        {
            IEnumerable<object> unreadParameters;
            return GetParameterValues(connectionId, sourceAddress, protocol, new[] { parameter }, out unreadParameters).FirstOrDefault();
        }

        /// <summary>
        /// Sets one parameter value, through SetParameterValues; throws when it is not written
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress"> module sourceaddress</param>
        /// <param name="protocol"> active running protocol</param>
        /// <param name="parameter">the Ios Name or SPN</param>
        /// <param name="value">the value to set</param>
        public override void SetParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value)
        {
            IEnumerable<object> unwrittenParameters;
            SetParameterValues(connectionId, sourceAddress, protocol, new Dictionary<object, object> { { parameter, value } }, out unwrittenParameters);
            if (unwrittenParameters.Any())
            {
                throw new ECMServicesException(ECMServicesErrorCodes.ErrorFromECU,
                    string.Format(ResourceStrings.ParameterNotWritten, sourceAddress, value, parameter));
            }
        }

        /// <summary>
        /// Gets a set of  parameter values from Nemesis server by making use of NemesisFacade
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress">module sourceaddress</param>
        /// <param name="protocol">active running protocol</param>
        /// <param name="parameters">the list of Ios Names or SPNs</param>
        /// <param name="unreadParameters">The list of unreadable parameters</param>
        /// <returns>the set of parameter values queried from ECU</returns>
        public override IParameterValues GetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IEnumerable<object> parameters, out IEnumerable<object> unreadParameters)
        {
            // Delegates directly to the single shared handler instance, so reads for every
            // connectionId go through one object. The unreadParameters value and the returned
            // values, including null or empty results, are exactly what the shared handler
            // produces; nothing is filtered or checked here.
            return SharedCommunicationsHandler.Instance.GetParameterValues(connectionId, sourceAddress, protocol, parameters, out unreadParameters);
        }

        /// <summary>
        /// Sets a set of parameter values to Nemesis server by making use of NemesisFacade
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress">module sourceaddress</param>
        /// <param name="protocol">active running protocol</param>
        /// <param name="paramValues">the list of Ios Names or SPNs with  ios Names or SPNs values</param>
        /// <param name="unwrittenParameters">The list of unwritable parameters</param>
        public override void SetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IDictionary<object, object> paramValues, out IEnumerable<object> unwrittenParameters)
        {
            // Writes pass through unchanged; unwrittenParameters is whatever the shared handler
            // reports. Null or empty paramValues handling is left to the handler.
            SharedCommunicationsHandler.Instance.SetParameterValues(connectionId, sourceAddress, protocol, paramValues, out unwrittenParameters);
        }

        /// <summary>
        /// Execute a Test - operation
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress">module sourceaddress</param>
        /// <param name="protocol">active running protocol</param>
        /// <param name="operationName">testName</param>
        /// <param name="inArgs">set of input arguments</param>
        /// <param name="outArgs">set of out args</param>
        /// <returns>returns status</returns>
        public override int ExecuteOperation(int connectionId, int sourceAddress, Protocol protocol, string operationName, IDictionary<object, object> inArgs, out IParameterValues outArgs)
        {
            // The shared handler returns the output arguments directly, and they are placed in
            // outArgs. An operation the ECM refuses throws, so a return is a success (0).
            outArgs = SharedCommunicationsHandler.Instance.ExecuteOperation(connectionId, sourceAddress, protocol, operationName, inArgs);
            return 0;
        }

        /// <summary>
        /// Reads the array: the ECM's name table of the array's id.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress"> module sourceaddress</param>
        /// <param name="protocol"> active running protocol</param>
        /// <param name="arrayId">array id of the parameter to be fetched</param>
        /// <returns>The array, its elements as children.</returns>
        public override IParameterValue GetArrayValue(int connectionId, int sourceAddress, Protocol protocol, int arrayId)
        {
            return ReadArray(connectionId, sourceAddress, protocol, arrayId);
        }

        /// <summary>
        /// Writes a field of the parameter: the element of its array at the field's index.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress"> module sourceaddress</param>
        /// <param name="protocol"> active running protocol</param>
        /// <param name="parameter">The primary parameter</param>
        /// <param name="fieldParameter">parameter to be read from bit field</param>
        /// <param name="value">paramter and parameter to be set from bit field</param>
        public override void SetFieldParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object fieldParameter, object value)
        {
            SetArrayValueByIndex(connectionId, sourceAddress, protocol, parameter, value, Convert.ToInt32(fieldParameter, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="sourceAddress"> list of module source addresses to remove</param>
        /// <param name="connectionId"> the source connectionId</param>
        public override void RemoveModules(IList<int> sourceAddress, int connectionId)
        {
        }

        /// <summary>
        /// Writes the array's element at the index; throws when the ECM does not take it.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress"> module sourceaddress</param>
        /// <param name="protocol"> active running protocol</param>
        /// <param name="parameter">The primary parameter</param>
        /// <param name="value">paramter and parameter value to be set</param>
        /// <param name="index">paramter array index to be set</param>
        public override void SetArrayValueByIndex(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value, int index)
        {
            SetParameterValue(connectionId, sourceAddress, protocol, ElementId(parameter, index), value);
        }

        /// <summary>
        /// Connects the detected system on a connection Connect opened: each of its ECUs must still
        /// answer.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="configuration">The connection configuration.</param>
        /// <param name="system">The detected system</param>
        public override void Connect(int connectionId, IConnectionConfiguration configuration, ISystem system)
        {
            foreach (ITorlalorECU ecu in system.TorlalorECUs)
            {
                PingECU(connectionId, ecu.SourceAddress, CommunicationLibraryManager.Manager.GetProtocol(configuration.ConnectionType));
            }
        }

        /// <summary>
        /// Opens the connection's broadcast channel: a J1939 client of the RP1210 mock server the
        /// simulated ECMs broadcast on.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="connConfig">connectionConfiguration for the communications session</param>
        public override void OpenJ1939BroadcastConnection(int connectionId, IConnectionConfiguration connConfig)
        {
            lock (broadcastClients)
            {
                if (broadcastClients.ContainsKey(connectionId))
                    return;
                short client = Nemesis.RP1210MockServerFactory.Instance.ClientConnect(0, Encoding.ASCII.GetBytes("J1939"), null, 0, 0, 0);
                if (client > 127)
                    throw new ECMServicesException(ECMServicesErrorCodes.DatalinkError, Nemesis.RP1210MockServerFactory.Instance.GetErrorMsg(client));
                broadcastClients[connectionId] = client;
            }
        }

        /// <summary>
        /// Gets a text for the given connection; none is available.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <returns>Always null.</returns>
        private string FormatConnection(int connectionId)
        {
            // Returns null for every connectionId, so any text built from it will lack the
            // connection.
            return null;
        }

        /// <summary>
        /// Hands each broadcast of a listed parameter to the callback, from a thread of its own,
        /// until StopBroadcastMonitoring: a broadcast is the text NAME=VALUE. The broadcast channel
        /// must be open.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="parameters">parameters list to monitor the value changes </param>
        /// <param name="paramValueReceivedCallback">To receive parameter value from the monitoring thread </param>
        public override void StartBroadcastMonitoring(int connectionId, List<string> parameters, ParameterValueReceived paramValueReceivedCallback)
        {
            short client;
            lock (broadcastClients)
            {
                if (!broadcastClients.TryGetValue(connectionId, out client))
                    throw new ECMServicesException(ECMServicesErrorCodes.ConnectionNotActive, string.Format(ResourceStrings.ConnectionNotOpen, connectionId));
            }
            var listener = new Thread(() =>
            {
                byte[] message;
                // The read ends (129) once the channel is closed.
                while (Nemesis.RP1210MockServerFactory.Instance.ReadMessage(client, out message, short.MaxValue, true) != 129)
                {
                    string[] broadcast = (null == message) ? new string[0] : Encoding.ASCII.GetString(message, 4, message.Length - 4).Split(new[] { '=' }, 2);
                    if (broadcast.Length == 2 && parameters.Contains(broadcast[0]))
                    {
                        try
                        {
                            paramValueReceivedCallback(broadcast[0], new ParameterValue(broadcast[0], broadcast[1], ParameterValueType.String));
                        }
                        catch (Exception ex)
                        {
                            MessageLog.Instance.WriteMessage(ExceptionFormatter.FormatString(ResourceStrings.BroadcastCallbackFailed, ex), MessageType.ERR);
                        }
                    }
                }
            });
            listener.IsBackground = true;
            listener.Start();
        }

        /// <summary>
        /// Ends the broadcast monitoring and closes the broadcast channel.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        public override void StopBroadcastMonitoring(int connectionId)
        {
            short client;
            lock (broadcastClients)
            {
                if (!broadcastClients.TryGetValue(connectionId, out client))
                    return;
                broadcastClients.Remove(connectionId);
            }
            Nemesis.RP1210MockServerFactory.Instance.ClientDisconnect(client);
        }

        /// <summary>
        /// Reads DM30 messages from the ECM.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress">source address for the module</param>
        /// <param name="protocol">protocol currently being used for communications</param>
        /// <param name="parameter">The Spn parameter</param>
        /// <param name="spnData">List of Spn data</param>
        /// <returns>The messages.</returns>
        public override List<string> GetDM30MessageValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, List<KeyValuePair<int, int>> spnData)
        {
            return ReadDM30Messages(connectionId, sourceAddress, protocol, parameter, spnData);
        }

        /// <summary>
        /// Reads a data plate item: the ECM's parameter of that id.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress"> module sourceaddress</param>
        /// <param name="protocol"> active running protocol</param>
        /// <param name="dataPlateItem">the Ios Name or SPN</param>
        /// <returns>The value; an item the ECM does not have carries its error in ReadStatus.</returns>
        public override IParameterValue GetDataPlateParameterValue(int connectionId, int sourceAddress, Protocol protocol, int dataPlateItem)
        {
            return GetParameterValue(connectionId, sourceAddress, protocol, dataPlateItem);
        }

        /// <summary>
        /// Reads the table of zParameter from the ECM (its array, row by row).
        /// </summary>
        /// <param name="connectionId">Unique connectionId for the communications session</param>
        /// <param name="sourceAddress">Unique address for each module attached to the vehicle network</param>
        /// <param name="protocol">Required to abstract the specific values from individual protocols. For example, GetParameter.J1587 or GetParameter.J1939</param>
        /// <param name="zParameter">Parameter whose values are read off the X-Y table</param>
        /// <param name="tableName">Name of the Table that the data for the given parameter appears in</param>
        /// <param name="xElementCount">Number of columns in the data table</param>
        /// <param name="yElementCount">Number of rows in the data table</param>
        /// <returns>The values, xElementCount by yElementCount.</returns>
        public override IParameterValue[,] Get2DParameterValue(int connectionId, int sourceAddress, Protocol protocol, object zParameter,string tableName,short xElementCount, short yElementCount)
        {
            return ReadTable(connectionId, sourceAddress, protocol, zParameter, xElementCount, yElementCount);
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="cbfToParam">Dictonory Value contains CBF and Parameter mapping</param>
        public override void SetCBFForParameter(KeyValuePair<string, string> cbfToParam)
        {
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        public void StartPublicJ1939Simulator()
        {
        }

        #endregion Methods
    }
}
