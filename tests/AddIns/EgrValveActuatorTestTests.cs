using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ECMTESTAPILib;
using Nemesis;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 037, the EGR valve actuator test (contract only: its model, view and presenter are written
    /// here), opened by the host example on a simulated ECM: the page shows the monitors and the
    /// status the ECM reports, and the host's Start and Stop run the test operation on it.
    /// </summary>
    public class EgrValveActuatorTestTests
    {
        private const string ViewProgId = "Torlalor.EGRValveActuatorTestView.1";
        private const string ModelProgId = "Torlalor.EGRValveActuatorTestModel.1";
        private const string Operation = "EGR_VALVE_ACTUATOR_TEST";
        private const uint TestState = 0x00370004;
        private const uint BatteryVoltage = 0x00370005;
        private const uint Fault = 0x00370006;
        private const uint Result = 0x00370008;
        private const uint EngineSpeed = 16782467;
        private const string NotRunning = "The test is not running.";
        private const string Failed = "The test failed: the EGR valve actuator did not follow its command.";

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
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            return messages;
        }

        /// <summary>
        /// Starts the test with the engine stopped and lets the ECM end it with a result.
        /// </summary>
        private static void RunToEnd(Form page, ProtocolSimDevice device, uint token, string value)
        {
            device.DataManager.SetParameterValue(EngineSpeed, "0", null);
            Click(page, "Start");
            Assert.True(IsTestActive(page));
            device.DataManager.SetParameterValue(token, value, null);
            Assert.True(PumpUntil(() => !IsTestActive(page)));
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmMonitorsAndStatusAndRunsTheTestToItsPass()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "EGR Valve Position", "0", "%" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(NotRunning, Status(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The test is active.", Status(page));
                Assert.True(PumpUntil(() => "60".Equals(grid[2, 1])));

                // A second Start sends nothing to the running test; the ECM ends it with its pass.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                device.DataManager.SetParameterValue(Result, "21", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test passed.", Status(page));

                // Started again, it is stopped by Stop, and once more when the page closes.
                Click(page, "Start");
                Click(page, "Stop");
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal(NotRunning, Status(page));
                Assert.False(IsTestActive(page));
                Click(page, "Start");
                page.Close();
                Assert.Equal(5, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(TestState));
            });
        }

        [Fact]
        public void EngineSpeedFaultsALowBatteryOrAFailureTheEcmReportsEndTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the engine running the ECM refuses the test.
                Click(page, "Start");
                Assert.Equal("The test stopped: engine speed was detected. Stop the engine and start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                RunToEnd(page, device, Fault, "1");
                Assert.Equal("The test stopped: fault conditions were detected. Repair the faults, then start the test again.", Status(page));
                device.DataManager.SetParameterValue(Fault, "0", null);

                RunToEnd(page, device, BatteryVoltage, "11000");
                Assert.Equal("The test stopped: the battery voltage is low. Charge the battery, then start the test again.", Status(page));
                device.DataManager.SetParameterValue(BatteryVoltage, "12600", null);

                // A failed response, overshoot or stability shows the failure.
                RunToEnd(page, device, Result, "23");
                Assert.Equal(Failed, Status(page));
                Assert.Equal(4, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void WithoutTheConnectionNothingIsSentAndTheStartOrStopIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                connection.Disconnect(false);

                // The stop not sent leaves the test running; closing the page tries it once more.
                Click(page, "Stop");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());
                page.Close();
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(new[] { "StartOperationFailed (0)" }, CloseErrors());
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }
    }
}
