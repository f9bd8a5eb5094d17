/*
 * Exercises the starter intake air heater override page end to end: each test opens the page
 * through OnPage, acts on it with the same buttons and radio buttons a user would, changes
 * simulated ECM parameters through the device's DataManager, and then checks both the page's text
 * and how many control requests for the test operation reached the device. Status and Message read
 * the first and second child of the group captioned "Test Status", and Grid reads the first child
 * of "Monitors". ECM-driven changes reach the page asynchronously, so those checks go through
 * PumpUntil. Each failing PumpUntil carries the current text as its message.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 104, the JALNOTEC starter intake air heater override test (the part held the presenter: its
    /// model, view and contract are written there), opened by the host example on a simulated ECM:
    /// the host's Start and Stop and the choice of the heater command run the test operation, and
    /// the page follows the ECM's status, smart-starter test timer and heater relay state.
    /// </summary>
    public class StarterIntakeAirHeaterOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.StarterIntakeAirHeaterOverrideTestView.1";
        private const string ModelProgId = "Torlalor.StarterIntakeAirHeaterOverrideTestModel.1";
        private const string Operation = "STARTER_INTAKE_AIR_HEATER_OVERRIDE_TEST";
        /// <summary>
        /// ControlRequests counts the requests for this operation name: each Start, Stop or command
        /// change that reaches the ECM adds one, which is how the tests tell a sent command from a
        /// refused one.
        /// </summary>
        private const uint OverrideState = 0x01040001;
        /// <summary>
        /// Setting this parameter to "0" makes the page refuse the start with "The ECM does not
        /// enable this test."
        /// </summary>
        private const uint TestEnable = 16826453;
        /// <summary>
        /// Starts that must succeed first set this parameter to "0"; left at the simulator's
        /// starting value, the ECM refuses the start, as the second test shows.
        /// </summary>
        private const uint EngineSpeed = 0x00120001;

        private static string Status(Control page)
        {
            // The status is the first child control of the group found by its text; Message below
            // reads the second.
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static string Message(Control page)
        {
            return Find(page, "Test Status").Controls[1].Text;
        }

        private static DataGridView Grid(Control page)
        {
            return (DataGridView)Find(page, "Monitors").Controls[0];
        }

        // Row 0 of the grid: the values; row 1: the units; a column a parameter.
        private static string Cell(Control page, int row, int column)
        {
            // DataGridView's indexer takes the column before the row, so the arguments are swapped
            // here: Cell(page, 1, 1) reads grid[1, 1], the units row of the timer column.
            return Convert.ToString(Grid(page)[column, row].Value);
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static void Choose(Form page, string command)
        {
            ((RadioButton)Find(page, command)).Checked = true;
        }

        [Fact]
        public void HostOpensThePageWhichRunsTheOverrideWithTheChosenCommandOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                DataGridView grid = Grid(page);
                Assert.Equal("Smart Starter Control Test Timer", grid.Columns[1].HeaderText);
                Assert.Equal("Intake Air Heater Relay State", grid.Columns[2].HeaderText);
                Assert.Equal("s", Cell(page, 1, 1));
                Assert.Equal("Inactive", Status(page));

                // The command is kept until the test starts.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Choose(page, "On");
                // Choosing a command before the start sends nothing: the count stays 0 until
                // Start.
                Assert.Equal(0, ControlRequests(device, Operation));
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // The relay column only reads "On" once the ECM has taken the chosen command, so
                // this waits for both the status and the relay state.
                Assert.True(PumpUntil(() => Status(page) == "Active" && Cell(page, 0, 2) == "On"), Status(page) + " " + Cell(page, 0, 2));
                int timer;
                // The timer's value is not checked, only that the cell holds a whole number once
                // the test runs.
                Assert.True(PumpUntil(() => int.TryParse(Cell(page, 0, 1), out timer)), Cell(page, 0, 1));

                // A changed command goes to the running test.
                Choose(page, "Off");
                // The same operation carries the new command: the count goes from 1 to 2, and then
                // to 3 for the next choice.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => Cell(page, 0, 2) == "Off"), Cell(page, 0, 2));
                Choose(page, "On");
                Assert.Equal(3, ControlRequests(device, Operation));

                Click(page, "Stop");
                // Stop is the fourth request: one start, two command changes, one stop.
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.Equal("Inactive", Status(page));
            });
        }

        [Fact]
        public void TheEcmEndsTheTestOnEngineSpeedOrItsLimitAndRefusesItWhenNotEnabled()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The engine runs: the ECM refuses the test, which ends; Stop sends nothing.
                Click(page, "Start");
                Assert.True(PumpUntil(() => Status(page).Contains("engine speed was detected")), Status(page));
                Click(page, "Stop");
                // The refused start counted once; a Stop after the test has ended adds nothing, so
                // the count stays 1.
                Assert.Equal(1, ControlRequests(device, Operation));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(PumpUntil(() => Status(page) == "Active"), Status(page));
                // The page reads the value 2 of this parameter as the test's limit being reached.
                device.DataManager.SetParameterValue(OverrideState, "2", null);
                Assert.True(PumpUntil(() => Status(page) == "The test stopped: its limit was reached."), Status(page));
                Click(page, "Stop");
                // Again Stop after the ECM ended the test sends nothing: 2 is the two starts.
                Assert.Equal(2, ControlRequests(device, Operation));

                device.DataManager.SetParameterValue(TestEnable, "0", null);
                Click(page, "Start");
                Assert.True(PumpUntil(() => Status(page) == "The ECM does not enable this test."), Status(page));
                // A start the ECM does not enable adds no request, so the count stays 2.
                Assert.Equal(2, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void WithoutTheEcmAStartOrAStopFailsAndIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Disconnected before anything is sent: the start cannot reach the device, so no
                // request is counted and the status stays Inactive.
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.True(PumpUntil(() => Message(page) == "The ECM did not take the command."), Message(page));
                Assert.Equal("Inactive", Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));
            });

            // A second, fresh page, so the stop failure is checked on a test that really started.
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(PumpUntil(() => Status(page) == "Active"), Status(page));
                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.StartsWith("The test could not be stopped", Message(page));
                ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
                // A failed stop shows an ErrorDialog besides the message in the status group.
                Assert.Contains("MethodError (1)", errors.Select(error => error.Controls["lblMessage"].Text));
                // Application.OpenForms is shared by the whole process, so the dialogs are closed
                // here; left open, later tests that look for a single ErrorDialog would find
                // these.
                Array.ForEach(errors, error => error.Close());
            });
        }
    }
}
