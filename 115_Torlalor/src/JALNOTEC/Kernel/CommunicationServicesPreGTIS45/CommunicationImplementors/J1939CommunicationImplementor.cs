using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Nemesis;
using NemesisCore;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>
    /// The J1939 communication library. The ECMs it reaches are the simulated ECMs that Nemesis runs
    /// in this process (running devices on CAN, found by their address); its requests go to them
    /// through the simulator's connection manager, not over a datalink adapter, as the simulated
    /// ECMs take no requests from the datalink. Parameters are named by id or by name. An array of
    /// an ECM is one of its parameter tables: array NNNN holds ids 0xNNNN0001, 0xNNNN0002, ...,
    /// element i at offset i + 1.
    /// </summary>
    internal class J1939CommunicationImplementor : CommunicationImplementor
    {
        private const uint MaxArrayLength = 255;

        /// <summary>Modules kept on each connection.</summary>
        private readonly Dictionary<int, List<int>> _modules = new Dictionary<int, List<int>>();

        public override ISystemProperties Connect(int connectionId, IConnectionConfiguration configuration)
        {
            SystemProperties properties = new SystemProperties(connectionId);
            foreach (ProtocolSimDevice device in RunningDevices())
            {
                properties.Add(new ECUProperties
                {
                    SourceAddress = device.DeviceConfig.DeviceAddr,
                    ECUName = device.DeviceConfig.DeviceType.ToString(),
                    RunLocation = RunLocation.Application,
                    HierarchyState = ECUHierarchy.Standalone
                });
            }
            if (properties.Count == 0)
            {
                throw new InvalidOperationException("No ECU answered on the J1939 datalink: no simulated ECM is running");
            }
            lock (_modules)
            {
                _modules[connectionId] = properties.Select(ecu => ecu.SourceAddress).ToList();
            }
            return properties;
        }

        public override void Connect(IDictionary<int, ECUIdentifyInfo> ecuIdentifyInfos, int connectionId, IConnectionConfiguration configuration)
        {
            ISystemProperties properties = Connect(connectionId, configuration);
            RemoveModules(properties.Select(ecu => ecu.SourceAddress).Where(address => !ecuIdentifyInfos.ContainsKey(address)).ToList(), connectionId);
        }

        /// <summary>
        /// Keeps the module on the connection; throws when no ECU answers at its address.
        /// </summary>
        public override void PrepareConnection(int connectionId, int sourceAddress)
        {
            Device(connectionId, sourceAddress);
            lock (_modules)
            {
                if (!_modules[connectionId].Contains(sourceAddress)) _modules[connectionId].Add(sourceAddress);
            }
        }

        public override void Disconnect(int connectionId)
        {
            lock (_modules)
            {
                _modules.Remove(connectionId);
            }
        }

        /// <summary>
        /// An empty read; throws when the ECU no longer answers.
        /// </summary>
        public override void PingECU(int connectionId, int sourceAddress)
        {
            ConnectionManager.Instance.SendRequest(Device(connectionId, sourceAddress).SimID, new CallbackData(CallbackData.RequestTypes.Read, null, null));
        }

        public override IParameterValue GetParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter)
        {
            ProtocolSimDevice device = Device(connectionId, sourceAddress);
            uint id = ParameterId(device, parameter);
            return Value(parameter, Send(device, CallbackData.RequestTypes.Read, new List<uint> { id }), id, 0);
        }

        public override IParameterValues GetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IEnumerable<object> parameters, out IEnumerable<object> unreadParameters)
        {
            ProtocolSimDevice device = Device(connectionId, sourceAddress);
            Dictionary<object, uint> ids = new Dictionary<object, uint>();
            List<object> unknown = new List<object>();
            foreach (object parameter in parameters)
            {
                try
                {
                    ids[parameter] = ParameterId(device, parameter);
                }
                catch (NemesisException)
                {
                    unknown.Add(parameter);
                }
            }
            CallbackData answer = Send(device, CallbackData.RequestTypes.Read, ids.Values.ToList());
            ParameterValues values = new ParameterValues(ids.Select(pair => Value(pair.Key, answer, pair.Value, 0)));
            values.AddRange(unknown.Select(parameter => new ParameterValue(parameter, null, ParameterValueType.Unknown, ECMServicesErrorCodes.ErrorFromECU)));
            unreadParameters = values.Where(value => value.ReadStatus != ECMServicesErrorCodes.NoError).Select(value => value.ParameterAs<object>()).ToList();
            return values;
        }

        /// <summary>
        /// Throws when the ECU refuses the value.
        /// </summary>
        public override void SetParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value)
        {
            ProtocolSimDevice device = Device(connectionId, sourceAddress);
            uint id = ParameterId(device, parameter);
            CallbackData request = new CallbackData(CallbackData.RequestTypes.Write, new List<uint> { id }, null);
            request.Values[id] = Convert.ToString(value, CultureInfo.InvariantCulture);
            CallbackData answer = ConnectionManager.Instance.SendRequest(device.SimID, request);
            if (answer.ErrorCode != NemesisCore.Task.CommandErrorCode.CMD_NO_ERROR)
            {
                throw new InvalidOperationException(string.Format("The ECU at address {0} refused {1} for parameter {2} ({3})", sourceAddress, value, parameter, answer.ErrorCode));
            }
        }

        public override void SetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IDictionary<object, object> paramValues, out IEnumerable<object> unwrittenParameters)
        {
            List<object> unwritten = new List<object>();
            foreach (KeyValuePair<object, object> paramValue in paramValues)
            {
                try
                {
                    SetParameterValue(connectionId, sourceAddress, protocol, paramValue.Key, paramValue.Value);
                }
                catch (Exception)
                {
                    unwritten.Add(paramValue.Key);
                }
            }
            unwrittenParameters = unwritten;
        }

        /// <summary>
        /// The array's table as one value whose children are its elements; a table the ECU does not
        /// have reads with an error.
        /// </summary>
        public override IParameterValue GetArrayValue(int connectionId, int sourceAddress, Protocol protocol, int arrayId)
        {
            ProtocolSimDevice device = Device(connectionId, sourceAddress);
            List<uint> ids = Enumerable.Range(1, (int)MaxArrayLength).Select(offset => ElementId(arrayId, offset - 1)).ToList();
            CallbackData answer = Send(device, CallbackData.RequestTypes.Read, ids);
            List<IParameterValue> elements = ids.Where(id => answer.Values.ContainsKey(id)).Select(id => Value(id, answer, id, (int)(id & 0xFFFF) - 1)).ToList();
            return new ParameterValue(arrayId, null, ParameterValueType.Array, elements.Count > 0 ? ECMServicesErrorCodes.NoError : ECMServicesErrorCodes.ErrorFromECU, children: elements);
        }

        public override void SetArrayValueByIndex(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value, int index)
        {
            SetParameterValue(connectionId, sourceAddress, protocol, ElementId(Convert.ToInt32(parameter, CultureInfo.InvariantCulture), index), value);
        }

        /// <summary>
        /// The field is the element of the array parameter at the field's index.
        /// </summary>
        public override void SetFieldParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object fieldParameter, object value)
        {
            SetArrayValueByIndex(connectionId, sourceAddress, protocol, parameter, value, Convert.ToInt32(fieldParameter, CultureInfo.InvariantCulture));
        }

        public override void RemoveModules(IList<int> sourceAddress, int connectionId)
        {
            lock (_modules)
            {
                List<int> modules;
                if (_modules.TryGetValue(connectionId, out modules)) modules.RemoveAll(sourceAddress.Contains);
            }
        }

        /// <summary>
        /// A control request naming the operation and carrying its arguments. The output is what
        /// the ECU's answer holds beyond the arguments as they were sent (the answer is the request
        /// filled in); the result is the ECU's error code, 0 when it ran the operation.
        /// </summary>
        public override int ExecuteOperation(int connectionId, int sourceAddress, Protocol protocol, string operationName, IDictionary<object, object> inArgs, out IParameterValues outArgs)
        {
            ProtocolSimDevice device = Device(connectionId, sourceAddress);
            CallbackData request = new CallbackData(CallbackData.RequestTypes.Control, null, operationName);
            foreach (KeyValuePair<object, object> inArg in inArgs ?? new Dictionary<object, object>())
            {
                uint id = ParameterId(device, inArg.Key);
                request.IdList.Add(id);
                request.Values[id] = Convert.ToString(inArg.Value, CultureInfo.InvariantCulture);
            }
            Dictionary<uint, string> sent = new Dictionary<uint, string>(request.Values);
            CallbackData answer = ConnectionManager.Instance.SendRequest(device.SimID, request);
            string input;
            outArgs = new ParameterValues(answer.Values.Where(value => !sent.TryGetValue(value.Key, out input) || input != value.Value)
                .Select(value => (IParameterValue)new ParameterValue(value.Key, value.Value, TypeOf(value.Value))));
            return (int)answer.ErrorCode;
        }

        /// <summary>
        /// The connection uses no datalink adapter: its firmware is the version of the simulator
        /// core that serves its ECUs.
        /// </summary>
        public override string GetFirmwareVersion(int connectionId)
        {
            lock (_modules)
            {
                if (!_modules.ContainsKey(connectionId)) throw new InvalidOperationException("Connection " + connectionId + " is not connected");
            }
            return typeof(ConnectionManager).Assembly.GetName().Version.ToString();
        }

        private static List<ProtocolSimDevice> RunningDevices()
        {
            return DeviceManager.Instance.DeviceList.OfType<ProtocolSimDevice>()
                .Where(device => device.IsRunning && device.DeviceConfig.Connection == global::Nemesis.ConnectionType.CAN).ToList();
        }

        private ProtocolSimDevice Device(int connectionId, int sourceAddress)
        {
            lock (_modules)
            {
                if (!_modules.ContainsKey(connectionId)) throw new InvalidOperationException("Connection " + connectionId + " is not connected");
            }
            ProtocolSimDevice device = RunningDevices().FirstOrDefault(d => d.DeviceConfig.DeviceAddr == sourceAddress);
            if (device == null)
            {
                throw new InvalidOperationException("No ECU answers at address " + sourceAddress + " on connection " + connectionId);
            }
            return device;
        }

        /// <summary>
        /// The id of a parameter named by id or by name; an unknown name throws.
        /// </summary>
        private static uint ParameterId(ProtocolSimDevice device, object parameter)
        {
            string name = parameter as string;
            return name != null ? device.DataManager.GetParameterId(name) : Convert.ToUInt32(parameter, CultureInfo.InvariantCulture);
        }

        private static uint ElementId(int arrayId, int index)
        {
            return ((uint)arrayId << 16) | (uint)(index + 1);
        }

        private static CallbackData Send(ProtocolSimDevice device, CallbackData.RequestTypes type, List<uint> ids)
        {
            return ConnectionManager.Instance.SendRequest(device.SimID, new CallbackData(type, ids, null));
        }

        /// <summary>
        /// The value the answer gives for the id; an id it has no value for reads with an error.
        /// </summary>
        private static IParameterValue Value(object parameter, CallbackData answer, uint id, int index)
        {
            string text;
            return answer.Values.TryGetValue(id, out text)
                ? new ParameterValue(parameter, text, TypeOf(text), index: index)
                : new ParameterValue(parameter, null, ParameterValueType.Unknown, ECMServicesErrorCodes.ErrorFromECU, index: index);
        }

        private static ParameterValueType TypeOf(string text)
        {
            long integer;
            decimal number;
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer)) return ParameterValueType.Integer;
            if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return ParameterValueType.Decimal;
            return ParameterValueType.String;
        }
    }
}
