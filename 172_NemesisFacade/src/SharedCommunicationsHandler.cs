using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NemesisCore;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using ECUProperties = Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ECUProperties;

namespace NemesisFacade
{
    /// <summary>
    /// Carries the kernel's reads, writes and operations to the simulated ECMs that the Nemesis
    /// core runs in this process, as requests through its connection manager. A simulated ECM is
    /// found by its source address; parameters are given by name or by id. The handler starts no
    /// simulator: with none running at an address, a call for it fails.
    /// </summary>
    public sealed class SharedCommunicationsHandler
    {
        private static readonly SharedCommunicationsHandler instance = new SharedCommunicationsHandler();

        private readonly object syncObj = new object();

        /// <summary>The open simulator connections.</summary>
        private readonly HashSet<int> connections = new HashSet<int>();

        private SharedCommunicationsHandler()
        {
            ConnectionManager.Instance.SimulatorStopped += OnSimulatorStopped;
        }

        /// <summary>
        /// Raised with an open connection's id and a source address when the simulated ECM there
        /// stops.
        /// </summary>
        public event Action<int, int> ConnectionLost;

        public static SharedCommunicationsHandler Instance
        {
            get { return instance; }
        }

        /// <summary>Set when the communication library is configured for SSS.</summary>
        public static bool SSSEnabled { get; set; }

        /// <summary>
        /// Opens the connection and returns the properties of the simulated ECMs that run, one
        /// IECUProperties each.
        /// </summary>
        public ISystemProperties Connect(int connectionId)
        {
            List<uint> addresses = ConnectionManager.Instance.GetRunningDeviceAddresses();
            if (addresses.Count == 0)
            {
                throw new ECMServicesException(ECMServicesErrorCodes.NoDevicesDetected,
                    "No simulated ECM is running: start the Nemesis simulator before opening a simulator connection.");
            }

            var systemProperties = new SystemProperties(connectionId);
            foreach (uint address in addresses)
            {
                systemProperties.Add(new ECUProperties { SourceAddress = (int)address, HierarchyState = ECUHierarchy.Standalone });
            }

            lock (syncObj)
            {
                connections.Add(connectionId);
            }
            return systemProperties;
        }

        public void Disconnect(int connectionId)
        {
            lock (syncObj)
            {
                connections.Remove(connectionId);
            }
        }

        /// <summary>
        /// Reads the parameters in one request. A parameter the ECM does not know comes back with
        /// its ReadStatus set and is listed in unreadParameters.
        /// </summary>
        public IParameterValues GetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IEnumerable<object> parameters, out IEnumerable<object> unreadParameters)
        {
            int simId = FindSimulator(connectionId, sourceAddress);
            DataManager dataManager = ConnectionManager.Instance.GetDataManager(simId);

            List<KeyValuePair<object, uint?>> ids = parameters.Select(parameter => new KeyValuePair<object, uint?>(parameter, ResolveId(dataManager, parameter))).ToList();
            var answer = new CallbackData(CallbackData.RequestTypes.Read, ids.Where(id => id.Value.HasValue).Select(id => id.Value.Value).Distinct().ToList(), null);
            if (answer.IdList.Count > 0)
            {
                answer = Send(simId, answer);
            }

            var values = new ParameterValues();
            var unread = new List<object>();
            foreach (KeyValuePair<object, uint?> id in ids)
            {
                string value;
                if (id.Value.HasValue && answer.Values.TryGetValue(id.Value.Value, out value))
                {
                    values.Add(new ParameterValue(id.Key, value, ValueType(dataManager, id.Value.Value)));
                }
                else
                {
                    ECMServicesErrorCodes status = MapError(answer);
                    values.Add(new ParameterValue(id.Key, null, ParameterValueType.Unknown,
                        status == ECMServicesErrorCodes.NoError ? ECMServicesErrorCodes.ErrorFromECU : status));
                    unread.Add(id.Key);
                }
            }

            unreadParameters = unread;
            return values;
        }

