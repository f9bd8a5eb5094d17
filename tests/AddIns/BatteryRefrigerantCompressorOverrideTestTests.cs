/*
 * Checks the battery refrigerant compressor override test page, opened by OnPage on the simulated
 * ECM. The helpers press the page's Start and Stop buttons, read the status text, and ask the page
 * through IECMTestPageOperation2 whether the test is active. CloseErrors waits for ErrorDialogs,
 * collects their messages and closes them. The assertions count the control requests the device
 * received for the operation, and they set device parameters (pressure, coolant temperature,
 * condition) to make the ECM refuse a start or abort a running test. Several test cases run in
 * sequence on one page, so each case restores the parameter the previous case changed.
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
    /// 131, the battery refrigerant compressor override test (contract only: its model, view and
    /// presenter are written here), opened by the host example on a simulated ECM: the page shows
    /// the monitors and the status the ECM reports, and the host's Start and Stop run the test
    /// operation on it; the ECM's prohibit and abort reasons end it.
    /// </summary>
    public class BatteryRefrigerantCompressorOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.BatteryRefrigerantCompressorOverrideTestView.1";
        private const string ModelProgId = "Torlalor.BatteryRefrigerantCompressorOverrideTestModel.1";
        private const string Operation = "BATTERY_REFRIGERANT_COMPRESSOR_OVERRIDE_TEST";
        /// <summary>
        /// Device parameters that the tests read or set: TestState reads 0 once the ECM has stopped
        /// the test, and Condition takes codes that the tests map to prohibit and abort reasons
        /// through the asserted status texts.
        /// </summary>
        private const uint TestState = 0x01310010;
        private const uint Condition = 0x01310011;
        private const uint RefrigerantPressure = 0x01310004;
        private const uint CoolantTemperature = 0x01310005;
        private const string Running = "The refrigerant compressor override is running.";

        /// <summary>
        /// Reads the text of the first child control of the control that Find returns for "Test
        /// Status".
        /// </summary>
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
            // The cast throws if the page does not implement IECMTestPageOperation2, so a page
            // without the host's test contract fails here.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>
        /// The messages of the errors the page shows, once there are as many as expected; the
        /// errors are closed.
        /// </summary>
        private static string[] CloseErrors(int expected)
        {
            // PumpUntil's result is ignored: if fewer dialogs appear, the assertion on the
            // returned messages fails instead and shows what was actually reported.
            PumpUntil(() => Application.OpenForms.OfType<ErrorDialog>().Count() >= expected);
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            // Every ErrorDialog that is open is closed, so the next call sees only dialogs shown
            // after this one.
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmMonitorsAndStatusAndRunsTheOverride()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Row 0 is the header; rows 1 to 3 each give a monitor's name, the value the ECM
                // reports and its unit, all before any test runs.
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "Refrigerant Compressor Speed", "0", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "Refrigerant Pressure", "900", "kPa" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(new object[] { "Battery Coolant Temperature", "25", "°C" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal("The test is not running.", Status(page));

                Click(page, "Start");
                // Start sends exactly one request for the operation and marks the test as active.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal(Running, Status(page));
                Assert.True(IsTestActive(page));
                // The compressor speed reaches the grid only through later updates, so the test
                // pumps until row 1 shows 4500.
                Assert.True(PumpUntil(() => "4500".Equals(grid[1, 1])));

                // A second Start sends nothing to the running test; Stop ends it, and the ECM's
                // compressor with it.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Click(page, "Stop");
                // Stop is the second request for the same operation; TestState 0 then shows that
                // the device stopped as well.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("The test is not running.", Status(page));
                Assert.False(IsTestActive(page));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(TestState));

                // A running test is stopped when the page closes.
                Click(page, "Start");
                page.Close();
                // Start adds one request and the stop on closing adds another, taking the count
                // from 2 to 4.
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(TestState));
            });
        }

        [Fact]
        public void TheEcmProhibitsTheStartOrAbortsTheRunningTestWithItsReason()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Pressure 150 gives the low-pressure reason; each later case first restores the
                // value the previous case changed, so only one reason applies at a time.
                device.DataManager.SetParameterValue(RefrigerantPressure, "150", null);
                Click(page, "Start");
                Assert.Equal("The ECM prohibits the test: the refrigerant pressure is low. Check the refrigerant charge, then start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(RefrigerantPressure, "900", null);
                device.DataManager.SetParameterValue(CoolantTemperature, "0", null);
                Click(page, "Start");
                Assert.Equal("The ECM prohibits the test: the coolant temperature is low. Let the coolant warm up, then start the test again.", Status(page));

                device.DataManager.SetParameterValue(CoolantTemperature, "25", null);
                // Condition 6 gives the high voltage charger reason; the start is refused and the
                // test stays inactive.
                device.DataManager.SetParameterValue(Condition, "6", null);
                Click(page, "Start");
                Assert.Equal("The ECM prohibits the test: a high voltage charger is connected. Disconnect the charger, then start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                // A reason that comes while the test runs aborts it.
                foreach (var abort in new[] { ("17", "a high voltage contactor is open. Close the contactors"), ("8", "the refrigerant pump ran dry. Check the coolant level") })
                {
                    // Condition 0 lets the start through; the abort code is set only once the test
                    // is running.
                    device.DataManager.SetParameterValue(Condition, "0", null);
                    Click(page, "Start");
                    Assert.True(IsTestActive(page));
                    device.DataManager.SetParameterValue(Condition, abort.Item1, null);
                    // The abort is noticed through later updates, so the test pumps until the page
                    // no longer reports an active test.
                    Assert.True(PumpUntil(() => !IsTestActive(page)));
                    Assert.Equal("The test was aborted: " + abort.Item2 + ", then start the test again.", Status(page));
                }

                // Five requests in all across the three refused starts and the two aborted runs
                // together.
                Assert.Equal(5, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void AStartOrStopTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                // Start succeeds while connected and sends its one request; the connection is then
                // dropped.
                connection.Disconnect(false);

                // The stop not taken leaves the test running; closing the page tries it once more.
                Click(page, "Stop");
                // The Stop that fails sends nothing more, so the count stays at 1 and the test is
                // still active.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors(1));
                // Closing the page tries the stop again and shows a second StopOperationFailed
                // dialog.
                page.Close();
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors(1));
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // A fresh page, disconnected before Start: the start is reported as failed, no
                // request reaches the device, and no test becomes active.
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(new[] { "StartOperationFailed (0)" }, CloseErrors(1));
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }
    }
}
