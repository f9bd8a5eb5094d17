using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 049, the HPFS (high priority fan) actuator override test: the page shows the monitors the
    /// simulated ECM holds, the host's Start and Stop and the page's Apply run the override
    /// operation on it in the chosen power mode, and the precondition the ECM reports refuses a
    /// start and ends a running override. The sample ECM reports the engine speed too high above
    /// 1500 rpm.
    /// </summary>
    public class HpfsActuatorOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.HPFSActuatorOverrideTestView.1";
        private const string ModelProgId = "Torlalor.HPFSActuatorOverrideTestModel.1";
        private const string Operation = "HPFS_ACTUATOR_OVERRIDE_TEST";
        private const string Inactive = "The override is not active. Choose a power mode and press Start to start it.";
        private const string Active = "The override is active: the high priority fan runs in the chosen power mode.";
        private const string EngineSpeedHigh = "The override cannot run: the engine speed is too high.";
        private const string Stopped = "\nThe override has stopped.";
        private const uint TestEnable = 0x00490001;
        private const uint EngineSpeed = 16782467;

        private static string Status(Control page)
        {
            return FindStatus(page).Text;
        }

        private static RichTextBox FindStatus(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// Pumps the page's messages until it shows the status (the ECM is read once a second),
        /// and returns what it shows.
        /// </summary>
        private static string AwaitStatus(Form page, string status)
        {
            PumpUntil(() => Status(page) == status);
            return Status(page);
        }

        /// <summary>Presses a button of the page or the host's bar.</summary>
        private static void Press(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(300);
        }

        private static void Choose(Form page, string powerMode)
        {
            ((RadioButton)Find(page, powerMode)).Checked = true;
            Press(page, "Apply");
        }

        private static object[] Row(C1FlexGrid grid, int row)
        {
            return new[] { grid[row, 0], grid[row, 1], grid[row, 2] };
        }

        [Fact]
        public void PageShowsTheEcmMonitorsAndTheHostsStartThePagesApplyAndStopDriveTheOverrideOnIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(Inactive, AwaitStatus(page, Inactive));
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, Row(grid, 1));
                Assert.Equal(new object[] { "Coolant Temperature", "85", "°C" }, Row(grid, 2));
                Assert.Equal(new object[] { "High Priority Fan Power Mode", "Off", "" }, Row(grid, 3));
                Assert.Equal(new object[] { "High Priority Fan Speed", "0", "rpm" }, Row(grid, 4));

                // A mode applied before the start is the one Start runs the fan in.
                Choose(page, "Medium");
                Assert.Equal("Power mode Medium is chosen: Start runs the fan in it.", Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));
                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal(Active, AwaitStatus(page, Active));
                Assert.True(PumpUntil(() => Equals(grid[3, 1], "Medium") && Equals(grid[4, 1], "1600")));

                // A running override takes a new mode at once; a second Start sends nothing.
                Choose(page, "High");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => Equals(grid[3, 1], "High") && Equals(grid[4, 1], "2400")));
                Press(page, "Start");
                Assert.Equal(2, ControlRequests(device, Operation));

                Press(page, "Stop");
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal(Inactive + Stopped, AwaitStatus(page, Inactive + Stopped));
                Assert.True(PumpUntil(() => Equals(grid[3, 1], "Off") && Equals(grid[4, 1], "0")));
            });
        }

        [Fact]
        public void TheEngineSpeedTheEcmReportsTooHighRefusesTheStartAndEndsARunningOverride()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "2000", null);
                Press(page, "Start");
                Assert.Equal(EngineSpeedHigh, AwaitStatus(page, EngineSpeedHigh));
                Assert.Equal(0, ControlRequests(device, Operation));

                // Show checks the precondition again.
                device.DataManager.SetParameterValue(EngineSpeed, "800", null);
                Press(page, "Show");
                Assert.Equal(Inactive, AwaitStatus(page, Inactive));

                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal(Active, AwaitStatus(page, Active));

                // The status the ECM then reports ends the test, and the override is stopped on it.
                device.DataManager.SetParameterValue(EngineSpeed, "2000", null);
                Assert.Equal(EngineSpeedHigh + Stopped, AwaitStatus(page, EngineSpeedHigh + Stopped));
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => Equals(FindGrid(page)[3, 1], "Off")));
            });
        }

        [Fact]
        public void AnApplyWithoutAPowerModeAndAStartTheEcmDoesNotEnableOrThatCannotReadItAreRefused()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Press(page, "Apply");
                Assert.Equal("Choose a power mode before pressing Apply.", AwaitStatus(page, "Choose a power mode before pressing Apply."));
                Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());

                device.DataManager.SetParameterValue(TestEnable, "0", null);
                Press(page, "Start");
                Assert.Equal("The ECM does not enable this test.", AwaitStatus(page, "The ECM does not enable this test."));

                device.DataManager.SetParameterValue(TestEnable, "1", null);
                connection.Disconnect(false);
                Press(page, "Start");
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<ErrorDialog>().Any()));
                ErrorDialog error = Application.OpenForms.OfType<ErrorDialog>().Single();
                Assert.Equal("FailedToReadParameterData (49000)", error.Controls["lblMessage"].Text);
                error.Close();
                Assert.Equal("The override status could not be read from the ECM.", AwaitStatus(page, "The override status could not be read from the ECM."));
                Assert.Equal(0, ControlRequests(device, Operation));
            });
        }
    }
}
