/*
 * Runs the auto-zero page inside the host that OnPage opens, against a simulated ECM, and drives
 * the test from start to its pass, its fail and the conditions that refuse or end it. Each test
 * sets ECM parameters through device.DataManager, clicks Start or Stop, and checks the grid, the
 * status text, IsTestActive and the number of control requests for the test operation. Click here
 * does not call Pump, so an assert right after a click reads whatever state PerformClick left.
 * Tests that must wait for the ECM use PumpUntil. CloseErrors reads and closes the error dialogs,
 * so each call sees only the dialogs opened since the last one.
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
    /// 010, the JALNOTEC exhaust throttle auto-zero test (contract only: its model, view and
    /// presenter are written here), opened by the host example on a simulated ECM: the page shows
    /// the monitors and the status the ECM reports, and the host's Start and Stop run the test
    /// operation on it.
    /// </summary>
    public class ExhaustThrottleAutoZeroTestTests
    {
        private const string ViewProgId = "Torlalor.ExhaustThrottleAutoZeroTestView.1";
        private const string ModelProgId = "Torlalor.ExhaustThrottleAutoZeroTestModel.1";
        /// <summary>
        /// Every Start the page sends is counted here, including a start the ECM then refuses.
        /// </summary>
        private const string Operation = "EXHAUST_THROTTLE_AUTO_ZERO_TEST";
        private const uint BatteryVoltage = 0x00100003;
        private const uint Fault = 0x00100005;
        /// <summary>
        /// Set to "1" while the test runs, this makes the ECM end the test. Offset decides whether
        /// the result is a pass or a fail: left as it is the result is a pass, and set to "9" it is
        /// a fail.
        /// </summary>
        private const uint Complete = 0x00100006;
        private const uint Offset = 0x00100007;
        private const uint ThrottlePosition = 0x00110003;
        /// <summary>
        /// The simulated engine speed starts at 800, and with it nonzero the ECM refuses the test,
        /// so tests set it to "0" before a Start meant to run.
        /// </summary>
        private const uint EngineSpeed = 16782467;
        private const string NotRunning = "The test is not running.";

        private static string Status(Control page)
        {
            // Text of the first child of the control Find returns for "Test Status"; this throws
            // if that control has no children.
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static bool IsTestActive(Form page)
        {
            // The cast throws InvalidCastException if the page does not implement
            // IECMTestPageOperation2.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>
        /// The messages of the errors the page shows; they are closed.
        /// </summary>
        private static string[] CloseErrors()
        {
            // The snapshot is needed because closing a dialog removes it from
            // Application.OpenForms while that collection would still be enumerated.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            // Messages are read before closing; with no dialog open the array is empty.
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }
            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmMonitorsAndRunsTheAutoZeroToItsPass()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Row 0 is the header; rows 1 to 3 hold name, value and unit for engine speed,
                // battery voltage and throttle position.
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "Battery Voltage", "12600", "mV" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(new object[] { "Exhaust Throttle Position", "12", "%" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal(NotRunning, Status(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The test is active.", Status(page));
                Assert.True(IsTestActive(page));
                bool canExit;
                ((IECMTestPageOperation2)page).CanExitTest(out canExit);
                // The host cannot leave the page while the test runs.
                Assert.False(canExit);

                // The grid follows the ECM; a second Start sends nothing; the ECM ends the test with its pass.
                device.DataManager.SetParameterValue(ThrottlePosition, "0", null);
                // Both values change some time after they are set on the device, so the test waits
                // rather than reading once.
                Assert.True(PumpUntil(() => "0".Equals(grid[1, 1]) && "0".Equals(grid[3, 1])));
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                device.DataManager.SetParameterValue(Complete, "1", null);
                // The status is passed as the message, so a timeout shows what the page displayed
                // instead.
                Assert.True(PumpUntil(() => !IsTestActive(page)), Status(page));
                Assert.Equal("The test passed: the exhaust throttle is zeroed.", Status(page));

                Click(page, "Start");
                Click(page, "Stop");
                // Count: the first run's Start 1, the ignored second Start still 1, the new Start
                // 2, Stop 3.
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal(NotRunning, Status(page));
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void EngineSpeedFaultsALowBatteryOrAFailTheEcmReportsEndTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                // The speed is still 800 here, so the ECM refuses and the page shows why.
                Assert.Equal("The test stopped: engine speed was detected. Stop the engine and start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(Fault, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test stopped: fault conditions were detected. Repair the faults, then start the test again.", Status(page));

                device.DataManager.SetParameterValue(Fault, "0", null);
                // Fault is cleared first, so only the low battery can cause the next refusal.
                device.DataManager.SetParameterValue(BatteryVoltage, "11000", null);
                Click(page, "Start");
                Assert.False(IsTestActive(page));
                // The status is read right after the click, and the test is already inactive when
                // the ECM refuses it.
                Assert.Equal("The test stopped: the battery voltage is low. Charge the battery, then start the test again.", Status(page));

                device.DataManager.SetParameterValue(BatteryVoltage, "12600", null);
                device.DataManager.SetParameterValue(Offset, "9", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(Complete, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test failed: the exhaust throttle could not be zeroed.", Status(page));
                // Count: one start each for engine speed, fault, low battery and the failing run
                // makes 4.
                Assert.Equal(4, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void WithoutTheEcmAStartFailsAndAStopLeavesTheTestRunningBothReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
                // With no ECM the start fails before any request reaches the device, and one
                // dialog reports it.
                Assert.Equal(new[] { "StartOperationFailed (0)" }, CloseErrors());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                // Disconnecting after a Start that succeeded makes the Stop fail while the test
                // stays active on the page.
                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.True(IsTestActive(page));
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());

                // Closing the page tries the stop once more.
                page.Close();
                // The first dialog was closed above, so only the one from the stop at close
                // remains.
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());
            });
        }
    }
}
