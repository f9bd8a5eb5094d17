/*
 * Opens the fuel control valve page on a simulated ECM. The page has a monitor grid, with rows 1
 * to 3 for engine speed, fuel rail pressure and valve duty cycle, and columns for name, value and
 * unit, plus a status label. Click presses a host button and then pumps for 300 ms, so requests
 * and statuses are in place when it returns. CloseErrors reads and closes the error dialogs that
 * are open, so each check sees only the errors since the last one. The tests play the ECM through
 * device parameters and count the operation's control requests.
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
    /// 135, the JALNOTEC fuel control valve test (contracts only: its model, view and presenter are
    /// written here), opened by the host example on a simulated ECM: the page shows the monitors
    /// and the status the ECM reports, and the host's Start and Stop run the test operation on it.
    /// </summary>
    public class FuelControlValveTestTests
    {
        private const string ViewProgId = "Torlalor.FuelControlValveTestView.1";
        private const string ModelProgId = "Torlalor.FuelControlValveTestModel.1";
        private const string Operation = "FUEL_CONTROL_VALVE_TEST";
        /// <summary>
        /// Writing TestState on the device plays the status the ECM reports: 21 shows as "Pass", 7
        /// as "7". After the page closes it reads back as "0".
        /// </summary>
        private const uint TestState = 0x01350006;
        /// <summary>
        /// Set to "1", battery conservation makes the page refuse the start before any request is
        /// sent.
        /// </summary>
        private const uint BatteryConservation = 0x01350005;
        private const uint EngineSpeed = 16782467;
        private const string NotRunning = "The test is not running.";
        private const string Running = "The test is running.";

        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(300);
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>
        /// The messages of the errors the page shows; the errors are closed.
        /// </summary>
        private static string[] CloseErrors()
        {
            // ToArray takes a copy first, because closing a dialog removes it from
            // Application.OpenForms while the loop below runs.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            // The messages are read before the dialogs close.
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmMonitorsAndStatusAndStartsAndStopsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                // Monitors arrive after the page opens, so the test waits for them. Equals on the
                // string literal only matches cells holding that exact string.
                Assert.True(PumpUntil(() => "800".Equals(grid[1, 1]) && "0".Equals(grid[2, 1]) && "0".Equals(grid[3, 1])));
                Assert.Equal(new object[] { "Engine Speed", "rpm" }, new[] { grid[1, 0], grid[1, 2] });
                Assert.Equal(new object[] { "Fuel Rail Pressure", "kPa" }, new[] { grid[2, 0], grid[2, 2] });
                Assert.Equal(new object[] { "Fuel Control Valve Duty Cycle", "%" }, new[] { grid[3, 0], grid[3, 2] });
                Assert.Equal(NotRunning, Status(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal(Running, Status(page));
                Assert.True(IsTestActive(page));
                // Once the test runs, the simulated ECM moves pressure to 35000 kPa and duty cycle
                // to 50 %.
                Assert.True(PumpUntil(() => "35000".Equals(grid[2, 1]) && "50".Equals(grid[3, 1])));

                // A second Start sends nothing to the running test.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal(NotRunning, Status(page));
                Assert.False(IsTestActive(page));

                // Started again, the test is stopped when the page closes.
                Click(page, "Start");
                page.Close();
                // Count trace: start 1, stop 2, start 3, and closing the page sends the stop that
                // makes 4.
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(TestState));
            });
        }

        [Fact]
        public void AStatusOtherThanActiveEndsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the engine running the ECM refuses the test.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // The request was sent (count 1), but with the engine running the status the ECM
                // gives ends the test at once.
                Assert.Equal("The test stopped: engine speed was detected. Stop the engine, leave the key on and start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(TestState, "21", null);
                // Any status other than active ends the test, and the page shows the name the test
                // gives that status.
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("Pass", Status(page));

                // A status the test does not name shows as the ECM's metadata gives it.
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(TestState, "7", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("7", Status(page));
            });
        }

        [Fact]
        public void BatteryConservationEnabledRefusesTheStart()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                device.DataManager.SetParameterValue(BatteryConservation, "1", null);
                Answer("OK");
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(BatteryConservation, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
            });
        }

        [Fact]
        public void AnOperationTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                // Disconnected while running: the stop fails, the count stays 1, and the page
                // keeps the test active.
                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());

                // Closing the page tries the stop once more.
                page.Close();
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());
            });
        }

        [Fact]
        public void AStartTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
                // Both errors come from a single start, in this order: reading the parameter data
                // fails first, then the start itself. No request reaches the device.
                Assert.Equal(new[] { "FailedToReadParameterData (48000)", "StartOperationFailed (0)" }, CloseErrors());
            });
        }
    }
}
