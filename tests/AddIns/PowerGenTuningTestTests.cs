/*
 * Drives the power generation tuning page on a simulated ECM through the shared host helpers, and
 * after each user action checks both the grid and the ECM's parameter store. Each test gets its
 * page, device and connection from OnPage. The local helpers read the grid found by a recursive
 * search, the status text inside the control named Status, and the error dialogs the application
 * has open. Write fills column 4 of a row and presses Write, so a value reaches the ECM only after
 * Start. Answer is called before Stop, so the question Stop raises already has its reply.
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
    /// 100, the power generation tuning test (its logic's empty members filled, its page written
    /// here), opened by the host example on a simulated ECM: the grid shows the tunable parameters,
    /// their limits and locks as the ECM holds them, Write sends new values to the ECM while the
    /// test runs, and the question at Stop keeps the tuned values or writes the originals back.
    /// </summary>
    public class PowerGenTuningTestTests
    {
        private const string ViewProgId = "Torlalor.PowerGenTuningTestView.1";
        private const string ModelProgId = "Torlalor.PowerGenTuningTestLogic.1";
        private const string Operation = "POWERGEN_TUNING_TEST";
        /// <summary>
        /// Parameter ids on the simulated ECM's data manager; the tests read or set them to check
        /// what actually reached the ECM, not only what the grid shows.
        /// </summary>
        private const uint GovernorGain = 0x01000001;
        private const uint IntegralGain = 0x01000002;
        private const uint TuningEnable = 0x01000006;
        private const uint TuningState = 0x01000007;
        /// <summary>
        /// Status texts are compared word for word with the page, so a change to the page's wording
        /// must be made here too.
        /// </summary>
        private const string Running = "The tuning test is running: enter new values and write them to the ECM.";
        private const string Stopped = "The tuning test is stopped.";

        private static DataGridView Grid(Control parent)
        {
            // Depth-first search: each child is either a DataGridView itself or is searched in
            // turn, and the first hit wins; the result is null when the page holds no grid.
            return parent.Controls.Cast<Control>().Select(control => control as DataGridView ?? Grid(control)).FirstOrDefault(found => found != null);
        }

        private static string Status(Control page)
        {
            // Takes the first child of the container named Status, so the status text must stay
            // the first control inside it.
            return Find(page, "Status").Controls[0].Text;
        }

        private static string Cell(Form page, int row, int column)
        {
            // The DataGridView indexer takes the column first and the row second, so the arguments
            // are swapped here; Convert.ToString turns a null cell value into an empty string,
            // which is why empty cells compare equal to "".
            return Convert.ToString(Grid(page)[column, row].Value);
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // Lets the message loop run after the click, so the handlers and the ECM round trip
            // finish before the caller asserts.
            Pump(300);
        }

        /// <summary>Enters a new value for the parameter of the row and writes it.</summary>
        private static void Write(Form page, int row, string value)
        {
            // Column 4 holds the row's new value; the first test checks the limits tooltip and the
            // ReadOnly lock on that same column.
            Grid(page)[4, row].Value = value;
            Click(page, "Write");
        }

        /// <summary>The messages of the errors the page shows; the errors are closed.</summary>
        private static string[] CloseErrors()
        {
            // Copies the dialogs into an array first, because closing a form while enumerating
            // Application.OpenForms changes that collection.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheTunableParametersAndTunesThemOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                DataGridView grid = Grid(page);
                // The columns are name, unit, original value, current value and new value; before
                // any write the two values are equal (120) and the new-value cell is empty.
                Assert.Equal(new[] { "Governor Gain", "", "120", "120", "" }, Enumerable.Range(0, 5).Select(c => Cell(page, 0, c)));
                Assert.Equal(new[] { "Speed Droop", "%", "3", "3" }, Enumerable.Range(0, 4).Select(c => Cell(page, 3, c)));
                Assert.Equal("Limits: 50 to 400", grid[4, 0].ToolTipText);
                // Speed Droop's new-value cell is read-only while its enable is off, and the
                // tooltip names the parameter that unlocks it.
                Assert.True(grid[4, 3].ReadOnly);
                Assert.Equal("Speed Droop is locked: it can be tuned only while Speed Droop Enable is on.", grid[4, 3].ToolTipText);

                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("1", device.DataManager.GetStringParameterValue(TuningState));
                Assert.Equal(Running, Status(page));

                Write(page, 0, "150");
                Assert.Equal("150", device.DataManager.GetStringParameterValue(GovernorGain));
                // After the write, the original column keeps 120, the current column shows the
                // ECM's 150 and the new-value cell is emptied again.
                Assert.Equal(new[] { "120", "150", "" }, Enumerable.Range(2, 3).Select(c => Cell(page, 0, c)));
                Assert.Equal("The new values were written to the ECM.", Status(page));

                // While the test runs the current values follow the ECM.
                device.DataManager.SetParameterValue(IntegralGain, "70", null);
                // Polled because the grid picks up the ECM's change later; row 1, column 3 is
                // Integral Gain's current value.
                Assert.True(PumpUntil(() => Cell(page, 1, 3) == "70"));

                // Stop asks whether to keep the tuned values: Yes keeps them.
                Answer("Yes");
                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                // Stop sets the tuning state back to 0, while the Yes answer leaves Governor Gain
                // at the tuned 150.
                Assert.Equal("0", device.DataManager.GetStringParameterValue(TuningState));
                Assert.Equal("150", device.DataManager.GetStringParameterValue(GovernorGain));
                Assert.Equal(Stopped, Status(page));
            });
        }

        [Fact]
        public void NoAtStopWritesTheOriginalValuesBack()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                Write(page, 0, "200");
                Assert.Equal("200", device.DataManager.GetStringParameterValue(GovernorGain));

                Answer("No");
                Click(page, "Stop");
                // The No answer writes the original 120 back to the ECM, and the current column
                // follows it.
                Assert.Equal("120", device.DataManager.GetStringParameterValue(GovernorGain));
                Assert.Equal("120", Cell(page, 0, 3));
                Assert.Equal(Stopped, Status(page));
            });
        }

        [Fact]
        public void AValueOutsideItsLimitsOrBeforeTheStartIsRefused()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // A write before Start is refused with a status message, and the ECM keeps its
                // 120.
                Write(page, 0, "150");
                Assert.Equal("Start the tuning test before writing values.", Status(page));
                Assert.Equal("120", device.DataManager.GetStringParameterValue(GovernorGain));

                Click(page, "Start");
                // Row 1 gets a valid 80 while row 0 gets 500, above the 400 limit; the whole write
                // is refused, so Integral Gain stays at the ECM's 60 and Governor Gain at 120.
                Grid(page)[4, 1].Value = "80";
                Write(page, 0, "500");
                Assert.Equal("Governor Gain: 500 is outside its limits (50 to 400). No value was written.", Status(page));
                Assert.Equal("120", device.DataManager.GetStringParameterValue(GovernorGain));
                Assert.Equal("60", device.DataManager.GetStringParameterValue(IntegralGain));
            });
        }

        [Fact]
        public void TheStartWaitsForTheEcmsTuningEnable()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the enable at 0, Start sends no request at all (the count stays 0) and the
                // status says why.
                device.DataManager.SetParameterValue(TuningEnable, "0", null);
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("The ECM does not allow its power generation parameters to be tuned.", Status(page));
            });
        }

        [Fact]
        public void AStopTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                // Once disconnected, the stop request fails: one error dialog shows the failure
                // name and code, and the status still shows the running text.
                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.Equal(new[] { "StopTestMethodFailed (40552)" }, CloseErrors());
                Assert.Equal(Running, Status(page));
            });
        }
    }
}
