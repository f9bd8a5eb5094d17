namespace Torlalor.INSITE.Kernel.CommunicationServices.CommunicationImplementors
{
    using System.Collections.Generic;
    using System.Linq;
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
        /// Closes the connection to the simulated ECMs.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        public override void Disconnect(int connectionId)
        {
            SharedCommunicationsHandler.Instance.Disconnect(connectionId);
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress">source address for the module</param>
        /// <param name="protocol">protocol currently being used for communications</param>
        public override void PingECU(int connectionId, int sourceAddress, Protocol protocol)
        {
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
            // outArgs. Any exception it throws propagates to the caller.
            outArgs = SharedCommunicationsHandler.Instance.ExecuteOperation(connectionId, sourceAddress, protocol, operationName, inArgs);
            // The status is always 0, whatever the handler did; the operation's result is
            // available only through outArgs.
            return 0;
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress"> module sourceaddress</param>
        /// <param name="protocol"> active running protocol</param>
        /// <param name="arrayId">array id of the parameter to be fetched</param>
        /// <returns>Always null.</returns>
        public override IParameterValue GetArrayValue(int connectionId, int sourceAddress, Protocol protocol, int arrayId)
        {
            // Returns null for every arrayId.
            return null;
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress"> module sourceaddress</param>
        /// <param name="protocol"> active running protocol</param>
        /// <param name="parameter">The primary parameter</param>
        /// <param name="fieldParameter">parameter to be read from bit field</param>
        /// <param name="value">paramter and parameter to be set from bit field</param>
        public override void SetFieldParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object fieldParameter, object value)
        {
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
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress"> module sourceaddress</param>
        /// <param name="protocol"> active running protocol</param>
        /// <param name="parameter">The primary parameter</param>
        /// <param name="value">paramter and parameter value to be set</param>
        /// <param name="index">paramter array index to be set</param>
        public override void SetArrayValueByIndex(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value, int index)
        {
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="configuration">The connection configuration.</param>
        /// <param name="system">NI Vi-serial Communication system</param>
        public override void Connect(int connectionId, IConnectionConfiguration configuration, ISystem system)
        {
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="connConfig">connectionConfiguration for the communications session</param>
        public override void OpenJ1939BroadcastConnection(int connectionId, IConnectionConfiguration connConfig)
        {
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
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="parameters">parameters list to monitor the value changes </param>
        /// <param name="paramValueReceivedCallback">To receive parameter value from the monitoring thread </param>
        public override void StartBroadcastMonitoring(int connectionId, List<string> parameters, ParameterValueReceived paramValueReceivedCallback)
        {
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        public override void StopBroadcastMonitoring(int connectionId)
        {
        }

        /// <summary>
        /// Placeholder method to receive  DM 30 message
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress">source address for the module</param>
        /// <param name="protocol">protocol currently being used for communications</param>
        /// <param name="parameter">The Spn parameter</param>
        /// <param name="spnData">List of Spn data</param>
        /// <returns>Always null.</returns>
        public override List<string> GetDM30MessageValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, List<KeyValuePair<int, int>> spnData)
        {
            // Returns null, not an empty list; spnData is left untouched.
            return null;
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress"> module sourceaddress</param>
        /// <param name="protocol"> active running protocol</param>
        /// <param name="dataPlateItem">the Ios Name or SPN</param>
        /// <returns>Always null.</returns>
        public override IParameterValue GetDataPlateParameterValue(int connectionId, int sourceAddress, Protocol protocol, int dataPlateItem)
        {
            // Returns null for every dataPlateItem.
            return null;
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">Unique connectionId for the communications session</param>
        /// <param name="sourceAddress">Unique address for each module attached to the vehicle network</param>
        /// <param name="protocol">Required to abstract the specific values from individual protocols. For example, GetParameter.J1587 or GetParameter.J1939</param>
        /// <param name="zParameter">Parameter whose values are read off the X-Y table</param>
        /// <param name="tableName">Name of the Table that the data for the given parameter appears in</param>
        /// <param name="xElementCount">Number of columns in the data table</param>
        /// <param name="yElementCount">Number of rows in the data table</param>
        /// <returns>Always null.</returns>
        public override IParameterValue[,] Get2DParameterValue(int connectionId, int sourceAddress, Protocol protocol, object zParameter,string tableName,short xElementCount, short yElementCount)
        {
            // Returns null; the table name and element counts are not examined.
            return null;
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
