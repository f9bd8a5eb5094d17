/*
 * Tests for the electronic fuel control actuator test page, opened by OnPage with its view and
 * model against a simulated ECM. Unlike the EGR tests, this ECM needs the engine running and warm:
 * the defaults of 800 rpm and 85 coolant are accepted, and lower values are refused. Tests write
 * the state, fault, result and completion parameters through device.DataManager, press Start and
 * Stop, and check the status label, the five-row monitor grid and IsTestActive. ControlRequests
 * counts the requests that reached the device. Error dialogs are read and then closed.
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
    /// 001, the electronic fuel control actuator test (contract only: its model, view and presenter
    /// are written here), opened by the host example on a simulated ECM: the page shows the monitors
    /// and the status the ECM reports, and the host's Start and Stop run the test operation on it.
    /// </summary>
    public class ElectronicFuelControlActuatorTestTests
    {
        /// <summary>
        /// These ProgIds select the view and model that OnPage opens together.
        /// </summary>
        private const string ViewProgId = "Torlalor.ElectronicFuelControlActuatorTestView.1";
        private const string ModelProgId = "Torlalor.ElectronicFuelControlActuatorTestModel.1";
        private const string Operation = "ELECTRONIC_FUEL_CONTROL_ACTUATOR_TEST";
        /// <summary>
        /// TestState is read back after the page closes; the other ids are written to steer a run.
        /// </summary>
        private const uint TestState = 0x00010005;
        private const uint FuelSystemFault = 0x00010006;
        private const uint Result = 0x00010007;
        private const uint Complete = 0x00010008;
        /// <summary>
        /// Engine speed uses a decimal id, and coolant temperature uses an id outside the 0x0001
        /// group. Both are set here to make the ECM refuse a Start.
        /// </summary>
        private const uint EngineSpeed = 16782467;
        private const uint CoolantTemperature = 0x00120002;

        private static string Status(Control page)
        {
            // Reads the first child of the "Test Status" group, so the label must remain at
            // Controls[0].
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // Pump runs before the caller's asserts read the state the click changed.
            Pump(300);
        }

        private static bool IsTestActive(Form page)
        {
            // The cast throws InvalidCastException if the page lacks IECMTestPageOperation2.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>
        /// The messages of the errors the page shows; the errors are closed.
        /// </summary>
        private static string[] CloseErrors()
        {
            // ToArray snapshots the dialogs, because closing them while OpenForms is being
            // enumerated would change the collection.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            // Messages are taken before Close, from the control named "lblMessage". The result is
            // an empty array when no dialog is open.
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
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                // Only the name and value are checked for Coolant Temperature; its unit cell is
                // not asserted.
                Assert.Equal(new object[] { "Coolant Temperature", "85" }, new[] { grid[2, 0], grid[2, 1] });
                Assert.Equal(new object[] { "Electronic Fuel Control Actuator Commanded Position", "0", "%" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal(new object[] { "Electronic Fuel Control Actuator Position", "0", "%" }, new[] { grid[4, 0], grid[4, 1], grid[4, 2] });
                Assert.Equal("The test is not running.", Status(page));

                // The default engine speed of 800 and coolant temperature of 85 let this Start be
                // accepted without any setup.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The test is active.", Status(page));
                Assert.True(IsTestActive(page));
                // Waits until the commanded position reads 40 and the actual position reads 39,
                // which shows both monitor rows are following the ECM.
                Assert.True(PumpUntil(() => "40".Equals(grid[3, 1]) && "39".Equals(grid[4, 1])));

                // A second Start sends nothing to the running test; the ECM ends it with its pass.
                Click(page, "Start");
                // Still 1, so a Start while the test is active sends no request.
                Assert.Equal(1, ControlRequests(device, Operation));
                device.DataManager.SetParameterValue(Complete, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test passed.", Status(page));

                // Started again, it is stopped by Stop, and once more when the page closes.
                Click(page, "Start");
                Click(page, "Stop");
                // 3 requests: the first Start, this Start and the Stop.
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal("The test is not running.", Status(page));
                Assert.False(IsTestActive(page));
                Click(page, "Start");
                page.Close();
                // 5 requests: the earlier 3, this Start, and the stop sent when the page closes.
                Assert.Equal(5, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(TestState));
            });
        }

        [Fact]
        public void ConditionsTheEcmRefusesOrReportsWhileItRunsAndItsFailuresEndTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Refused with the engine stopped, and with the coolant cold.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                // An engine speed of 0 is refused as low, whereas in the EGR tests 0 is required.
                Assert.Equal("The test stopped: the engine speed is low. Run the engine at idle, then start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(EngineSpeed, "800", null);
                // Speed is restored first so that only the coolant condition causes this refusal.
                device.DataManager.SetParameterValue(CoolantTemperature, "40", null);
                Click(page, "Start");
                Assert.Equal("The test stopped: the coolant temperature is low. Warm the engine up, then start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                // A fuel system fault while it runs ends it.
                device.DataManager.SetParameterValue(CoolantTemperature, "85", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(FuelSystemFault, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test stopped: a fuel system fault is active. Repair the fault, then start the test again.", Status(page));

                // The failure and the position that does not settle.
                device.DataManager.SetParameterValue(FuelSystemFault, "0", null);
                // Each failure is its own run. Result is set before Start, and Complete then ends
                // the run, so the status shows that code's ending, checked only by its last words.
                foreach (var failure in new[] { ("22", "did not follow its command."), ("27", "position did not settle.") })
                {
                    device.DataManager.SetParameterValue(Result, failure.Item1, null);
                    Click(page, "Start");
                    Assert.True(IsTestActive(page));
                    device.DataManager.SetParameterValue(Complete, "1", null);
                    Assert.True(PumpUntil(() => !IsTestActive(page)));
                    Assert.EndsWith(failure.Item2, Status(page));
                }

                // 5 requests, one per Start: two refused, one ended by the fault, and two
                // failures. No Stop is sent.
                Assert.Equal(5, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void AStartOrStopTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                // Disconnect(false) comes after an accepted Start, so the page keeps the test
                // active.
                connection.Disconnect(false);

                // The stop not taken leaves the test running; closing the page tries it once more.
                Click(page, "Stop");
                // Still 1, so the failed stop reached no device.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());
                page.Close();
                // The earlier dialog was already closed, so only the retry's dialog is returned.
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(new[] { "StartOperationFailed (0)" }, CloseErrors());
                // With no connection the start fails with code 0 and no request is counted.
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }
    }
}
