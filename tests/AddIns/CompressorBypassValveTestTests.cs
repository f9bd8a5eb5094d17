/*
 * Drives the compressor bypass valve test page through the shared host helpers. Each fact opens
 * the page with OnPage, writes device parameters, and presses Start and Stop. It then checks the
 * monitor grid, the status text, IsTestActive, the request count and, after a close, the device's
 * TestState. This file's Click does not pump after the press, so checks that have to wait for the
 * ECM go through PumpUntil. The facts cover a run to its pass, the engine speed, fault and fail
 * endings, the Battery Conservation refusal, and operations the disconnected ECM does not take.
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
    /// 129, the compressor bypass valve test (contract only: its model, view and presenter are
    /// written here), opened by the host example on a simulated ECM: the page shows the monitors
    /// and the status the ECM reports, and the host's Start and Stop run the test operation on it.
    /// </summary>
    public class CompressorBypassValveTestTests
    {
        /// <summary>
        /// The view and model ProgIds that every fact hands to OnPage.
        /// </summary>
        private const string ViewProgId = "Torlalor.CompressorBypassValveTestView.1";
        private const string ModelProgId = "Torlalor.CompressorBypassValveTestModel.1";
        /// <summary>
        /// The operation name whose control requests the facts count.
        /// </summary>
        private const string Operation = "COMPRESSOR_BYPASS_VALVE_TEST";
        private const uint TestState = 0x01290005;
        private const uint ValveFault = 0x01290006;
        private const uint Result = 0x01290007;
        private const uint Complete = 0x01290008;
        private const uint BatteryConservation = 20250629;
        /// <summary>
        /// Nonzero engine speed (800 when the page opens) makes Start end with the engine-speed
        /// status, so running facts write 0 first.
        /// </summary>
        private const uint EngineSpeed = 16782467;
        /// <summary>
        /// The status shown before any Start and again after Stop; both the pass fact and its
        /// assertions depend on this exact text.
        /// </summary>
        private const string NotRunning = "The test is not running.";

        /// <summary>
        /// Reads the text of the first child of the control Find returns for Test Status.
        /// </summary>
        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        /// <summary>
        /// Presses the button and returns at once, with no pump.
        /// </summary>
        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static bool IsTestActive(Form page)
        {
            // The page's running state comes from its IECMTestPageOperation2 interface.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>
        /// The messages of the errors the page shows; the errors are closed.
        /// </summary>
        private static string[] CloseErrors()
        {
            // The dialogs are snapshotted before any closes, because closing a form removes it
            // from Application.OpenForms.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            // Each message comes from the dialog's lblMessage child, in Application.OpenForms
            // order, which the array asserts rely on.
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmMonitorsAndStatusAndRunsTheTestToItsPass()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Row 0 holds the headers, and rows 1 to 3 hold the monitors as name, value and
                // unit.
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "Compressor Bypass Valve Position", "0", "%" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(new object[] { "Compressor Outlet Pressure", "101", "kPa" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal(NotRunning, Status(page));

                // Engine speed at 0 lets this Start run the test.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The test is active.", Status(page));
                // The valve position monitor reaching 100 shows that the running test is being
                // followed.
                Assert.True(PumpUntil(() => "100".Equals(grid[2, 1])));

                // A second Start sends nothing to the running test; the ECM ends it with its pass.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // Writing Complete with no Result set ends the test in its pass.
                device.DataManager.SetParameterValue(Complete, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test passed.", Status(page));

                // Started again, it is stopped by Stop, and once more when the page closes.
                Click(page, "Start");
                Click(page, "Stop");
                // Three requests: the first Start, the Start after the pass, and this Stop; the
                // ignored Start adds none.
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal(NotRunning, Status(page));
                Click(page, "Start");
                page.Close();
                // The last Start makes 4 and the stop sent on close makes 5.
                Assert.Equal(5, ControlRequests(device, Operation));
                // After the close the device's TestState reads 0.
                Assert.Equal("0", device.DataManager.GetStringParameterValue(TestState));
            });
        }

        [Fact]
        public void EngineSpeedFaultConditionsOrAFailTheEcmReportsEndTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the engine running the ECM refuses the test.
                Click(page, "Start");
                Assert.Equal("The test stopped: engine speed was detected. Stop the engine and start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                // A valve fault while it runs ends it.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                // The test is checked as active straight after the Start, because the simulated
                // start is taken with no pump in between.
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(ValveFault, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test stopped: fault conditions were detected. Repair the faults, then start the test again.", Status(page));

                device.DataManager.SetParameterValue(ValveFault, "0", null);
                // The fault is cleared first, and Result 22 then makes the completion a fail.
                device.DataManager.SetParameterValue(Result, "22", null);
                Click(page, "Start");
                device.DataManager.SetParameterValue(Complete, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test failed: the compressor bypass valve did not follow its command.", Status(page));
                // Three Starts in this fact, and three requests counted.
                Assert.Equal(3, ControlRequests(device, Operation));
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

                // Once Battery Conservation is cleared, the next Start sends its one request and
                // the test runs.
                device.DataManager.SetParameterValue(BatteryConservation, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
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

                // The stop not taken leaves the test running.
                Click(page, "Stop");
                // The failed Stop adds no request to the count of the Start.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());

                // Closing the page tries the stop once more.
                page.Close();
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());
            });

            // Battery Conservation that cannot be read is reported, and the start is tried.
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The page is disconnected before anything is started, so neither Battery
                // Conservation nor the start can reach the ECM.
                connection.Disconnect(false);
                Click(page, "Start");
                // The read failure comes before the start failure, which shows that the page still
                // tries the start after the read fails.
                Assert.Equal(new[] { "FailedToReadParameterData (48000)", "StartOperationFailed (0)" }, CloseErrors());
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }
    }
}