        /// <summary>
        /// Writes each parameter in a request of its own; a value the ECM refuses (unknown
        /// parameter, value it cannot take) is listed in unwrittenParameters. An ENUM's value may
        /// be its PCL value, the index of its text.
        /// </summary>
        public void SetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IDictionary<object, object> paramValues, out IEnumerable<object> unwrittenParameters)
        {
            int simId = FindSimulator(connectionId, sourceAddress);
            DataManager dataManager = ConnectionManager.Instance.GetDataManager(simId);

            var unwritten = new List<object>();
            foreach (KeyValuePair<object, object> paramValue in paramValues)
            {
                uint? id = ResolveId(dataManager, paramValue.Key);
                if (id.HasValue)
                {
                    var request = new CallbackData(CallbackData.RequestTypes.Write, new List<uint> { id.Value }, null);
                    request.Values[id.Value] = ValueText(dataManager, id.Value, paramValue.Value);
                    if (MapError(Send(simId, request)) == ECMServicesErrorCodes.NoError)
                    {
                        continue;
                    }
                }
                unwritten.Add(paramValue.Key);
            }

            unwrittenParameters = unwritten;
        }

        /// <summary>
        /// Runs the operation as a control request carrying the input arguments, and returns the
        /// values of the answer (the operation's outputs); an operation the ECM refuses throws.
        /// </summary>
        public IParameterValues ExecuteOperation(int connectionId, int sourceAddress, Protocol protocol, string operationName, IDictionary<object, object> inArgs)
        {
            int simId = FindSimulator(connectionId, sourceAddress);
            DataManager dataManager = ConnectionManager.Instance.GetDataManager(simId);

            var request = new CallbackData(CallbackData.RequestTypes.Control, new List<uint>(), operationName);
            var arguments = new Dictionary<uint, object>();
            foreach (KeyValuePair<object, object> inArg in inArgs ?? new Dictionary<object, object>())
            {
                uint? id = ResolveId(dataManager, inArg.Key);
                if (!id.HasValue)
                {
                    throw new ECMServicesException(ECMServicesErrorCodes.ErrorFromECU,
                        "Operation " + operationName + ": the ECM at source address " + sourceAddress + " has no parameter " + inArg.Key);
                }
                request.IdList.Add(id.Value);
                request.Values[id.Value] = ValueText(dataManager, id.Value, inArg.Value);
                arguments[id.Value] = inArg.Key;
            }

            CallbackData answer = Send(simId, request);
            ECMServicesErrorCodes status = MapError(answer);
            if (status != ECMServicesErrorCodes.NoError)
            {
                throw new ECMServicesException(status, "Operation " + operationName + " failed at source address " + sourceAddress + ": " + answer.ErrorCode + ", " + answer.ResponseType);
            }

            var outArgs = new ParameterValues();
            foreach (KeyValuePair<uint, string> value in answer.Values)
            {
                object parameter;
                outArgs.Add(new ParameterValue(arguments.TryGetValue(value.Key, out parameter) ? parameter : value.Key, value.Value, ValueType(dataManager, value.Key)));
            }
            return outArgs;
        }

        /// <summary>
        /// The simulated ECM at the source address, for an open connection.
        /// </summary>
        private int FindSimulator(int connectionId, int sourceAddress)
        {
            lock (syncObj)
            {
                if (!connections.Contains(connectionId))
                {
                    throw new ECMServicesException(ECMServicesErrorCodes.ConnectionNotActive, "Simulator connection " + connectionId + " is not open.");
                }
            }
            int simId = sourceAddress < 0 ? -1 : ConnectionManager.Instance.FindRunningSimulator((uint)sourceAddress);
            if (simId < 0)
            {
                throw new ECMServicesException(ECMServicesErrorCodes.NoDevicesDetected, "No simulated ECM runs at source address " + sourceAddress + ".");
            }
            return simId;
        }

        private static CallbackData Send(int simId, CallbackData request)
        {
            try
            {
                return ConnectionManager.Instance.SendRequest(simId, request);
            }
            catch (NemesisException ex)
            {
                throw new ECMServicesException(ECMServicesErrorCodes.DatalinkError, ex.Message);
            }
        }

        /// <summary>
        /// The parameter's id: a name is looked up in the ECM's table, a number is the id. Null
        /// for a name the ECM does not know.
        /// </summary>
        private static uint? ResolveId(DataManager dataManager, object parameter)
        {
            string name = parameter as string;
            try
            {
                return name != null ? dataManager.GetParameterId(name) : Convert.ToUInt32(parameter, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is NemesisException || ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return null;
            }
        }

        /// <summary>
        /// The text the ECM takes for a value: a PCL value (for an ENUM the index of its text)
        /// gives its text; any other value is sent as it is.
        /// </summary>
        private static string ValueText(DataManager dataManager, uint id, object value)
        {
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            int pclValue;
            return (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out pclValue) ? dataManager.ConvertPCLValueToString(id, pclValue) : null) ?? text;
        }

        /// <summary>
        /// Tells of the open connections that lost the ECM at the address, unless another runs
        /// there.
        /// </summary>
        private void OnSimulatorStopped(uint address)
        {
            List<int> lost;
            lock (syncObj)
            {
                lost = ConnectionManager.Instance.FindRunningSimulator(address) < 0 ? connections.ToList() : new List<int>();
            }
            lost.ForEach(connectionId => ConnectionLost?.Invoke(connectionId, (int)address));
        }

        private static ParameterValueType ValueType(DataManager dataManager, uint id)
        {
            try
            {
                return dataManager.GetEnumerationList(id) != null ? ParameterValueType.Enumeration : ParameterValueType.Integer;
            }
            catch (NemesisException)
            {
                return ParameterValueType.Unknown;
            }
        }

        /// <summary>
        /// The kernel's error code for the ECM's answer.
        /// </summary>
        private static ECMServicesErrorCodes MapError(CallbackData answer)
        {
            if (answer.ResponseType == Task.CommandResponseType.CMD_RESPONSE_NACK)
            {
                return ECMServicesErrorCodes.ModuleRejected;
            }
            switch (answer.ErrorCode)
            {
                case Task.CommandErrorCode.CMD_NO_ERROR:
                    return ECMServicesErrorCodes.NoError;
                case Task.CommandErrorCode.CMD_ERROR_PENDING_RESPONSE:
                    return ECMServicesErrorCodes.DatalinkTimeout;
                default:
                    return ECMServicesErrorCodes.ErrorFromECU;
            }
        }
    }
}
