/*
 * Drives the charge throttle actuator test page through the shared host helpers. Each fact opens
 * the page on a device and connection with OnPage, writes parameter values through the device's
 * DataManager, and presses page buttons. It then checks the monitor grid, the status text,
 * IsTestActive and the number of control requests for the operation. The facts cover a run to its
 * pass, the Battery Conservation refusal, the engine speed, fault and fail endings, and operations
 * the disconnected ECM does not take.
 */
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 029, the charge throttle actuator test (contract only: its model, view and presenter are
    /// written here), opened by the host example on a simulated ECM: the page shows the monitors
    /// and the status the ECM reports, and the host's Start and Stop run the test's operation.
    /// </summary>
    public class ChargeThrottleActuatorTestTests
    {
        /// <summary>
        /// The view and model ProgIds that every fact hands to OnPage to open the page.
        /// </summary>
        private const string ViewProgId = "Torlalor.ChargeThrottleActuatorTestView.1";
        private const string ModelProgId = "Torlalor.ChargeThrottleActuatorTestModel.1";
        /// <summary>
        /// The operation name the request counts are taken for; each count is cumulative for the
        /// page opened by one OnPage call.
        /// </summary>
        private const string Operation = "CHARGE_THROTTLE_ACTUATOR_TEST";
        private const uint ActuatorFault = 0x00290006;
        private const uint PositionDeviation = 0x00290007;
        private const uint TestComplete = 0x00290008;
        private const uint BatteryConservation = 0x01350005;
        /// <summary>
        /// While this parameter is nonzero (800 when the page opens), Start ends with the
        /// engine-speed status, so facts that need a running test write 0 here first.
        /// </summary>
        private const uint EngineSpeed = 16782467;

        /// <summary>
        /// Reads the status from the first child of the control Find returns for Test Status;
        /// Controls[0] throws if that control has no children.
        /// </summary>
        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // Pump(300) follows each press, so the asserts that come after a Click run after that
            // pump.
            Pump(300);
        }

        private static bool IsTestActive(Form page)
        {
            // The page is cast to IECMTestPageOperation2 to ask it whether the test runs; the cast
            // throws if the page does not implement that interface.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>
        /// The messages of the errors the page shows; the errors are closed.
        /// </summary>
        private static string[] CloseErrors()
        {
            // ToArray snapshots the open dialogs, because closing a form removes it from
            // Application.OpenForms and the collection must not change while it is enumerated.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            // Messages are read before any dialog closes, in Application.OpenForms order, which
            // fixes the order of the returned array that the asserts compare.
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            errors.ToList().ForEach(error => error.Close());
            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmMonitorsAndStatusAndRunsTheTestToItsPass()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Row 0 holds the column headers and rows 1 to 3 the monitors, each as name, value
                // and unit.
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "Charge Throttle Commanded Position", "0", "%" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(new object[] { "Charge Throttle Position", "0", "%" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal("The test is not running.", Status(page));

                // Engine speed is set to 0 so that Start runs the test instead of ending with the
                // engine-speed status.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The test is active.", Status(page));
                // PumpUntil waits for the commanded and actual positions the monitors read once
                // the test runs.
                Assert.True(PumpUntil(() => "50".Equals(grid[2, 1]) && "51".Equals(grid[3, 1])));

                // A second Start sends nothing to the running test; the ECM ends it with its pass.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // With no position deviation written, completion ends in the pass; the fail fact
                // writes a deviation first.
                device.DataManager.SetParameterValue(TestComplete, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test passed: the charge throttle follows its commanded position.", Status(page));

                // Started again, it is stopped by Stop, and once more when the page closes.
                Click(page, "Start");
                Click(page, "Stop");
                Assert.Equal("The test is not running.", Status(page));
                Assert.False(IsTestActive(page));
                Click(page, "Start");
                page.Close();
                // The count goes 1 on the first Start, stays 1 on the ignored one, and becomes 2
                // on the Start after the pass, 3 on Stop, 4 on the last Start and 5 on the stop
                // the close sends.
                Assert.Equal(5, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void BatteryConservationEnabledRefusesTheStart()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                device.DataManager.SetParameterValue(BatteryConservation, "1", null);
                // The OK answer is set up before the Start that Battery Conservation refuses, and
                // that Start sends no request.
                Answer("OK");
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));

                // Clearing Battery Conservation lets the very next Start send its one request.
                device.DataManager.SetParameterValue(BatteryConservation, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
            });
        }

        [Fact]
        public void EngineSpeedFaultConditionsOrAFailTheEcmReportsEndTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Engine speed still reads its initial 800, so this Start ends at once with the
                // engine-speed status.
                Click(page, "Start");
                Assert.Equal("The test stopped: engine speed was detected. Stop the engine and start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                // An actuator fault written while the test runs ends it; PumpUntil waits for that.
                device.DataManager.SetParameterValue(ActuatorFault, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test stopped: fault conditions were detected. Repair the faults, then start the test again.", Status(page));

                device.DataManager.SetParameterValue(ActuatorFault, "0", null);
                // The fault is cleared first, and a nonzero position deviation makes the next
                // completion a fail instead of a pass.
                device.DataManager.SetParameterValue(PositionDeviation, "9", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(TestComplete, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test failed: the charge throttle does not follow its commanded position.", Status(page));
                // Three Starts in this fact, and three requests counted.
                Assert.Equal(3, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void AStartOrStopTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                // Disconnecting with the test running makes the following Stop fail.
                connection.Disconnect(false);
                Click(page, "Stop");
                // The Stop that was not taken leaves the page reporting an active test.
                Assert.True(IsTestActive(page));
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());

                // Closing the page tries the stop once more.
                page.Close();
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The page is disconnected before anything is started, so Start cannot read
                // Battery Conservation.
                connection.Disconnect(false);
                Click(page, "Start");
                // Battery Conservation cannot be read either: that is reported and the start tried.
                Assert.Equal(new[] { "FailedToReadParameterData (48000)", "StartOperationFailed (0)" }, CloseErrors());
                // Neither failure sends a request, and the page does not count the test as active.
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }
    }
}
