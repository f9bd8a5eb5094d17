/*
 * Checks the manual deaeration test page on the simulated ECM. Enter fills the four pump command
 * boxes and Start sends them; ControlRequests counts the operation's requests at the device, and
 * GetStringParameterValue reads back what the ECM received. IsTestActive asks the page itself
 * through the host's test page interface. Feedbacks reads the grid's four value cells, which reach
 * the page asynchronously and are awaited with PumpUntil. CloseErrors collects and closes the
 * error dialogs so they cannot affect later tests.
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
    /// 101, the thermal management system manual deaeration test (its presenter's other half, model
    /// and page written here), opened by the host example on a simulated ECM: the speed commands of
    /// pumps 1, 2, 3 and 5 go to the ECM with the host's Start, and the monitor grid shows the pumps'
    /// speed feedbacks the ECM reports.
    /// </summary>
    public class ThermalManagementDeaerationTestTests
    {
        private const string ViewProgId = "Torlalor.ThermalManagementSystemManualDeaerationTestView.1";
        private const string ModelProgId = "Torlalor.ThermalManagementSystemManualDeaerationTestModel.1";
        private const string Operation = "TMS_MANUAL_DEAERATION_TEST";
        /// <summary>
        /// The tests set "1" to engage the parking brake and "0" to release it.
        /// </summary>
        private const uint ParkingBrake = 0x01010002;
        private const string NotRunning = "The test is not running.";
        private const string Running = "The test is running.";
        /// <summary>
        /// The page shows this for any command that is not a whole number from 0 to 100, before
        /// anything is sent.
        /// </summary>
        private const string Limits = "Enter each pump's speed command as a whole number from 0 to 100, then start the test.";

        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static bool IsTestActive(Form page)
        {
            // The page itself implements the host's test page interface, so the cast asks it
            // directly whether its test runs.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>Enters the speed commands of pumps 1, 2, 3 and 5.</summary>
        private static void Enter(Form page, params string[] commands)
        {
            // The order matches the commands argument, so at least four must be passed; pump 4 has
            // no box.
            string[] names = { "txtPump1", "txtPump2", "txtPump3", "txtPump5" };
            for (int index = 0; index < names.Length; index++)
            {
                // Find returns every match; the first is used.
                page.Controls.Find(names[index], true)[0].Text = commands[index];
            }
        }

        private static object[] Feedbacks(C1FlexGrid grid)
        {
            // Rows 1 to 4 of the value column, in the order pumps 1, 2, 3 and 5; row 0 is the
            // header.
            return new[] { grid[1, 1], grid[2, 1], grid[3, 1], grid[4, 1] };
        }

        /// <summary>The messages of the errors the page shows; the errors are closed.</summary>
        private static string[] CloseErrors()
        {
            // ToArray copies the open dialogs first, because closing a form changes
            // Application.OpenForms while it would still be enumerated.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            // The messages are read before closing, while the dialogs' labels still exist.
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichSendsThePumpSpeedCommandsAndShowsTheirFeedback()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "Pump 1 Speed Feedback", "%" }, new[] { grid[1, 0], grid[1, 2] });
                Assert.Equal("Pump 5 Speed Feedback", grid[4, 0]);
                Assert.NotNull(Find(page, "Pump 3 Speed Command"));
                Assert.Equal(NotRunning, Status(page));
                // Before any start every feedback reads "0".
                Assert.True(PumpUntil(() => Feedbacks(grid).All(value => "0".Equals(value))));

                Enter(page, "40", "50", "60", "70");
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // The four command parameters as the ECM holds them after Start, in the order of
                // the boxes.
                Assert.Equal(new[] { "40", "50", "60", "70" }, new uint[] { 16832851, 16832863, 16832864, 16832865 }.Select(id => device.DataManager.GetStringParameterValue(id)));
                Assert.Equal(Running, Status(page));
                Assert.True(IsTestActive(page));
                // The command boxes are locked while the test runs and unlocked by Stop.
                Assert.False(page.Controls.Find("txtPump1", true)[0].Enabled);
                Assert.True(PumpUntil(() => Feedbacks(grid).SequenceEqual(new object[] { "40", "50", "60", "70" })));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal(NotRunning, Status(page));
                Assert.True(page.Controls.Find("txtPump1", true)[0].Enabled);
                Assert.True(PumpUntil(() => Feedbacks(grid).All(value => "0".Equals(value))));

                // Closing the page stops a running test.
                Click(page, "Start");
                page.Close();
                // The third request is the start above and the fourth the stop sent as the page
                // closes.
                Assert.Equal(4, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void ASpeedCommandOutside0To100OrAReleasedParkingBrakeStopsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Below the range, above it, not a number and empty: each leaves the limits
                // message and sends nothing, as the next check shows.
                foreach (string command in new[] { "-1", "101", "fast", string.Empty })
                {
                    Enter(page, "0", "100", command, "0");
                    Click(page, "Start");
                    Assert.Equal(Limits, Status(page));
                }

                Assert.Equal(0, ControlRequests(device, Operation));

                // The ECM refuses the start with the parking brake released, and ends the test
                // when it is released while the test runs.
                device.DataManager.SetParameterValue(ParkingBrake, "0", null);
                // Valid commands, so only the parking brake decides the outcome.
                Enter(page, "0", "100", "100", "0");
                Click(page, "Start");
                Assert.Equal("The test cannot start: the parking brake is not engaged. Engage it, then start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(ParkingBrake, "1", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(ParkingBrake, "0", null);
                // The release is seen asynchronously, so the test waits for the page to end the
                // test.
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test stopped: the parking brake was released. Engage it, then start the test again.", Status(page));
                Assert.True(page.Controls.Find("txtPump1", true)[0].Enabled);
                // The count covers this whole sequence; the limit check above sent none.
                Assert.Equal(2, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void AStartOrStopTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                connection.Disconnect(false);
                Click(page, "Stop");
                // A stop that fails leaves the test active on the page, and an error dialog
                // reports it.
                Assert.True(IsTestActive(page));
                Assert.Contains("StopOperationFailed (15047)", CloseErrors());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                // A start that fails reports its own error, sends nothing and leaves the test
                // inactive.
                Assert.Contains("StartOperationFailed (15046)", CloseErrors());
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }
    }
}
