/*
 * Drives the page inside the host that OnPage opens from the view and model ProgIds, and checks
 * two things: what the page shows, and how many control requests for the override operation
 * reached the simulated device. Each test sets simulated ECM parameters through
 * device.DataManager, clicks the page's Start and Stop buttons, and then reads back the status
 * text, the grid and IsTestActive. The helpers keep no state of their own. CloseErrors closes
 * every dialog it reads, so a later call in the same test sees only the dialogs opened after it.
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
    /// 071, the engine fuel supply pump override test (contracts only: its model, view and
    /// presenter are written here), opened by the host example on a simulated ECM: the page shows
    /// the monitors and the status the ECM reports, and the host's Start and Stop run the override
    /// operation on it.
    /// </summary>
    public class EngineFuelSupplyPumpOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.EngineFuelSupplyPumpOverrideTestView.1";
        private const string ModelProgId = "Torlalor.EngineFuelSupplyPumpOverrideTestModel.1";
        /// <summary>
        /// The operation whose control requests ControlRequests counts on the device; a Start or
        /// Stop that reaches the ECM adds one, as the counts in the tests show.
        /// </summary>
        private const string Operation = "ENGINE_FUEL_SUPPLY_PUMP_OVERRIDE_TEST";
        private const uint TestEnable = 0x00710001;
        private const uint OverrideState = 0x00710006;
        /// <summary>
        /// The simulated engine speed starts nonzero (the grid shows 800), and the ECM refuses the
        /// override while it is, so tests that want a running override set it to "0" first.
        /// </summary>
        private const uint EngineSpeed = 16782467;
        private const string NotRunning = "The override is not running.";
        private const string Active = "The override is active.";

        private static string Status(Control page)
        {
            // Text of the first child of the control Find returns for "Test Status"; this throws
            // if that control has no children.
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // Every assert that follows a click runs only after Pump(300) has returned.
            Pump(300);
        }

        private static bool IsTestActive(Form page)
        {
            // The cast throws InvalidCastException if the page does not implement
            // IECMTestPageOperation2.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>
        /// The messages of the errors the page shows; the errors are closed.
        /// </summary>
        private static string[] CloseErrors()
        {
            // ToArray takes a snapshot first, because closing a form removes it from
            // Application.OpenForms, and changing that collection while it is being enumerated
            // would throw.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            // Messages are read before any dialog is closed; with no dialog open the result is an
            // empty array.
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmMonitorsAndStatusAndStartsAndStopsTheOverride()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Row 0 is the header. Rows 1 to 3 each hold one monitor as name, value and unit,
                // with the value compared as a string.
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "Engine Fuel Supply Pressure", "0", "kPa" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(new object[] { "Engine Fuel Supply Pump Override Timer", "0", "s" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal(NotRunning, Status(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal(Active, Status(page));
                Assert.True(IsTestActive(page));
                // The simulated values change some time after the start, so the test waits for
                // both of them rather than reading once.
                Assert.True(PumpUntil(() => "450".Equals(grid[2, 1]) && "0".Equals(grid[1, 1])));

                // A second Start sends nothing to the running override.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));

                Click(page, "Stop");
                // Request count so far: Start 1, the second Start still 1, Stop 2; the restart
                // below makes 3, and closing the page sends the stop that makes 4.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal(NotRunning, Status(page));
                Assert.False(IsTestActive(page));

                // Started again, the override is stopped when the page closes.
                Click(page, "Start");
                page.Close();
                Assert.Equal(4, ControlRequests(device, Operation));
                // After the close the device reads "0" for OverrideState, the value it also holds
                // before any start.
                Assert.Equal("0", device.DataManager.GetStringParameterValue(OverrideState));
            });
        }

        [Fact]
        public void AStatusOtherThanActiveEndsTheOverride()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the engine running the ECM refuses the override.
                Click(page, "Start");
                // A refused Start still sends one request: the refusal comes back from the ECM as
                // a status, not from a check on the page.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The override stopped: engine speed was detected. Stop the engine and start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                // Changing the state under the running override is enough for the page to end the
                // test without any Stop; PumpUntil waits for that to happen.
                device.DataManager.SetParameterValue(OverrideState, "3", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The override stopped: the fuel supply pump has an active fault.", Status(page));
            });
        }

        [Fact]
        public void APreconditionThatFailsRefusesTheStart()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                // With TestEnable at "0" the page refuses the Start before it sends the operation;
                // the count of 0 at the end shows this.
                device.DataManager.SetParameterValue(TestEnable, "0", null);
                Click(page, "Start");
                Assert.Equal("The ECM's application does not support this test.", Status(page));

                // With the connection dropped, reading the test data fails; the page shows a
                // status and opens one error dialog for the failed read.
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal("The test data could not be read from the ECM.", Status(page));
                Assert.Equal(new[] { "FailedToReadParameterData (48000)" }, CloseErrors());
                // Neither refused Start reached the operation.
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
                // still counts the test as running.
                connection.Disconnect(false);
                Click(page, "Stop");
                // The failed Stop adds nothing, so the Start's single request is all the device
                // received.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
                Assert.Equal("The override could not be stopped.", Status(page));
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());

                // Closing the page tries the stop once more.
                page.Close();
                // The first dialog was closed above, so this array holds only the dialog opened by
                // the stop that runs when the page closes.
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());
            });
        }
    }
}
