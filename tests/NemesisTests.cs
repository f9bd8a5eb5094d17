/*
 * Tests drive a simulated ECM without its application facade: each builds a ProtocolSimDevice
 * through CreateDevice, starts it, and sends CallbackData requests through the ConnectionManager
 * singleton, addressed by the device's SimID. Each test then checks the answer, the values in the
 * device's DataManager, or the code of the NemesisException thrown. Canned answers are set up by
 * pairing an Event from EventFactory with Tasks from TaskDispatcher and registering both on the
 * device's core response manager, which also holds the broadcast table. ConnectionManager and
 * DeviceManager are shared singletons, so the tests give their devices distinct addresses, apart
 * from one deliberate duplicate, and tear each device down in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using EventRecords;
using Nemesis;
using NemesisCore;
using TaskBuilders;
using Xunit;
using CoreTask = NemesisCore.Task;

namespace Torlalor.Tests
{
    /// <summary>
    /// The Nemesis ECM simulator. Its application facade stands behind the Nemesis licence, which
    /// the stand-in refuses, so each job starts from the classes just behind it: a simulated
    /// device (DeviceConfig, DeviceManager, ProtocolSimDevice) on the sample CBF, the task
    /// dispatcher and event factory that build responses, and the broadcast table.
    /// </summary>
    public class NemesisTests
    {
        /// <summary>
        /// Resolved from the folder found by UpdateManagerTests.RepositoryRoot, so these tests
        /// depend on that repository layout; every device here except the one built to fail on a
        /// missing file loads this CBF.
        /// </summary>
        private static readonly string SampleCbf = Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf");

        /// <summary>
        /// Builds a configured but stopped device: the caller must still call StartSimulation, and
        /// may change the DeviceConfig in between, as the GTIS4 test does with the type.
        /// ConnectionManager.Initialize runs on every call, so once per device.
        /// </summary>
        private static ProtocolSimDevice CreateDevice(int address, string cbfFile)
        {
            ConnectionManager.Initialize();
            var device = new ProtocolSimDevice();
            // The device manager numbers the devices it is given; the address is set after.
            DeviceManager.Instance.AddDevices(device);
            device.DeviceConfig.DeviceType = DeviceTypes.CLIP;
            device.DeviceConfig.DeviceAddr = address;
            device.DeviceConfig.CbfFilePath = cbfFile;
            // Runs after the type, address and CBF path are set and before any start; every device
            // made here is later undone with DeleteSimInfo.
            device.CreateSimInfo();
            return device;
        }

        /// <summary>
        /// Teardown for a device that was started: its simulation stops before its sim info is
        /// deleted. Devices whose start threw get only DeleteSimInfo.
        /// </summary>
        private static void Remove(ProtocolSimDevice device)
        {
            device.StopSimulation();
            device.DeleteSimInfo();
        }

        [Fact]
        public void ConfiguresASimulatedEcmFromItsCbfFile()
        {
            // The facade getter itself throws, which is why the device is assembled from its parts
            // below.
            Assert.Throws<NemesisException>(() => NemesisAppFacade.Instance);
            ProtocolSimDevice device = CreateDevice(1, SampleCbf);
            try
            {
                device.StartSimulation();
                Assert.True(device.IsRunning);
                DataManager data = device.DataManager;
                // With no task registered, a read comes straight from the parameter table loaded
                // from the CBF.
                Assert.Equal("800", data.GetStringParameterValue(0x00120001));
                Assert.Equal(0x00130001u, data.GetParameterId("FAN_CONTROL_MODE"));
                Assert.Equal("Auto", data.GetStringParameterValue(0x00130001));
                // ENGINE_SPEED_LIMIT is IDLE_SPEED_SETPOINT * 3.
                Assert.Equal("2100", data.GetStringParameterValue(0x00140002));
                // An unknown name is reported by an exception with the UNKNOWN_PARAMETER code
                // rather than by a sentinel id.
                Assert.Equal(NemesisExceptionCode_t.UNKNOWN_PARAMETER, Assert.Throws<NemesisException>(() => data.GetParameterId("NO_SUCH")).getExceptionCode());

                // A second device of the same type at the same address.
                ProtocolSimDevice twin = CreateDevice(1, SampleCbf);
                try
                {
                    // The first device is still running at this address with the same type, so the
                    // twin's start is refused with DUPLICATE_ADDRESS.
                    Assert.Equal(NemesisExceptionCode_t.DUPLICATE_ADDRESS, Assert.Throws<NemesisException>(() => twin.StartSimulation()).getExceptionCode());
                }
                finally
                {
                    // The twin never started, so stopping it is skipped and only its sim info is
                    // removed.
                    twin.DeleteSimInfo();
                }
            }
            finally
            {
                Remove(device);
            }

            // The path points into the temp folder at a file the test never creates, so the start
            // fails on it.
            ProtocolSimDevice lost = CreateDevice(2, Path.Combine(Path.GetTempPath(), "no-such.cbf"));
            try
            {
                Assert.Equal(NemesisExceptionCode_t.FILE_NOT_FOUND, Assert.Throws<NemesisException>(() => lost.StartSimulation()).getExceptionCode());
                // A failed start leaves the device stopped.
                Assert.False(lost.IsRunning);
            }
            finally
            {
                lost.DeleteSimInfo();
            }
        }

        [Fact]
        public void AnswersAReadByIdAndAWriteByNameTask()
        {
            ProtocolSimDevice device = CreateDevice(3, SampleCbf);
            try
            {
                device.StartSimulation();
                // A fresh EventFactory and TaskDispatcher per test; events are bound to the device
                // through its DataManager, tasks through its SimID.
                var events = new EventFactory();
                var tasks = new TaskDispatcher();
                NemesisCore.ResponseManager responses = device.NemesisCoreResponseManager;

                // Read-by-id: a read of ENGINE_SPEED is answered 1500 by the task, not the table.
                Event read = events.CreateEvent(null, new ReadByIDEventParameters(new Dictionary<uint, object> { { 0x00120001, null } }), device.DataManager, ManipulationType.Create);
                // The task's dictionary supplies the answer value per id together with
                // CMD_NO_ERROR.
                CoreTask readTask = tasks.DispatchTask(null, new ReadByIDTaskParameters(0, 0, ErrorCode.CMD_NO_ERROR, new Dictionary<uint, string> { { 0x00120001, "1500" } }), device.SimID, ManipulationType.Create);
                // The event decides which requests the task list answers; AddEventTask returns an
                // event id, which the write case below keeps so it can remove its pairing.
                responses.AddEventTask(read, new ResponseTask(new List<CoreTask> { readTask }, false, device.SimID));
                // The request reads two ids, but the event covers only the first.
                CallbackData answer = ConnectionManager.Instance.SendRequest(device.SimID, new CallbackData(CallbackData.RequestTypes.Read, new List<uint> { 0x00120001, 0x00120002 }, null));
                Assert.True(answer.AnsweredByTask);
                // The covered id gets the task's 1500 instead of the table's 800 read in the first
                // test, while the uncovered id below still comes from the table.
                Assert.Equal("1500", answer.Values[0x00120001]);
                Assert.Equal("85", answer.Values[0x00120002]);

                // Write-by-name (table 0x12, offset 3: IDLE_SPEED_SETPOINT) answered with an error.
                var name = new NameOffset { ParameterNameTableName = 0x12, ParameterNameTableOffset = 3 };
                // This event names the parameter by name table and offset rather than by id, with
                // its value left null.
                Event write = events.CreateEvent(null, new WriteByNameEventParameters(new Dictionary<NameOffset, string> { { name, null } }), device.DataManager, ManipulationType.Create);
                CoreTask writeTask = tasks.DispatchTask(null, new WriteByNameTaskParameters(0, 0, new List<NameOffset> { name }, ErrorCode.CMD_ERROR_INVALID_PARAMETER), device.SimID, ManipulationType.Create);
                // The returned id is what RemoveEvent needs later to drop this pairing.
                int writeEvent = responses.AddEventTask(write, new ResponseTask(new List<CoreTask> { writeTask }, false, device.SimID));
                // The request addresses the parameter by id 0x00120003, yet the name-based event
                // catches it, so that id and table 0x12 offset 3 refer to the same parameter.
                var request = new CallbackData(CallbackData.RequestTypes.Write, new List<uint> { 0x00120003 }, null);
                request.Values[0x00120003] = "900";
                Assert.Equal(CoreTask.CommandErrorCode.CMD_ERROR_INVALID_PARAMETER, ConnectionManager.Instance.SendRequest(device.SimID, request).ErrorCode);
                // The task's error also stops the write: the value stays at the 700 it had before.
                Assert.Equal("700", device.DataManager.GetStringParameterValue(0x00120003));

                // Without the task the write is stored, and the formula that uses it follows.
                responses.RemoveEvent(writeEvent);
                // A new request is built rather than reusing the one answered above.
                request = new CallbackData(CallbackData.RequestTypes.Write, new List<uint> { 0x00120003 }, null);
                request.Values[0x00120003] = "900";
                ConnectionManager.Instance.SendRequest(device.SimID, request);
                // Worked: before the write the limit was 700 * 3 = 2100; once the setpoint is 900
                // it reads 900 * 3 = 2700.
                Assert.Equal("2700", device.DataManager.GetStringParameterValue(0x00140002));

                // Mistakes: an id the ECM does not have, an event that is not there.
                CallbackData unknown = ConnectionManager.Instance.SendRequest(device.SimID, new CallbackData(CallbackData.RequestTypes.Read, new List<uint> { 0x00990001 }, null));
                // An id the CBF lacks comes back as an error code in the answer, not as an
                // exception.
                Assert.Equal(CoreTask.CommandErrorCode.CMD_ERROR_INVALID_PARAMETER, unknown.ErrorCode);
                // 999 was never returned by AddEventTask, so removing it throws with
                // INVALID_ARGUMENT.
                Assert.Equal(NemesisExceptionCode_t.INVALID_ARGUMENT, Assert.Throws<NemesisException>(() => responses.RemoveEvent(999)).getExceptionCode());
            }
            finally
            {
                Remove(device);
            }
        }

        [Fact]
        public void ModifiesAStartStopTaskInPlace()
        {
            // The same parameters object serves both dispatches and is changed between them.
            var parameters = new StartStopTaskParameters { EventID = 1 };
            var tasks = new TaskDispatcher();
            // Create with no existing task builds a new StartStopTask; the device id is 0 because
            // no device is involved.
            var task = (StartStopTask)tasks.DispatchTask(null, parameters, 0, ManipulationType.Create);
            parameters.EventID = 2;
            parameters.SelectedIndex = 1;
            // Modify with the existing task updates that instance and returns it instead of
            // building a new one.
            Assert.Same(task, tasks.DispatchTask(task, parameters, 0, ManipulationType.Modify));
            Assert.Equal(2, task.EventId);
            // SelectedIndex 1 maps to StartStopEnum_t.Stop.
            Assert.Equal(StartStopEnum_t.Stop, task.Action);
        }

        [Fact]
        public void PlaysABroadcastTableOnTheDatalink()
        {
            // The mock datalink server is a shared instance; the client handle opened on it is
            // disconnected in the finally block.
            Briridex.RP1210MockServer datalink = Nemesis.RP1210MockServerFactory.Instance;
            // The listener connects before the device starts, so it is already there for the first
            // broadcast.
            short listener = datalink.ClientConnect(1, Encoding.ASCII.GetBytes("J1939"), null, 0, 0, 0);
            ProtocolSimDevice device = CreateDevice(4, SampleCbf);
            try
            {
                // One broadcast row is added to the device's table before anything is saved.
                device.BroadcastManager.AddBroadcast(1, "ENGINE_SPEED=800");
                // The table is saved into the core response manager, and only after that is the
                // simulation started.
                device.BroadcastManager.SaveConfiguration(device.NemesisCoreResponseManager, 3, 50);
                device.StartSimulation();
                for (int i = 0; i < 3; i++)
                {
                    // Each read is expected to return 20 bytes, three times in a row.
                    Assert.Equal(20, datalink.ReadMessage(listener, out byte[] packet, 100, true));
                    // Worked: the 16 characters of "ENGINE_SPEED=800" start at offset 4, so 4
                    // leading bytes plus 16 give the 20 bytes read.
                    Assert.Equal("ENGINE_SPEED=800", Encoding.ASCII.GetString(packet, 4, 16));
                }

                // The table shown for the device comes back from the core's response manager.
                var table = new BroadcastManager();
                // A separate BroadcastManager loading from the same response manager finds the one
                // saved row, which shows that SaveConfiguration stored it there.
                table.LoadConfiguration(device.NemesisCoreResponseManager);
                Assert.Single(table.BroadcastList.Rows.Cast<System.Data.DataRow>());
                // A null event and task are refused with INVALID_ARGUMENTS, a different code from
                // the INVALID_ARGUMENT of RemoveEvent.
                Assert.Equal(NemesisExceptionCode_t.INVALID_ARGUMENTS, Assert.Throws<NemesisException>(() => { device.NemesisCoreResponseManager.AddEventTask(null, null); }).getExceptionCode());
            }
            finally
            {
                // The device is removed before the listener disconnects.
                Remove(device);
                datalink.ClientDisconnect(listener);
            }
        }

        [Fact]
        public void RunsTheOperationsItsCbfDefinesAndRefusesOthers()
        {
            ProtocolSimDevice device = CreateDevice(6, SampleCbf);
            try
            {
                device.StartSimulation();
                // The override's test state 0 (start) sets its state to 1 (active), its output.
                var request = new CallbackData(CallbackData.RequestTypes.Control, new List<uint> { 16788037 }, "HYBRID_ENG_STARTSTOP_OVERRIDE");
                // The test state is sent as the value of the operation's input id.
                request.Values[16788037] = "0";
                CallbackData answer = ConnectionManager.Instance.SendRequest(device.SimID, request);
                Assert.Equal(CoreTask.CommandErrorCode.CMD_NO_ERROR, answer.ErrorCode);
                // The answer holds only the operation's output id and its value; xUnit compares
                // the dictionaries entry by entry.
                Assert.Equal(new Dictionary<uint, string> { { 16824570, "1" } }, answer.Values);
                // The output is also written into the parameter table, so later reads see it.
                Assert.Equal("1", device.DataManager.GetStringParameterValue(16824570));

                // Its input missing; an operation, and a service, the CBF does not define.
                Assert.Equal(CoreTask.CommandErrorCode.CMD_ERROR_INVALID_PARAMETER, ConnectionManager.Instance.SendRequest(device.SimID, new CallbackData(CallbackData.RequestTypes.Control, null, "HYBRID_ENG_STARTSTOP_OVERRIDE")).ErrorCode);
                // An operation name the CBF lacks gets a NACK response type rather than an error
                // code.
                Assert.Equal(CoreTask.CommandResponseType.CMD_RESPONSE_NACK, ConnectionManager.Instance.SendRequest(device.SimID, new CallbackData(CallbackData.RequestTypes.Control, null, "No such operation")).ResponseType);
                // Services are chosen by the id in the id list: id 1 is acknowledged, id 9 is
                // refused.
                Assert.Equal(CoreTask.CommandResponseType.CMD_RESPONSE_ACK, ConnectionManager.Instance.SendRequest(device.SimID, new CallbackData(CallbackData.RequestTypes.Service, new List<uint> { 1 }, null)).ResponseType);
                Assert.Equal(CoreTask.CommandResponseType.CMD_RESPONSE_NACK, ConnectionManager.Instance.SendRequest(device.SimID, new CallbackData(CallbackData.RequestTypes.Service, new List<uint> { 9 }, null)).ResponseType);
                // A request without ids is logged too.
                Assert.Contains(device.IncomingRequestTable.Rows.Cast<System.Data.DataRow>(), row => Convert.ToString(row["Data"]) == "No such operation");
            }
            finally
            {
                Remove(device);
            }
        }

        [Fact]
        public void AResetSwitchesAGtis4Device()
        {
            ProtocolSimDevice device = CreateDevice(7, SampleCbf);
            try
            {
                // The type is changed after CreateDevice set CLIP but before the start, so the
                // device runs as a GTIS4.
                device.DeviceConfig.DeviceType = DeviceTypes.GTIS4;
                device.StartSimulation();
                // Starts at -1 so the assertion can tell whether the handler ran.
                int switched = -1;
                // The handler is attached after the start and records the SimID the event passes.
                device.DeviceSwitch += simId => switched = simId;
                // The assertion right after requires DeviceSwitch to be raised before SendRequest
                // returns.
                ConnectionManager.Instance.SendRequest(device.SimID, new CallbackData(CallbackData.RequestTypes.Reset, null, null));
                Assert.Equal(device.SimID, switched);
            }
            finally
            {
                Remove(device);
            }
        }

        [Fact]
        public unsafe void J1939CppCommandsAreSecuredWhileSecKeyReadsZero()
        {
            ProtocolSimDevice device = CreateDevice(5, SampleCbf);
            try
            {
                device.StartSimulation();
                // Before the write, command 68 is not secured.
                Assert.False(Module1.IsSecuredCommand(null, device.SimID, 68));
                // Writes "0" to the parameter the test name calls the security key, through the
                // same request path as any other write.
                var request = new CallbackData(CallbackData.RequestTypes.Write, new List<uint> { 0x00130002 }, null);
                request.Values[0x00130002] = "0";
                ConnectionManager.Instance.SendRequest(device.SimID, request);
                // Once that key reads zero, command 68 counts as secured.
                Assert.True(Module1.IsSecuredCommand(null, device.SimID, 68));
                // A command byte that cannot be secured.
                Assert.False(Module1.IsSecuredCommand(null, device.SimID, 1));
            }
            finally
            {
                Remove(device);
            }
        }
    }
}
