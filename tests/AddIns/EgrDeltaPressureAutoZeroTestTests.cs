/*
 * Runs the EGR delta pressure auto-zero page through OnPage, which passes each test the opened
 * page, the simulated device and the connection. The tests steer the simulated ECM by writing
 * parameters through device.DataManager, press the page's Start and Stop buttons, and then check
 * the status label, the monitor grid and IsTestActive. ControlRequests counts how many operation
 * requests reached the device, which shows what each Start, Stop and page close actually sent.
 * Error dialogs are read and then closed after each failure, so the next check starts with none
 * open.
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
    /// 092, the EGR delta pressure auto-zero test (contract only: its model, view and presenter
    /// are written here), opened by the host example on a simulated ECM: the page shows the
    /// monitors and the status the ECM reports, and the host's Start and Stop run the auto-zero
    /// operation on it.
    /// </summary>
    public class EgrDeltaPressureAutoZeroTestTests
    {
        /// <summary>
        /// The view and model ProgIds are passed to OnPage as a pair, and every test opens the page
        /// with both.
        /// </summary>
        private const string ViewProgId = "Torlalor.EGRDeltaPressureAutoZeroTestView.1";
        private const string ModelProgId = "Torlalor.EGRDeltaPressureAutoZeroTestModel.1";
        private const string Operation = "EGR_DELTA_PRESSURE_AUTO_ZERO_TEST";
        /// <summary>
        /// The tests write these parameter ids to the simulated ECM to end or fail a running test,
        /// or read them back after the page closes.
        /// </summary>
        private const uint AutoZeroState = 0x00920004;
        private const uint SensorFault = 0x00920006;
        private const uint SensorOffset = 0x00920007;
        private const uint AutoZeroComplete = 0x00920008;
        /// <summary>
        /// This id is written in decimal, not hex. Setting it to "0" stops the engine; while it is
        /// nonzero the ECM refuses the auto-zero.
        /// </summary>
        private const uint EngineSpeed = 16782467;
        /// <summary>
        /// Both status texts are compared with Assert.Equal, so any change to the page's wording
        /// breaks the tests.
        /// </summary>
        private const string NotRunning = "The test is not running.";
        private const string Active = "The test is active.";

        /// <summary>
        /// Reads the first child of the "Test Status" group, so the status label must stay at
        /// Controls[0].
        /// </summary>
        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        /// <summary>
        /// Pump runs before the caller's asserts, which read state that the click changes.
        /// </summary>
        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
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
            // ToArray takes a snapshot first, because closing a form while OpenForms is being
            // enumerated would change the collection.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            // The messages are read before any dialog is closed. The lookup by name depends on
            // each ErrorDialog keeping a control named "lblMessage".
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            // Returns an empty array when no error dialog is open.
            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmMonitorsAndStatusAndRunsTheAutoZeroToItsPass()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "EGR Delta Pressure", "2", "kPa" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(NotRunning, Status(page));

                // With engine speed at 0 the ECM accepts the Start. The grid's Engine Speed cell
                // then changes from 800 to 0.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal(Active, Status(page));
                Assert.True(IsTestActive(page));
                Assert.True(PumpUntil(() => "0".Equals(grid[1, 1])));

                // A second Start sends nothing to the running test; the ECM ends it with its pass.
                Click(page, "Start");
                // The count stays at 1, so the second Start was not sent.
                Assert.Equal(1, ControlRequests(device, Operation));
                device.DataManager.SetParameterValue(AutoZeroComplete, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test passed: the EGR delta pressure sensor is zeroed.", Status(page));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(0x00920003));

                // Started again, it is stopped by Stop, and once more when the page closes.
                Click(page, "Start");
                Click(page, "Stop");
                // 3 requests: the first Start, the third Start and the Stop.
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal(NotRunning, Status(page));
                Assert.False(IsTestActive(page));
                Click(page, "Start");
                page.Close();
                // 5 requests: the earlier 3, this Start, and the stop sent when the page closes.
                Assert.Equal(5, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(AutoZeroState));
            });
        }

        [Fact]
        public void EngineSpeedFaultConditionsOrAFailTheEcmReportsEndTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the engine running the ECM refuses the auto-zero.
                Click(page, "Start");
                // The refused Start is still counted as one request, so a refusal comes back from
                // the ECM rather than being blocked on the page.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The test stopped: engine speed was detected. Stop the engine and start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(SensorFault, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test stopped: fault conditions were detected. Repair the faults, then start the test again.", Status(page));

                // An offset the sensor cannot be zeroed from fails the test.
                device.DataManager.SetParameterValue(SensorFault, "0", null);
                // SensorFault is first reset to "0" so that this run ends through
                // AutoZeroComplete, not through a fault.
                device.DataManager.SetParameterValue(SensorOffset, "9", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(AutoZeroComplete, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test failed: the EGR delta pressure sensor could not be zeroed.", Status(page));
                // 3 requests, one per Start. No Stop is sent because the ECM ended every run
                // itself.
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
                // Disconnect(false) comes after a successful Start, so the page is left with a
                // test it believes is still active.
                connection.Disconnect(false);

                // The stop not taken leaves the test running.
                Click(page, "Stop");
                // The count stays at 1, so the failed stop reached no device.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());

                // Closing the page tries the stop once more.
                page.Close();
                // The first CloseErrors already closed the Stop's dialog, so this one holds only
                // the dialog from the stop tried on close.
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(new[] { "StartOperationFailed (0)" }, CloseErrors());
                // When the connection is gone before Start, no request is sent and the page
                // reports a start failure with code 0.
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }
    }
}
