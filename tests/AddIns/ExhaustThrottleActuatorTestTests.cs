using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ECMTESTAPILib;
using Nemesis;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.ExhaustThrottleActuatorTest;
using Torlalor.K2.Unified;
using Torlalor.SI.Error;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 136, the exhaust throttle actuator test, opened by the host example on a simulated ECM: the
    /// page shows the throttle positions and the status the ECM reports; the host's Start (once
    /// the instructions are confirmed) puts the ECM in the protocol mode, runs the precondition
    /// requests and the test operation, and Stop stops it.
    /// </summary>
    public class ExhaustThrottleActuatorTestTests
    {
        private const string ViewProgId = "Torlalor.ExhaustThrottleActuatorTestView.1";
        private const string ModelProgId = "Torlalor.ExhaustThrottleActuatorTestModel.1";
        private const string Operation = "EXHAUST_THROTTLE_ACTUATOR_TEST";
        private const string ProtocolMode = "ETA_PROTOCOL_MODE";
        private const uint EngineSpeed = 0x00120001;
        private const uint TestStatus = 16831899;
        private const uint TestEnable = 16831898;

        private static string Status(Control page)
        {
            return Find(page, "Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(300);
        }

        /// <summary>
        /// The precondition requests the ECM was asked: the service port unlock and the
        /// precondition check take no inputs, so the request table counts them in one row, named
        /// by the last (the check).
        /// </summary>
        private static int PreconditionRequests(ProtocolSimDevice device)
        {
            return device.IncomingRequestTable.Rows.Cast<DataRow>()
                .Where(row => Convert.ToString(row["RqstType"]) == "Control" && Convert.ToString(row["Id"]) == string.Empty)
                .Sum(row => Convert.ToString(row["Data"]) == "ETA_PRECONDITION_TEST_STATUS" ? Convert.ToInt32(row["Count"]) : 0);
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheThrottleAndStartsAndStopsTheTestOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal("The test is not running.", Status(page));
                Assert.Equal(new[] { "Exhaust Air Throttle Position", "98", "%" }, Row(grid, 1));
                Assert.Equal(new[] { "Exhaust Air Throttle Position Commanded", "100", "%" }, Row(grid, 2));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Answer("OK");
                Click(page, "Start");
                Assert.Equal(2, PreconditionRequests(device));
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => ControlRequests(device, ProtocolMode) == 1));
                Assert.Equal("The test is running.", Status(page));
                Assert.True(IsTestActive(page));
                Assert.True(PumpUntil(() => Convert.ToString(grid[1, 1]) == "49" && Convert.ToString(grid[2, 1]) == "50"));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => ControlRequests(device, ProtocolMode) == 2));
                Assert.Equal("The test is not running.", Status(page));
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void AStartIsRefusedByTheUserByTheEcmsEnableOrPreconditionAndTheEcmEndsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Cancel on the instructions starts nothing.
                Answer("Cancel");
                Click(page, "Start");
                Assert.Equal(0, PreconditionRequests(device));

                // With the engine running, the precondition check refuses the test: its status is
                // shown, the test operation is not run and the protocol mode is left.
                Answer("OK");
                Click(page, "Start");
                Assert.Equal(2, PreconditionRequests(device));
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("The test cannot run: engine speed detected. Stop the engine and start the test again.", Status(page));
                Assert.False(IsTestActive(page));
                Assert.True(PumpUntil(() => ControlRequests(device, ProtocolMode) == 2));

                // The ECM ends a running test with its result.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Answer("OK");
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(TestStatus, "21", null);
                Assert.True(PumpUntil(() => Status(page) == "Test passed."));
                Assert.True(PumpUntil(() => !IsTestActive(page)));

                // A test the ECM does not enable is not started, and the page says so.
                device.DataManager.SetParameterValue(TestEnable, "0", null);
                Click(page, "Start");
                Assert.Equal(4, PreconditionRequests(device));
                Assert.Equal("The ECM does not enable this test.", Status(page));
            });
        }

        [Fact]
        public void AStopTheEcmDoesNotTakeIsReportedAndTheTestGoesOn()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Answer("OK");
                Click(page, "Start");
                Assert.True(IsTestActive(page));

                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.True(IsTestActive(page));
                ErrorDialog error = Application.OpenForms.OfType<ErrorDialog>().Single();
                Assert.StartsWith("The ECM did not stop the test: ", error.Controls["lblMessage"].Text);
                error.Close();
            });
            Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
        }

        [Fact]
        public void AProtocolModeRequestThatDoesNotReachTheEcmLeavesItsErrorAsTheStatus()
        {
            // No ECU data service: the request is not run, and its error is the status, not a success.
            new ProtoOperation(new InsiteKernel(null), OperationInputArgument.Start);
            Assert.True(PumpUntil(() => ProtoOperation.OperationStatus == unchecked((uint)OperationError.NotRun)));
        }

        private static string[] Row(C1FlexGrid grid, int row)
        {
            return Enumerable.Range(0, 3).Select(column => Convert.ToString(grid[row, column])).ToArray();
        }
    }
}
