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
    /// 146, the heater control test (contract only: its model, view and presenter are written
    /// here), opened by the host example on a simulated ECM: the page shows the monitors and the
    /// status the ECM reports, and the host's Start and Stop run the test operation on it with the
    /// modes chosen for the heater and the cabin heater.
    /// </summary>
    public class HeaterControlTestTests
    {
        private const string ViewProgId = "Torlalor.HeaterControlTestView.1";
        private const string ModelProgId = "Torlalor.HeaterControlTestModel.1";
        private const string Operation = "HEATER_CONTROL_TEST";
        private const uint HeaterMode = 0x01460003;
        private const uint CabinHeaterMode = 0x01460004;
        private const uint ContactorOpen = 0x01460011;
        private const uint PumpError = 0x01460012;
        private const uint VehicleSpeed = 0x01460014;
        private const string Active = "The test is active.";
        private const string NotRunning = "The test is not running.";

        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        /// <summary>
        /// Chooses the heater's and the cabin heater's modes (-1 none, 0 On, 1 Off).
        /// </summary>
        private static void Choose(Form page, int heater, int cabinHeater)
        {
            ((ComboBox)page.Controls.Find("cboHeater", true)[0]).SelectedIndex = heater;
            ((ComboBox)page.Controls.Find("cboCabinHeater", true)[0]).SelectedIndex = cabinHeater;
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

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmMonitorsAndRunsTheTestWithTheModesChosen()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Name", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "Cabin Coolant Temperature", "40", "°C" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "Battery Coolant Temperature", "25", "°C" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(new object[] { "Low Voltage Supply", "12600", "mV" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.NotNull(Find(page, "Heater"));
                Assert.NotNull(Find(page, "Cabin Heater"));
                Assert.Equal(NotRunning, Status(page));

                // The heater on, the cabin heater off: the ECM holds both modes.
                Choose(page, 0, 1);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal(new[] { "0", "1" }, new[] { device.DataManager.GetStringParameterValue(HeaterMode), device.DataManager.GetStringParameterValue(CabinHeaterMode) });
                Assert.Equal(Active, Status(page));
                Assert.True(IsTestActive(page));

                // A second Start sends nothing to the running test; Stop stops it, and so does
                // closing the page.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal(NotRunning, Status(page));
                Assert.False(IsTestActive(page));
                Choose(page, -1, 0);
                Click(page, "Start");
                Assert.Equal("0", device.DataManager.GetStringParameterValue(CabinHeaterMode));
                page.Close();
                Assert.Equal(4, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void NoModeChosenOrAConditionTheEcmReportsRefusesOrEndsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With no mode chosen nothing is sent.
                Click(page, "Start");
                Assert.Equal("Select On or Off for the heater, the cabin heater or both, then select Start.", Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));

                // The contactor open prohibits the start.
                Choose(page, 0, -1);
                device.DataManager.SetParameterValue(ContactorOpen, "1", null);
                Click(page, "Start");
                Assert.Equal("The test cannot start: the high-voltage battery contactor is open.", Status(page));
                Assert.False(IsTestActive(page));

                // A pump error, or the vehicle moving, while it runs aborts it.
                device.DataManager.SetParameterValue(ContactorOpen, "0", null);
                foreach (var abort in new[] { (PumpError, "a pump error is active"), (VehicleSpeed, "the vehicle is not stationary") })
                {
                    Click(page, "Start");
                    Assert.True(IsTestActive(page));
                    device.DataManager.SetParameterValue(abort.Item1, "1", null);
                    Assert.True(PumpUntil(() => !IsTestActive(page)));
                    Assert.Equal("The test stopped: " + abort.Item2 + ".", Status(page));
                    device.DataManager.SetParameterValue(abort.Item1, "0", null);
                }

                Assert.Equal(3, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void AStartOrStopWithoutTheConnectionIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Choose(page, 1, 1);
                Click(page, "Start");
                connection.Disconnect(false);

                // The stop not taken leaves the test running; closing the page tries it once more.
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
                Choose(page, 0, 0);
                Click(page, "Start");
                Assert.Equal(new[] { "StartOperationFailed (0)" }, CloseErrors());
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }
    }
}
