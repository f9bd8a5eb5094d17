using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NemesisCore
{
    /// <summary>
    /// Holds the simulated devices (sim infos): each has a parameter table read from its CBF
    /// file, a response manager, and the callback of the device object that owns it. Requests
    /// reach a running device through SendRequest; what a device sends on its own (broadcasts)
    /// goes to its datalink, which in this build is the in-process mock server: the RP1210 mock
    /// server, or the serial mock server after InitializeSerial.
    /// </summary>
    public class ConnectionManager
    {
        /// <summary>
        /// Line protocols; the values are those of the device types (Nemesis.DeviceTypes).
        /// </summary>
        public enum ConnInstructionProtocol
        {
            CONN_INST_NONE = 0,
            CONN_INST_CLIP = 1,
            CONN_INST_J1939CPP = 2,
            CONN_INST_TRACE = 3,
            CONN_INST_KWP2000 = 5,
            CONN_INST_J1939Public = 6,
            CONN_INST_UDS = 7,
            CONN_INST_GTIS4 = 8,
            CONN_INST_MON = 9,
            CONN_INST_KWP2000_CAN = 10
        }

        /// <summary>
        /// Byte orders; the values are those of Nemesis.ByteOrderType.
        /// </summary>
        public enum ConnByteOrder
        {
            CONN_BYTE_ORDER_NONE = 0,
            CONN_BYTE_ORDER_MSB = 1,
            CONN_BYTE_ORDER_LSB = 2
        }

        private class SimInfo
        {
            public int SimId;
            public IRequestCallback Callback;
            public DataManager DataManager;
            public ResponseManager ResponseManager;
            public ConnInstructionProtocol Protocol;
            public int DeviceId;
            public uint Address;
            public bool Running;
            public short DatalinkClient = -1;
        }

        private const short NoDatalinkClient = 131;

        private static readonly object syncObj = new object();
        private static ConnectionManager instance;
        private static bool initialized;
        private static bool serialDatalink;

        private readonly Dictionary<int, SimInfo> sims = new Dictionary<int, SimInfo>();
        private int nextSimId;

        private ConnectionManager()
        {
        }

        public static ConnectionManager Instance
        {
            get
            {
                lock (syncObj)
                {
                    if (instance == null)
                    {
                        instance = new ConnectionManager();
                    }
                    return instance;
                }
            }
        }

        /// <summary>Raised with the address of a running device that stops.</summary>
        public event Action<uint> SimulatorStopped;

        /// <summary>Makes the connection manager ready, with the RP1210 mock server as datalink.</summary>
        public static void Initialize()
        {
            lock (syncObj)
            {
                initialized = true;
                serialDatalink = false;
            }
        }

        /// <summary>Makes the connection manager ready, with the serial mock server as datalink.</summary>
        public static void InitializeSerial()
        {
            lock (syncObj)
            {
                initialized = true;
                serialDatalink = true;
            }
        }

        /// <summary>Stops and removes every simulated device.</summary>
        public static void Uninitialize()
        {
            foreach (int simId in Instance.SimIds())
            {
                Instance.DeleteSimInfo(simId);
            }
            lock (syncObj)
            {
                initialized = false;
            }
        }

        /// <summary>
        /// Creates a simulated device with an empty parameter table; -1 when the connection
        /// manager is not initialized.
        /// </summary>
        public int CreateSimInfo(IRequestCallback callback)
        {
            lock (syncObj)
            {
                if (!initialized)
                {
                    return -1;
                }
                var sim = new SimInfo { SimId = nextSimId++, Callback = callback, DataManager = new DataManager() };
                sim.ResponseManager = new ResponseManager(sim.SimId);
                sims.Add(sim.SimId, sim);
                return sim.SimId;
            }
        }

        public void DeleteSimInfo(int simId)
        {
            StopSimulator(simId);
            SimInfo sim = Find(simId);
            if (sim != null)
            {
                sim.ResponseManager.Clear();
                lock (syncObj)
                {
                    sims.Remove(simId);
                }
            }
        }

        /// <summary>
        /// Loads the CBF file into the device's parameter table and starts answering requests.
        /// A simId that is not known (e.g. -1) creates a new device. Returns the device's simId,
        /// or -1 when the connection manager is not initialized.
        /// </summary>
        public int StartSimulator(int deviceId, ConnInstructionProtocol protocol, uint deviceAddress, uint globalAddress, string cbfFilePath,
            ConnByteOrder byteOrder, IRequestCallback callback, int simId, long j1939Name)
        {
            SimInfo sim = Find(simId);
            if (sim == null)
            {
                simId = CreateSimInfo(callback);
                sim = Find(simId);
                if (sim == null)
                {
                    return -1;
                }
            }
            sim.DataManager.LoadCbfFile(cbfFilePath);
            sim.Callback = callback ?? sim.Callback;
            sim.Protocol = protocol;
            sim.DeviceId = deviceId;
            sim.Address = deviceAddress;
            sim.Running = true;
            NemesisPCLTraceMessage.UpdateLog("ConnectionManager", "Simulator " + simId + " started (" + protocol + ", address " + deviceAddress + ")");
            return simId;
        }

        public void StopSimulator(int simId)
        {
            SimInfo sim = Find(simId);
            if (sim == null || !sim.Running)
            {
                return;
            }
            sim.Running = false;
            sim.ResponseManager.Stop();
            lock (sim)
            {
                if (sim.DatalinkClient >= 0)
                {
                    if (serialDatalink)
                    {
                        TorroVia.SerialMockServerFactory.Instance.ClientDisconnect(sim.DatalinkClient);
                    }
                    else
                    {
                        Nemesis.RP1210MockServerFactory.Instance.ClientDisconnect(sim.DatalinkClient);
                    }
                    sim.DatalinkClient = -1;
                }
            }
            NemesisPCLTraceMessage.UpdateLog("ConnectionManager", "Simulator " + simId + " stopped");
            try
            {
                SimulatorStopped?.Invoke(sim.Address);
            }
            catch (Exception ex)
            {
                NemesisPCLTraceMessage.UpdateLog("ConnectionManager", "Stop callback failed: " + ex.Message);
            }
        }

        public DataManager GetDataManager(int simId)
        {
            SimInfo sim = Find(simId);
            return sim == null ? null : sim.DataManager;
        }

        public ResponseManager GetResponseManager(int simId)
        {
            SimInfo sim = Find(simId);
            return sim == null ? null : sim.ResponseManager;
        }

        public ConnInstructionProtocol GetDeviceProtocol(int simId)
        {
            SimInfo sim = Find(simId);
            return sim == null ? ConnInstructionProtocol.CONN_INST_NONE : sim.Protocol;
        }

        /// <summary>
        /// The simId of the running device at the address, or -1 when none runs there.
        /// </summary>
        public int FindRunningSimulator(uint deviceAddress)
        {
            lock (syncObj)
            {
                SimInfo sim = sims.Values.FirstOrDefault(info => info.Running && info.Address == deviceAddress);
                return sim == null ? -1 : sim.SimId;
            }
        }

        /// <summary>The addresses of the running devices.</summary>
        public List<uint> GetRunningDeviceAddresses()
        {
            lock (syncObj)
            {
                return sims.Values.Where(info => info.Running).Select(info => info.Address).Distinct().OrderBy(address => address).ToList();
            }
        }

        /// <summary>
        /// Delivers a request to a running simulated device and returns it with the answer filled
        /// in. The device's response tasks answer first; a request no task answered is answered
        /// from the parameter table (reads return the values, writes store them). The device's
        /// callback is told of the request afterwards.
        /// </summary>
        public CallbackData SendRequest(int simId, CallbackData request)
        {
            SimInfo sim = Find(simId);
            if (sim == null || !sim.Running)
            {
                throw new NemesisException("Simulator " + simId + " is not running", NemesisExceptionCode_t.METHOD_CALL_NOT_ALLOWED, NemesisErrorType_t.LOGICAL_ERR, "ConnectionManager.SendRequest", 0u);
            }
            if (request == null)
            {
                throw new NemesisException("No request", NemesisExceptionCode_t.INVALID_ARGUMENTS, NemesisErrorType_t.NULL_ARGUMENT_ERROR, "ConnectionManager.SendRequest", 0u);
            }
            request.Timestamp = DateTime.Now;
            if (!sim.ResponseManager.HandleRequest(request))
            {
                switch (request.Type)
                {
                    case CallbackData.RequestTypes.Read:
                    case CallbackData.RequestTypes.ReadPeriodic:
                        ReadValues(sim.DataManager, request);
                        break;
                    case CallbackData.RequestTypes.Write:
                        WriteValues(simId, request);
                        break;
                    case CallbackData.RequestTypes.Control:
                        RunOperation(sim.DataManager, request);
                        break;
                    case CallbackData.RequestTypes.Service:
                        AnswerService(sim, request);
                        break;
                    case CallbackData.RequestTypes.ReadByAddress:
                    case CallbackData.RequestTypes.WriteByAddress:
                    case CallbackData.RequestTypes.ReadParamAddress:
                        // The simulated device has no memory of its own; only a response task can
                        // answer these.
                        request.ErrorCode = Task.CommandErrorCode.CMD_ERROR_INVALID_PARAMETER;
                        break;
                    default:
                        request.ErrorCode = Task.CommandErrorCode.CMD_NO_ERROR;
                        request.ResponseType = Task.CommandResponseType.CMD_RESPONSE_ACK;
                        break;
                }
            }
            if (request.Data == null && request.Values.Count > 0)
            {
                request.Data = string.Join(", ", request.Values.Select(value => value.Value));
            }
            if (sim.Callback != null)
            {
                try
                {
                    sim.Callback.NotifyRequest(request);
                }
                catch (Exception ex)
                {
                    NemesisPCLTraceMessage.UpdateLog("ConnectionManager", "Request callback failed: " + ex.Message);
                }
                // A reset moves a GTIS4 device from its boot ROM to its application (or back).
                if (request.Type == CallbackData.RequestTypes.Reset && sim.Protocol == ConnInstructionProtocol.CONN_INST_GTIS4)
                {
                    try
                    {
                        sim.Callback.NotifySwitch();
                    }
                    catch (Exception ex)
                    {
                        NemesisPCLTraceMessage.UpdateLog("ConnectionManager", "Switch callback failed: " + ex.Message);
                    }
                }
            }
            return request;
        }

        /// <summary>
        /// Answers the requested ids that have no value yet from the parameter table; an unknown
        /// id makes the answer CMD_ERROR_INVALID_PARAMETER.
        /// </summary>
        internal static void ReadValues(DataManager dataManager, CallbackData request)
        {
            foreach (uint id in request.IdList.Where(id => !request.Values.ContainsKey(id)).ToList())
            {
                try
                {
                    request.Values[id] = dataManager.GetStringParameterValue(id);
                }
                catch (NemesisException)
                {
                    request.ErrorCode = Task.CommandErrorCode.CMD_ERROR_INVALID_PARAMETER;
                }
            }
        }

        /// <summary>
        /// Runs the operation the CBF defines under the request's name (its data) with the values
        /// of the request as inputs: the answer's values are the operation's outputs. A name the
        /// CBF does not define is refused (NACK, CMD_ERROR_INVALID_REQUEST_FORMAT); a missing or
        /// invalid input gives CMD_ERROR_INVALID_PARAMETER.
        /// </summary>
        internal static void RunOperation(DataManager dataManager, CallbackData request)
        {
            Dictionary<uint, string> outputs;
            try
            {
                outputs = dataManager.RunOperation(request.Data as string, request.Values);
            }
            catch (NemesisException ex)
            {
                NemesisPCLTraceMessage.UpdateLog("ConnectionManager", ex.Message);
                request.ErrorCode = Task.CommandErrorCode.CMD_ERROR_INVALID_PARAMETER;
                return;
            }
            if (outputs == null)
            {
                request.ErrorCode = Task.CommandErrorCode.CMD_ERROR_INVALID_REQUEST_FORMAT;
                request.ResponseType = Task.CommandResponseType.CMD_RESPONSE_NACK;
                return;
            }
            request.Values.Clear();
            foreach (var output in outputs)
            {
                request.Values.Add(output.Key, output.Value);
            }
        }

        /// <summary>
        /// Acknowledges a service request whose ids the CBF's SERVICE lines name (J1939 and KWP2000
        /// devices in table 1, the others in table 2); any other is refused (NACK,
        /// CMD_ERROR_INVALID_REQUEST_FORMAT).
        /// </summary>
        private static void AnswerService(SimInfo sim, CallbackData request)
        {
            int selector = (sim.Protocol == ConnInstructionProtocol.CONN_INST_J1939Public || sim.Protocol == ConnInstructionProtocol.CONN_INST_KWP2000
                || sim.Protocol == ConnInstructionProtocol.CONN_INST_KWP2000_CAN) ? 1 : 2;
            try
            {
                request.IdList.ForEach(id => sim.DataManager.GetServiceName(id.ToString(System.Globalization.CultureInfo.InvariantCulture), selector));
                if (request.IdList.Count > 0)
                {
                    return;
                }
            }
            catch (NemesisException)
            {
            }
            request.ErrorCode = Task.CommandErrorCode.CMD_ERROR_INVALID_REQUEST_FORMAT;
            request.ResponseType = Task.CommandResponseType.CMD_RESPONSE_NACK;
        }

        /// <summary>
        /// Stores the values of a write when every one is valid, and gives the new values to the
        /// read-by-id responses; otherwise nothing is stored and the answer is
        /// CMD_ERROR_INVALID_PARAMETER. A J1939 public device stores nothing.
        /// </summary>
        internal static void WriteValues(int simId, CallbackData request)
        {
            SimInfo sim = Instance.Find(simId);
            foreach (uint id in request.IdList)
            {
                string value;
                bool valid;
                try
                {
                    valid = request.Values.TryGetValue(id, out value) && sim.DataManager.CheckStringValue(id, value);
                }
                catch (NemesisException)
                {
                    valid = false;
                }
                if (!valid)
                {
                    request.ErrorCode = Task.CommandErrorCode.CMD_ERROR_INVALID_PARAMETER;
                    return;
                }
            }
            if (sim.Protocol == ConnInstructionProtocol.CONN_INST_J1939Public)
            {
                return;
            }
            foreach (uint id in request.IdList)
            {
                sim.DataManager.SetParameterValue(id, request.Values[id], "0");
                foreach (var entry in sim.ResponseManager.EventList.ToList())
                {
                    if (entry.Key.eventTrigger is ReadByIdEvent)
                    {
                        entry.Value.UpdateConfiguration(id, request.Values[id]);
                    }
                }
            }
        }

        /// <summary>
        /// Sends a message from a running device on its datalink, connecting the device to the
        /// mock server on first use.
        /// </summary>
        internal void SendOnDatalink(int simId, byte[] message)
        {
            SimInfo sim = Find(simId);
            if (sim == null || !sim.Running || message == null)
            {
                return;
            }
            lock (sim)
            {
                if (sim.DatalinkClient < 0)
                {
                    short client = serialDatalink
                        ? TorroVia.SerialMockServerFactory.Instance.SerialClientConnect(0)
                        : Nemesis.RP1210MockServerFactory.Instance.ClientConnect((short)sim.DeviceId,
                            Encoding.ASCII.GetBytes(sim.Protocol == ConnInstructionProtocol.CONN_INST_UDS ? "UDS" : "J1939"), null, 0, 0, 0);
                    if (client == NoDatalinkClient)
                    {
                        NemesisPCLTraceMessage.UpdateLog("ConnectionManager", "No datalink connection free for simulator " + simId);
                        return;
                    }
                    sim.DatalinkClient = client;
                }
                if (serialDatalink)
                {
                    TorroVia.SerialMockServerFactory.Instance.SerialWriteFile(sim.DatalinkClient, message, (short)message.Length);
                }
                else
                {
                    Nemesis.RP1210MockServerFactory.Instance.SendMessage(sim.DatalinkClient, message, (short)message.Length, 0, 0);
                }
            }
        }

        private SimInfo Find(int simId)
        {
            lock (syncObj)
            {
                SimInfo sim;
                return sims.TryGetValue(simId, out sim) ? sim : null;
            }
        }

        private List<int> SimIds()
        {
            lock (syncObj)
            {
                return sims.Keys.ToList();
            }
        }
    }
}
