/*
 * Tests drive the kernel's ECMServices against a simulated ECM, an image file and the ICL
 * definitions. Most simulator tests follow the same path: start the device with StartSimulatedEcm,
 * build a kernel, open a connection, then use the reader, writer or operator fetched by connection
 * id through Connector. Each test stops the device in a finally block so the next test can start
 * its own. State is shared through static paths under the repository root and through the
 * singletons ConnectionManager, DeviceManager.Instance and EcuServices.Instance. The device must
 * be running before Connect is called, and the order of steps matters within each test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nemesis;
using ConnectionType = Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionType;
using NemesisCore;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Xunit;
using PreGTIS45 = Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using PreGTIS45Communication = Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.Tests
{
    /// <summary>
    /// The kernel core: ECMServices, its connections and its communication services. The ECM is
    /// a simulated one: the Nemesis simulator stands behind its licence gate, so each test starts
    /// the simulated device from the classes just behind it; the kernel itself starts no simulator.
    /// </summary>
    public class KernelTests
    {
        /// <summary>
        /// Resolved once for the class; every data path below is built from it, so the tests depend
        /// on the repository's folder layout.
        /// </summary>
        private static readonly string Root = UpdateManagerTests.RepositoryRoot();
        /// <summary>
        /// Definition file loaded by the simulated device in StartSimulatedEcm; the values the
        /// tests read from the device come from it.
        /// </summary>
        private static readonly string SampleCbf = Path.Combine(Root, "170_NemesisCore", "data", "Sample.cbf");
        /// <summary>
        /// Image file for the Image connection test, which needs no running device.
        /// </summary>
        private static readonly string SampleImage = Path.Combine(Root, "094_TorlalorINSITEKernel", "data", "Sample.tis");
        /// <summary>
        /// Folder passed to Initialize; the failing-connection test shows that Initialize throws
        /// when this folder does not exist.
        /// </summary>
        private static readonly string IclDataFolder = Path.Combine(Root, "032_EcuModuleAccess", "data");

        /// <summary>
        /// Only the ICL folder is passed to Initialize; all six other arguments are null.
        /// </summary>
        private static ECMServices CreateKernel()
        {
            var kernel = new ECMServices();
            kernel.Initialize(null, null, null, IclDataFolder, null, null, null);
            return kernel;
        }

        /// <summary>
        /// Steps run in order: initialize ConnectionManager, register the device with
        /// DeviceManager, set type, address and CBF, then CreateSimInfo and StartSimulation.
        /// Address 0 is why tests look up the ECU at address 0 and pass 0 as the address argument.
        /// It is internal so other test classes can use it too.
        /// </summary>
        internal static ProtocolSimDevice StartSimulatedEcm()
        {
            ConnectionManager.Initialize();
            var device = new ProtocolSimDevice();
            DeviceManager.Instance.AddDevices(device);
            device.DeviceConfig.DeviceType = DeviceTypes.CLIP;
            device.DeviceConfig.DeviceAddr = 0;
            device.DeviceConfig.CbfFilePath = SampleCbf;
            device.CreateSimInfo();
            device.StartSimulation();
            return device;
        }

        /// <summary>
        /// Undoes StartSimulatedEcm in reverse order: the simulation stops first and its sim info
        /// is deleted after.
        /// </summary>
        internal static void Stop(ProtocolSimDevice device)
        {
            device.StopSimulation();
            device.DeleteSimInfo();
        }

        /// <summary>
        /// Casts to ICommunicationServices to reach Connector; each call fetches it again from the
        /// kernel.
        /// </summary>
        private static IConnector Connector(ECMServices kernel)
        {
            return ((ICommunicationServices)kernel.CommunicationServices).Connector;
        }

        [Fact]
        public void SimulatorConnectionReadsWritesRunsAnOperationAndDisconnects()
        {
            // Started before the try, so Stop runs only once the device has started.
            ProtocolSimDevice device = StartSimulatedEcm();
            try
            {
                ECMServices kernel = CreateKernel();
                // The connection is added first, then cast to ISystemConnector to connect; the
                // tests always pair these two steps.
                IConnection connection = kernel.Connections.Add(ConnectionType.Simulator, true);
                ((ISystemConnector)connection).Connect(new SimulatorConnectionConfiguration());
                Assert.True(connection.IsConnected);
                // Source address 0 matches the DeviceAddr set in StartSimulatedEcm.
                Assert.Equal(0, connection.Systems[0].GetECUByAddress(0).SourceAddress);

                // The connection id keys every reader, writer and operator fetched below.
                int id = connection.ConnectionId;
                IReader reader = Connector(kernel).GetReader(id);
                IEnumerable<object> unread;
                // Values come back in the order the names were given; unread is expected empty
                // because both names resolve.
                IParameterValues values = reader.GetParameterValues(new List<object> { "ENGINE_SPEED", "FAN_CONTROL_MODE" }, 0, Protocol.Simulator, out unread);
                Assert.Equal(800, values[0].ValueAs<int>());
                Assert.Equal("Auto", values[1].ValueAs<string>());
                Assert.Empty(unread);

                // Reading back through the same reader shows the write reached the device: 750
                // replaces the stored setpoint.
                Connector(kernel).GetWriter(id).SetParameterValue("IDLE_SPEED_SETPOINT", 750, 0, Protocol.Simulator);
                Assert.Equal(750, reader.GetParameterValue("IDLE_SPEED_SETPOINT", 0, Protocol.Simulator).ValueAs<int>());

                IParameterValues outArgs;
                // A return of 0 means the operation succeeded with SEC_KEY set to 1, and outArgs
                // is filled in.
                Assert.Equal(0, Connector(kernel).GetOperator(id).ExecuteOperation("Reset fault codes", new Dictionary<object, object> { { "SEC_KEY", 1 } }, 0, Protocol.Simulator, out outArgs));
                Assert.NotNull(outArgs);
                // An operation the ECM's CBF does not define is refused.
                Assert.Equal(ECMServicesErrorCodes.ModuleRejected, Assert.Throws<ECMServicesException>(() => Connector(kernel).GetOperator(id).ExecuteOperation("No such operation", null, 0, Protocol.Simulator, out outArgs)).ErrorCode);

                // An id the ECM does not know comes back with its error.
                Assert.Equal(ECMServicesErrorCodes.ErrorFromECU, reader.GetParameterValue(0x00999999u, 0, Protocol.Simulator).ReadStatus);

                // After Disconnect, asking for a reader with the old id throws
                // ConnectionNotActive, so readers must be fetched while the connection is active.
                connection.Disconnect(false);
                Assert.False(connection.IsConnected);
                Assert.Equal(ECMServicesErrorCodes.ConnectionNotActive, Assert.Throws<ECMServicesException>(() => Connector(kernel).GetReader(id)).ErrorCode);
            }
            finally
            {
                Stop(device);
            }
        }

        [Fact]
        public void SimulatorConnectionReadsArraysTablesDataPlateAndDm30Messages()
        {
            ProtocolSimDevice device = StartSimulatedEcm();
            try
            {
                ECMServices kernel = CreateKernel();
                IConnection connection = kernel.Connections.Add(ConnectionType.Simulator, true);
                ((ISystemConnector)connection).Connect(new SimulatorConnectionConfiguration());
                IReader reader = Connector(kernel).GetReader(connection.ConnectionId);

                // Array 0x15 is the ECM's table 0x0015 (INJECTOR_TRIM_1..4).
                Assert.Equal(new[] { 5, -3, 0, 2 }, reader.GetArrayValue(0x15, 0, Protocol.Simulator).ValueAsCollection<int>());
                // Index 1 changes from -3 to 7, so the array becomes 5, 7, 0, 2.
                Connector(kernel).GetWriter(connection.ConnectionId).SetArrayValueByIndex(0x15, 1, 7, 0, Protocol.Simulator);
                // The asserts fix the fill order: table[1,0] is element 1 (7) and table[0,1] is
                // element 2 (0), so elements fill each column before moving to the next.
                IParameterValue[,] table = reader.Get2DParameterValue(0x15, "INJECTOR_TRIM", 2, 2, 0, Protocol.Simulator);
                Assert.Equal(7, table[1, 0].ValueAs<int>());
                Assert.Equal(0, table[0, 1].ValueAs<int>());
                // An unknown array does not throw; the error comes back in ReadStatus.
                Assert.Equal(ECMServicesErrorCodes.ErrorFromECU, reader.GetArrayValue(0x99, 0, Protocol.Simulator).ReadStatus);

                Assert.Equal(79012345, reader.GetDataPlateParameterValue(0x00160001, 0, Protocol.Simulator).ValueAs<int>());
                // Each pair holds an id and 0; the answer is a list of strings, here one item.
                Assert.Equal(new List<string> { "800" }, reader.GetDM30MessageValue(null, 0, Protocol.Simulator, new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(0x00120001, 0) }));
                connection.Disconnect(false);
            }
            finally
            {
                Stop(device);
            }
        }

        [Fact]
        public void DataServicesWriteAnEnumerationByItsText()
        {
            ProtocolSimDevice device = StartSimulatedEcm();
            try
            {
                // Uses the KernelServicesTests helpers, which create the kernel and connect in one
                // call.
                ECMServices kernel = KernelServicesTests.CreateKernel();
                IConnection connection = KernelServicesTests.Connect(kernel);
                IECUDataService data = kernel.GetDataServices(connection.ConnectionId).AddECUDataService(connection.ConnectionId);
                // The text is cast to object; the check reads the device's DataManager directly,
                // not through the kernel.
                data.WriteParameter(0x00130001, (object)"Off", false, false);
                Assert.Equal("Off", device.DataManager.GetStringParameterValue(0x00130001));
            }
            finally
            {
                Stop(device);
            }
        }

        [Fact]
        public void BroadcastMonitorHandsTheEcmsBroadcastsToItsClient()
        {
            ProtocolSimDevice device = StartSimulatedEcm();
            try
            {
                // The broadcast is set up and saved on the device before the kernel connects.
                device.BroadcastManager.AddBroadcast(1, "ENGINE_SPEED=800");
                device.BroadcastManager.SaveConfiguration(device.NemesisCoreResponseManager, 0, 50);
                ECMServices kernel = KernelServicesTests.CreateKernel();
                IConnection connection = KernelServicesTests.Connect(kernel);
                IMonitorService monitor = kernel.MonitorServices.AddBroadcastMonitorService(connection.ConnectionId);
                // The ECU id comes from the connection's system at address 0.
                monitor.AddParameter(1179649, connection.Systems[0].GetECUByAddress(0).Id, 0, TriggerType.Periodic);
                // A blocking collection lets the test wait for an event raised on another thread;
                // TryTake waits up to 2000 ms.
                var received = new System.Collections.Concurrent.BlockingCollection<MonitorParameterReceivedEventArgs>();
                // The handler is attached before StartMonitoring so the first broadcast is not
                // missed.
                monitor.MonitorParameterReceived += (sender, e) => received.Add(e);
                monitor.StartMonitoring();
                MonitorParameterReceivedEventArgs value;
                Assert.True(received.TryTake(out value, 2000));
                // Monitoring stops before the received value is checked.
                monitor.StopMonitoring();

                Assert.Equal("ENGINE_SPEED", value.Parameter);
                Assert.Equal("800", value.Value);
            }
            finally
            {
                Stop(device);
            }
        }

        [Fact]
        public void ConnectionReportsItsEcuLostWhenTheSimulatedEcmStops()
        {
            ProtocolSimDevice device = StartSimulatedEcm();
            // Collects each status the connection reports, for the assert after the device stops.
            var statuses = new List<ConnectionStatus>();
            IConnection connection;
            try
            {
                connection = CreateKernel().Connections.Add(ConnectionType.Simulator, true);
                ((ISystemConnector)connection).Connect(new SimulatorConnectionConfiguration());
                // Attached after Connect, so only changes after connecting are recorded.
                connection.ConnectionStatusChanged += (sender, e) => statuses.Add(e.Status);
            }
            finally
            {
                // Stopping the device here is what the test observes; the single assert below
                // requires exactly one status change, ConnectionToECULost.
                Stop(device);
            }
            Assert.Equal(ConnectionStatus.ConnectionToECULost, Assert.Single(statuses));
            // The connection is still disconnected after the ECU is lost, to release it.
            connection.Disconnect(false);
        }

        [Fact]
        public void ImageConnectionReadsTheImagesParameters()
        {
            ECMServices kernel = CreateKernel();
            // No device is started; this connection reads only from the image file.
            IConnection connection = kernel.Connections.Add(ConnectionType.Image, true);
            ((ISystemConnector)connection).Connect(new ImageConnectionConfiguration { ImageFilePath = SampleImage });
            Assert.True(connection.IsConnected);

            IReader reader = Connector(kernel).GetReader(connection.ConnectionId);
            // Parameters are named by numeric strings under the Image protocol.
            Assert.Equal("700", reader.GetParameterValue("1179651", 0, Protocol.Image).ValueAs<string>());
            Assert.Equal("Auto", reader.GetParameterValue("1245185", 0, Protocol.Image).ValueAs<string>());
            // An unknown id gives InvalidToken in ReadStatus, not an exception.
            Assert.Equal(ECMServicesErrorCodes.InvalidToken, reader.GetParameterValue("999", 0, Protocol.Image).ReadStatus);
            // The data plate read by the same numeric id gives the same value, 700.
            Assert.Equal("700", reader.GetDataPlateParameterValue(1179651, 0, Protocol.Image).ValueAs<string>());
            connection.Disconnect(false);
            Assert.False(connection.IsConnected);
        }

        [Fact]
        public void ConnectionFailsWithoutASimulatedEcmAndInitializeChecksTheIclFolder()
        {
            // No simulated device is running, so Connect throws NoDevicesDetected and the
            // connection stays down.
            ECMServices kernel = CreateKernel();
            IConnection connection = kernel.Connections.Add(ConnectionType.Simulator, true);
            var error = Assert.Throws<ECMServicesException>(() => ((ISystemConnector)connection).Connect(new SimulatorConnectionConfiguration()));
            Assert.Equal(ECMServicesErrorCodes.NoDevicesDetected, error.ErrorCode);
            Assert.False(connection.IsConnected);

            // A fresh ECMServices with a folder that does not exist throws from Initialize.
            Assert.Throws<ECMServicesException>(() => new ECMServices().Initialize(null, null, null, Path.Combine(Root, "no_such_folder"), null, null, null));
        }

        [Fact]
        public void NetworkServicesDetectTheSimulatedEcmOnThePhysicalDatalink()
        {
            ProtocolSimDevice device = StartSimulatedEcm();
            try
            {
                ECMServices kernel = CreateKernel();
                // Detect returns the systems without adding a connection, which is why Count stays
                // 0.
                ISystems systems = kernel.Connections.Detect(new PhysicalConnectionConfiguration());
                Assert.Equal(0, systems[0].GetECUByAddress(0).SourceAddress);
                Assert.Equal(0, kernel.Connections.Count);

                // A connection for the detected system reaches its ECM.
                IConnection connection = kernel.Connections.AddConnectionForSystem(systems[0]);
                Assert.True(connection.IsConnected);
                // The reader for the detected system's connection reads under Protocol.J1939.
                Assert.Equal(800, Connector(kernel).GetReader(connection.ConnectionId).GetParameterValue("ENGINE_SPEED", 0, Protocol.J1939).ValueAs<int>());
                connection.Disconnect(false);

                // With a simulator configuration and 1, Detect finds no system.
                Assert.Empty(kernel.NetworkServices.Detect(new SimulatorConnectionConfiguration(), 1));
            }
            finally
            {
                Stop(device);
            }
        }

        [Fact]
        public void PreGtisKernelConnectsOverJ1939AndReads()
        {
            ProtocolSimDevice device = StartSimulatedEcm();
            try
            {
                // The PreGTIS kernel comes from a kernel created with the same ICL folder.
                IECMServices preGtis = CreateKernel().PreGTISECMServices;
                IConnection connection = preGtis.Connections.Add(ConnectionType.J1939, true);
                ((ISystemConnector)connection).Connect(new PhysicalConnectionConfiguration());
                Assert.True(connection.IsConnected);
                // Connecting makes this connection the active one.
                Assert.Equal(connection.ConnectionId, preGtis.Connections.ActiveConnectionId);

                // The PreGTIS connector is reached through its own CommunicationServices type, not
                // ICommunicationServices.
                var reader = ((PreGTIS45Communication.CommunicationServices)preGtis.CommunicationServices).Connector.GetReader(connection.ConnectionId);
                Assert.Equal(800, reader.GetParameterValue("ENGINE_SPEED", 0, PreGTIS45.Protocol.J1939).ValueAs<int>());
                // An unknown name gives ErrorFromECU in ReadStatus rather than throwing.
                Assert.Equal(ECMServicesErrorCodes.ErrorFromECU, reader.GetParameterValue("NO_SUCH", 0, PreGTIS45.Protocol.J1939).ReadStatus);

                // A connection type with no connection class gives none.
                Assert.Null(preGtis.Connections.Add(ConnectionType.Physical, true));
                connection.Disconnect(false);
                Assert.False(connection.IsConnected);
            }
            finally
            {
                Stop(device);
            }
        }

        [Fact]
        public void PreGtisOperationGivesTheEcmsAnswerNotItsArguments()
        {
            ProtocolSimDevice device = StartSimulatedEcm();
            try
            {
                IECMServices preGtis = CreateKernel().PreGTISECMServices;
                IConnection connection = preGtis.Connections.Add(ConnectionType.J1939, true);
                ((ISystemConnector)connection).Connect(new PhysicalConnectionConfiguration());
                var writer = ((PreGTIS45Communication.CommunicationServices)preGtis.CommunicationServices).Connector.GetWriter(connection.ConnectionId);
                var arguments = new Dictionary<object, object> { { "SEC_KEY", 1 } };

                // The outputs are the ECM's answer: the argument SEC_KEY is not one of them.
                PreGTIS45.IParameterValues outputs = writer.ExecuteOperation("Reset fault codes", arguments, 0, PreGTIS45.Protocol.J1939);
                // The output parameter is converted to uint so the compare works whatever integer
                // type is boxed.
                Assert.DoesNotContain(outputs, value => System.Convert.ToUInt32(value.ParameterAs<object>()) == 0x00130002u);

                // An operation the ECM does not define comes back refused (null).
                Assert.Null(writer.ExecuteOperation("No such operation", arguments, 0, PreGTIS45.Protocol.J1939));
                connection.Disconnect(false);
            }
            finally
            {
                Stop(device);
            }
        }

        [Fact]
        public void PreGtisLogKeepsLoggingAfterASaveToAFileThatExists()
        {
            // GetTempFileName creates both files, so the copy target already exists when SaveTo
            // runs.
            string logFile = Path.GetTempFileName(), copy = Path.GetTempFileName();
            var log = new Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45.LogFiles.XmlLogfile(logFile);
            // The copy's file exists already: the save fails, and the log goes on.
            Assert.Throws<IOException>(() => log.SaveTo(copy));
            // Header info added after the failed SaveTo still reaches the log file through Save.
            log.AddHeaderInfo("Engine", "ISX15");
            log.Save();
            Assert.Contains("ISX15", File.ReadAllText(logFile));
        }

        [Fact]
        public void EcuModuleAccessServesTheIclDefinitionsTheKernelWasGiven()
        {
            // Called only for its side effect: Initialize with the ICL folder prepares what
            // EcuServices.Instance serves below, so it must run first.
            CreateKernel();
            EcuModuleAccess.EcuServices ecu = EcuModuleAccess.EcuServices.Instance;
            Assert.Contains(1001, ecu.GetTokens(1));

            // Connection id 11 keys every later call, including Disconnect in the finally block.
            ecu.ConnectToSimulator(11, new SimulatorConnectionConfiguration { DetectType = 1 });
            try
            {
                Assert.Equal(800, ecu.GetParameterValue(11, 0, 1001).ValueAs<int>());
                // 1003 is write-blocked until 1004 holds a value.
                Assert.Equal(ECMServicesErrorCodes.ParameterWriteBlocked, Assert.Throws<ECMServicesException>(() => ecu.SetParameterValue(11, 0, 1003, 750)).ErrorCode);
                // Setting 1004 first unblocks the write to 1003.
                ecu.SetParameterValue(11, 0, 1004, 1);
                ecu.SetParameterValue(11, 0, 1003, 750);
                Assert.Equal(750, ecu.GetParameterValue(11, 0, 1003).ValueAs<int>());
            }
            finally
            {
                // Runs even when an assert fails, so id 11 is free for later use.
                ecu.Disconnect(11);
            }
        }

        [Fact]
        public void MessageLoggerWritesToTheLogFile()
        {
            // The GUID makes the text unique, so Contains cannot match a line from an earlier run.
            string text = "kernel test " + System.Guid.NewGuid();
            Torlalor.INSITE.MessageLogger.Logger.Log(Torlalor.INSITE.MessageLogger.MessageType.Error, text);
            // The logged line is expected to carry the message type in brackets before the text.
            Assert.Contains("[Error] " + text, File.ReadAllText(Torlalor.INSITE.MessageLogger.LogFile.FilePath));
        }
    }
}
