/*
 * Runs the priming pump override page inside the host that OnPage opens, against a simulated ECM.
 * Each test sets ECM parameters through device.DataManager, clicks the page's Start and Stop
 * buttons, and checks four things: the grid, the status text, IsTestActive, and the count of
 * control requests for the override operation. The test also reads StateRequested on the device,
 * which follows the page's requests: "1" after a Start and "0" after a Stop. Row and CloseErrors
 * only read the page and close its dialogs; they keep no state between calls.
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
    /// 110, the engine priming pump override test (the part held the presenter and the contract:
    /// its model and page are written here), opened by the host example on a simulated ECM: the
    /// page's grid shows the pump's monitors and the status the ECM reports, and the host's Start
    /// and Stop run the override operation (209) on it.
    /// </summary>
    public class EnginePrimePumpOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.EnginePrimePumpOverrideTestView.1";
        private const string ModelProgId = "Torlalor.EnginePrimePumpOverrideTestModel.1";
        /// <summary>
        /// The operation whose control requests ControlRequests counts; refused starts are counted
        /// too, because the refusal comes back from the ECM.
        /// </summary>
        private const string Operation = "ENGINE_PRIMING_PUMP_OVERRIDE_TEST";
        /// <summary>
        /// The simulated engine speed starts nonzero, and the ECM refuses the override while it is,
        /// so tests that want a running override set it to "0" first.
        /// </summary>
        private const uint EngineSpeed = 16782467;
        private const uint UserSelectable = 16830397;
        private const uint StateRequested = 16830541;
        private const uint OverrideState = 0x01100001;
        private const uint Duration = 0x01100003;
        /// <summary>
        /// Set below the page's threshold row (11500 mV), this makes the ECM refuse the start; the
        /// tests use 11000 to refuse and 12600 to allow.
        /// </summary>
        private const uint BatteryVoltage = 0x01100004;
        private const string NotRunning = "The priming pump override is not running.";
        private const string Active = "The priming pump override is active.";

        private static string Status(Control page)
        {
            // Text of the first child of the control Find returns for "Test Status"; this throws
            // if that control has no children.
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // The asserts after a click run only after Pump(300) has returned.
            Pump(300);
        }

        private static bool IsTestActive(Form page)
        {
            // The cast throws InvalidCastException if the page does not implement
            // IECMTestPageOperation2.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        private static object[] Row(C1FlexGrid grid, int row)
        {
            // Name, value and unit of one grid row; row 0 is the header, so the monitors start at
            // row 1.
            return new[] { grid[row, 0], grid[row, 1], grid[row, 2] };
        }

        /// <summary>
        /// The messages of the errors the page shows; the errors are closed.
        /// </summary>
        private static string[] CloseErrors()
        {
            // The snapshot is needed because closing a form removes it from Application.OpenForms,
            // which must not change while it is being enumerated.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            // Messages are read before any dialog closes; with none open the result is empty.
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmMonitorsAndStartsAndStopsTheOverride()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Fuel Regulator Intake Pressure", "20", "kPa" }, Row(grid, 1));
                Assert.Equal(new object[] { "Engine Priming Pump Current", "0", "A" }, Row(grid, 3));
                Assert.Equal(new object[] { "Engine Priming Pump Test Time Remaining", "0", "s" }, Row(grid, 6));
                Assert.Equal(new object[] { "Engine Priming Pump Test Low Battery Voltage Threshold", "11500", "mV" }, Row(grid, 8));
                // Row 9 holds the override status as a monitor; its value turns to "1" while the
                // override runs and back to "0" after a stop.
                Assert.Equal("Engine Priming Pump Override Test Status", grid[9, 0]);
                Assert.Equal(NotRunning, Status(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // The Start wrote "1" to StateRequested on the device as well as sending the
                // operation.
                Assert.Equal("1", device.DataManager.GetStringParameterValue(StateRequested));
                Assert.Equal(Active, Status(page));
                Assert.True(IsTestActive(page));
                // The monitors change some time after the start, so the test waits until all six
                // show their running values.
                Assert.True(PumpUntil(() => "310".Equals(grid[1, 1]) && "4".Equals(grid[3, 1]) && "100".Equals(grid[4, 1])
                    && "1".Equals(grid[5, 1]) && "1".Equals(grid[7, 1]) && "1".Equals(grid[9, 1])));

                // A second Start sends nothing to the running override.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));

                Click(page, "Stop");
                // Request count so far: Start 1, the second Start still 1, Stop 2; the restart
                // below makes 3, and the stop sent when the page closes makes 4.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(StateRequested));
                Assert.Equal(NotRunning, Status(page));
                Assert.False(IsTestActive(page));
                // After the stop the monitors return to their idle values, for example intake
                // pressure from "310" back to "20".
                Assert.Equal(new object[] { "20", "0", "0" }, new[] { grid[1, 1], grid[3, 1], grid[9, 1] });

                // Started again, the override is stopped when the page closes.
                Click(page, "Start");
                page.Close();
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(OverrideState));
            });
        }

        [Fact]
        public void AStatusOtherThanActiveRefusesOrEndsTheOverride()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the engine running, or the battery below the test's threshold, the ECM refuses it.
                Click(page, "Start");
                // The first refused Start counts 1 even though the override never ran.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The override stopped: engine speed was detected. Stop the engine and start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                device.DataManager.SetParameterValue(BatteryVoltage, "11000", null);
                Click(page, "Start");
                // The refused Start for low battery makes 2.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("The override stopped: the battery voltage is below the test's low battery threshold.", Status(page));
                Assert.False(IsTestActive(page));

                // When the test's time is up the ECM ends it; the grid keeps the values it then holds.
                device.DataManager.SetParameterValue(BatteryVoltage, "12600", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                // A duration of "0" lets the ECM end the running test on its own; no Stop is
                // clicked.
                device.DataManager.SetParameterValue(Duration, "0", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal(NotRunning, Status(page));
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "20", "0", "0", "0" }, new[] { grid[1, 1], grid[5, 1], grid[6, 1], grid[9, 1] });
                // Count: two refused starts plus one accepted start make 3; the ECM ended the test
                // itself, so no stop request was sent.
                Assert.Equal(3, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void APreconditionThatFailsRefusesTheStart()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                // With UserSelectable at "0" the page refuses the Start before sending the
                // operation, as the final count of 0 shows.
                device.DataManager.SetParameterValue(UserSelectable, "0", null);
                Click(page, "Start");
                Assert.Equal("The ECM's application does not support this test.", Status(page));

                // Restored so that the next refusal comes only from the dropped connection.
                device.DataManager.SetParameterValue(UserSelectable, "1", null);
                connection.Disconnect(false);
                Click(page, "Start");
                // The failed read both sets the status and opens one error dialog.
                Assert.Equal("The test data could not be read from the ECM.", Status(page));
                Assert.Equal(new[] { "FailedToReadParameterData (48000)" }, CloseErrors());
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void AStopTheEcmDoesNotTakeIsReportedAndLeavesTheOverrideRunning()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                // Disconnecting after a Start that succeeded makes the Stop fail while the page
                // still counts the override as running.
                connection.Disconnect(false);
                Click(page, "Stop");
                // The failed Stop is not counted; the one request is the Start's.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
                Assert.Equal("The override could not be stopped.", Status(page));
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());

                // Closing the page tries the stop once more.
                page.Close();
                // The first dialog was closed above, so only the one from the stop at close is
                // left.
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());
            });
        }
    }
}
