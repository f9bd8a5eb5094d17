/*
 * Drives the DEF doser pump override page through the host on a simulated ECM. Valves are chosen
 * in a checked list and confirmed with a queued Answer, then Start and Stop are clicked. The
 * grid's rows are read with Row, and the status box and choice list are found by recursive
 * searches. ECM statuses are changed directly to show how the page reacts for one valve without
 * disturbing another.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Nemesis;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 023, DEF doser pump override test: the page lists the dosing valves of its parameter
    /// information file with the values the simulated ECM holds; the chosen ones run the test's
    /// operation on the ECM while their monitors follow it.
    /// </summary>
    public class DefDoserPumpOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.DEFDoserPumpOverrideTestView.1";
        private const string ModelProgId = "Torlalor.DEFDoserPumpOverrideTestModel.1";
        private const string Operation = "DEF_DOSER_PUMP_OVERRIDE_TEST";
        /// <summary>
        /// ECM parameter tokens for the first valve's active flag and the first two valves'
        /// statuses.
        /// </summary>
        private const uint ActiveOf1 = 0x00230001;
        private const uint StatusOf1 = 0x00230005;
        private const uint StatusOf2 = 0x00230015;

        private static CheckedListBox Choices(Control parent)
        {
            // Depth-first search that returns the first CheckedListBox under the parent, or null
            // when none is nested there.
            return parent.Controls.Cast<Control>().Select(control => control as CheckedListBox ?? Choices(control)).FirstOrDefault(found => found != null);
        }

        private static RichTextBox Status(Control parent)
        {
            // Matches only a RichTextBox whose parent's text is "Status", so other rich text boxes
            // on the page are passed over.
            return parent.Controls.Cast<Control>().Select(control => control is RichTextBox box && box.Parent.Text == "Status" ? box : Status(control)).FirstOrDefault(found => found != null);
        }

        private static object[] Row(C1FlexGrid grid, int row)
        {
            // Reads every column as a raw object, so an empty cell compares as null.
            return Enumerable.Range(0, grid.Cols.Count).Select(col => grid[row, col]).ToArray();
        }

        [Fact]
        public void PageShowsTheDosingValvesAndRunsTheChosenOnesOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Dosing Valve", "Precondition", "DEF Pressure (kPa)", "Timer (s)", "Dosing Rate (mL/h)", "Dosing Volume (mL)", "Status" }, Row(grid, 0));
                // The first valve's row starts with no precondition mark. The third valve's status
                // cell holds "!".
                Assert.Equal(new object[] { "Aftertreatment 1 Dosing Valve 1", null, "900", "0", "0", "0", "Inactive" }, Row(grid, 1));
                Assert.Equal("!", grid[3, 6]);

                // Checking the first valve, then pumping, sets its precondition cell to a check
                // mark.
                Choices(page).SetItemChecked(0, true);
                Pump(300);
                Assert.Equal("\u2713", grid[1, 1]);
                Answer("OK");
                ((Button)Find(page, "Start")).PerformClick();
                // The fixed pump plus PumpUntil waits for the start request to be logged before
                // the row is read.
                Pump(1500);
                PumpUntil(() => ControlRequests(device, Operation) == 1);
                Assert.Equal(1, ControlRequests(device, Operation));
                // While running, the row shows Active with a dosing rate of 1800, and the choice
                // list is locked.
                Assert.Equal("Active", grid[1, 6]);
                Assert.Equal("1800", grid[1, 4]);
                Assert.Equal("Aftertreatment 1 Dosing Valve 1: Active", Status(page).Text);
                Assert.False(Choices(page).Enabled);

                ((Button)Find(page, "Stop")).PerformClick();
                Pump(300);
                // Stop adds one request, resets the row to Inactive and unlocks the list.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("Inactive", grid[1, 6]);
                Assert.True(Choices(page).Enabled);
            });
        }

        [Fact]
        public void EachChosenValveRunsAndAnEndTheEcmReportsEndsOnlyItsOwn()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Choices(page).SetItemChecked(0, true);
                Choices(page).SetItemChecked(1, true);
                Answer("OK");
                ((Button)Find(page, "Start")).PerformClick();
                Pump(1500);
                PumpUntil(() => ControlRequests(device, Operation) == 2);
                Assert.Equal(2, ControlRequests(device, Operation));
                // Two chosen valves give two requests, and each valve's status on the ECM reads
                // "1".
                Assert.Equal(new[] { "1", "1" }, new[] { device.DataManager.GetStringParameterValue(StatusOf1), device.DataManager.GetStringParameterValue(StatusOf2) });
                // The status box lists one line per running valve, joined by CRLF.
                Assert.Equal("Aftertreatment 1 Dosing Valve 1: Active\r\nAftertreatment 2 Dosing Valve 1: Active", Status(page).Text);

                // DOSER_LOST_PRESSURE on the second valve: its test has ended, the first runs on.
                device.DataManager.SetParameterValue(StatusOf2, "12", null);
                Pump(1500);
                PumpUntil(() => Convert.ToString(grid[2, 6]) == "Doser lost pressure");
                Assert.Equal("Doser lost pressure", grid[2, 6]);
                Assert.Equal("Aftertreatment 1 Dosing Valve 1: Active\r\nAftertreatment 2 Dosing Valve 1: Doser lost pressure", Status(page).Text);
                Assert.False(Choices(page).Enabled);

                ((Button)Find(page, "Stop")).PerformClick();
                Pump(300);
                // Stop adds a single request and returns the first valve's ECM status to "0".
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(StatusOf1));
                Assert.True(Choices(page).Enabled);
            });
        }

        [Fact]
        public void StartIsRefusedUnlessAChosenValveMeetsItsPreconditionAndTheUserConfirms()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                ((Button)Find(page, "Start")).PerformClick();
                Pump(300);
                Assert.Equal("The test cannot start: choose at least one dosing valve whose precondition is met.", Status(page).Text);

                // The third valve's TIS test is one the ECU does not support; the first is disabled.
                device.DataManager.SetParameterValue(ActiveOf1, "0", null);
                Choices(page).SetItemChecked(0, true);
                Choices(page).SetItemChecked(2, true);
                Pump(300);
                Assert.Equal(new object[] { "X", "X" }, new[] { grid[1, 1], grid[3, 1] });
                ((Button)Find(page, "Start")).PerformClick();
                Pump(300);
                Assert.Equal("The test cannot start: choose at least one dosing valve whose precondition is met.", Status(page).Text);

                // Reactivating the first valve turns its mark to a check. Answering Cancel to the
                // confirmation sends no request and leaves the list enabled.
                device.DataManager.SetParameterValue(ActiveOf1, "1", null);
                Answer("Cancel");
                ((Button)Find(page, "Start")).PerformClick();
                Pump(500);
                Assert.Equal("\u2713", grid[1, 1]);
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.True(Choices(page).Enabled);
            });
        }
    }
}
