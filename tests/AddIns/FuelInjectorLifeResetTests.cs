/*
 * Opens the fuel injector life reset page through the host on a simulated ECM and drives it the
 * way a user would. Grid cells are edited by sending each key through the editor's key press
 * handler, and the page's own validation can refuse a key or keep an edit open. Apply only marks
 * rows as Applied on the page. Send To ECM checks engine utilization and fault code type, writes
 * the values and runs the reset operation. The asserts compare grid rows, the status label and the
 * simulator's parameters before and after each step.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Nemesis;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 035, the fuel injector life reset (its model, view and the presenter's empty members written
    /// here), opened by the host example on a simulated ECM: the page shows each injector's runtime
    /// and life remaining and the engine utilization and fault code type the ECM holds; the values
    /// edited are applied, then sent to the ECM with the reset.
    /// </summary>
    public class FuelInjectorLifeResetTests
    {
        private const string ViewProgId = "Torlalor.FuelInjectorLifeResetView.1";
        private const string ModelProgId = "Torlalor.FuelInjectorLifeResetModel.1";
        private const string Operation = "FUEL_INJECTOR_LIFE_RESET";
        private const uint EngineUtilization = 0x00350002;
        private const uint FaultCodeType = 0x00350003;
        /// <summary>
        /// Injector n's runtime is at FirstRuntime + n - 1; for example, FirstRuntime + 1 is
        /// injector 2, which holds 5400 before the send.
        /// </summary>
        private const uint FirstRuntime = 0x00350011;
        /// <summary>
        /// Laid out like FirstRuntime: FirstLifeRemaining + 2 is injector 3's life remaining.
        /// </summary>
        private const uint FirstLifeRemaining = 0x00350021;

        private static C1FlexGrid Grid(Form page)
        {
            return FindGrid(page);
        }

        private static object[] Row(C1FlexGrid grid, int row)
        {
            // Reads every column of the row, header included, so a whole row can be compared in
            // one assert.
            return Enumerable.Range(0, grid.Cols.Count).Select(col => grid[row, col]).ToArray();
        }

        private static string Status(Form page)
        {
            return page.Controls.Find("lblStatus", true).Single().Text;
        }

        /// <summary>
        /// Types the keys in the control as a user would: each goes through its key press (which the
        /// page may refuse).
        /// </summary>
        private static void Press(Control control, string keys)
        {
            // OnKeyPress is protected on Control, so it is reached through reflection; this runs
            // the page's KeyPress handlers just as typing would.
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (char key in keys)
            {
                var press = new KeyPressEventArgs(key);
                onKeyPress.Invoke(control, new object[] { press });
                // A key the handler marks as handled is dropped; any other key is inserted at the
                // caret, replacing the selection the way a keystroke does.
                if (!press.Handled)
                {
                    ((TextBox)control).SelectedText = key.ToString();
                }
            }
        }

        /// <summary>Types a cell's new value and ends the edit; false when the page keeps it open.</summary>
        private static bool Edit(C1FlexGrid grid, int row, int col, string keys)
        {
            Assert.True(grid.StartEditing(row, col));
            ((TextBox)grid.Editor).Text = string.Empty;
            Press(grid.Editor, keys);
            // Ending the edit runs the page's validation; a value it refuses keeps the editor
            // open, and the call then returns false.
            return grid.FinishEditing();
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static string EcmValue(ProtocolSimDevice device, uint id)
        {
            return device.DataManager.GetStringParameterValue(id);
        }

        [Fact]
        public void PageShowsTheEcmInjectorValuesAndSendsTheAppliedOnesWithTheReset()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = Grid(page);
                Assert.Equal("Fuel Injector Life Reset", page.Text);
                Assert.Equal(new object[] { "Injector", "Runtime (h)", "Life Remaining (%)", "Status" }, Row(grid, 0));
                Assert.Equal(7, grid.Rows.Count);
                Assert.Equal(new object[] { "Injector 1", "1200", "88", "" }, Row(grid, 1));
                Assert.Equal(new object[] { "Injector 4", "8750", "12", "" }, Row(grid, 4));
                var faultCodeType = (ComboBox)page.Controls.Find("cboFaultCodeType", true).Single();
                Assert.Equal(new[] { "Disabled", "Amber Lamp", "Red Lamp" }, faultCodeType.Items.Cast<string>());
                Assert.Equal("Amber Lamp", faultCodeType.Text);
                TextBox engineUtilization = (TextBox)page.Controls.Find("txtEngineUtilization", true).Single();
                Assert.Equal("60", engineUtilization.Text);

                // Injectors 2 and 4 replaced: applied on the page, not on the ECM yet.
                Assert.True(Edit(grid, 2, 1, "0"));
                Assert.True(Edit(grid, 2, 2, "100"));
                Assert.True(Edit(grid, 4, 1, "15"));
                Assert.True(Edit(grid, 4, 2, "99"));
                Click(page, "Apply");
                Assert.Equal(new object[] { "Injector 2", "0", "100", "Applied" }, Row(grid, 2));
                // Row 3 was not edited, so its status column stays empty after Apply.
                Assert.Equal("", grid[3, 3]);
                Assert.Equal("The changes are applied. Press Send To ECM to write them to the ECM.", Status(page));
                // Apply changes only the page: injector 2's runtime on the ECM is still the value
                // it had before the edit.
                Assert.Equal("5400", EcmValue(device, FirstRuntime + 1));

                engineUtilization.Text = string.Empty;
                // The field is cleared first, so the typed digits make 75 rather than being added
                // to 60.
                Press(engineUtilization, "75");
                faultCodeType.SelectedItem = "Red Lamp";
                Click(page, "Send To ECM");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("0", EcmValue(device, FirstRuntime + 1));
                Assert.Equal("100", EcmValue(device, FirstLifeRemaining + 1));
                Assert.Equal("15", EcmValue(device, FirstRuntime + 3));
                Assert.Equal("99", EcmValue(device, FirstLifeRemaining + 3));
                // Injector 1 was not edited, and its runtime on the ECM is unchanged by the send.
                Assert.Equal("1200", EcmValue(device, FirstRuntime));
                Assert.Equal("75", EcmValue(device, EngineUtilization));
                // The choice is sent as its index in the list: Disabled 0, Amber Lamp 1, Red Lamp
                // 2.
                Assert.Equal("2", EcmValue(device, FaultCodeType));
                Assert.Equal("The values were sent to the ECM.", Status(page));
                // After a successful send the rows' Applied marks are cleared.
                Assert.Equal(new object[] { "Injector 4", "15", "99", "" }, Row(grid, 4));
                Assert.Equal("Red Lamp", faultCodeType.Text);
            });
        }

        [Fact]
        public void OnlyWholeNumbersWithinTheirLimitsAreTakenAndAFaultCodeTypeMustBeChosen()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = Grid(page);
                TextBox engineUtilization = (TextBox)page.Controls.Find("txtEngineUtilization", true).Single();

                // A key other than a digit does not go in.
                Press(engineUtilization, "x");
                Assert.Equal("60", engineUtilization.Text);
                // The refused key leaves the text at 60, and the reason is shown in the status
                // label.
                Assert.Equal("Only digits can be entered.", Status(page));

                // A cell's value beyond its limits, or none, is kept out of the cell.
                Assert.False(Edit(grid, 1, 2, "150"));
                Assert.Equal("Injector 1 Life Remaining must be from 0 to 100 %.", Status(page));
                // Passing true cancels the edit the page kept open, which returns the cell to its
                // earlier value, as the row check below confirms.
                grid.FinishEditing(true);
                Assert.False(Edit(grid, 1, 1, ""));
                Assert.Equal("Injector 1 Runtime: enter a whole number.", Status(page));
                grid.FinishEditing(true);
                Assert.Equal(new object[] { "Injector 1", "1200", "88", "" }, Row(grid, 1));

                Click(page, "Apply");
                Assert.Equal("No injector value was changed.", Status(page));

                // Setting Text directly skips the key press check, so the out-of-range value is
                // caught only when Send To ECM is clicked.
                engineUtilization.Text = "150";
                Click(page, "Send To ECM");
                Assert.Equal("Engine Utilization must be from 0 to 100 %.", Status(page));
                engineUtilization.Text = "70";
                ((ComboBox)page.Controls.Find("cboFaultCodeType", true).Single()).SelectedIndex = -1;
                Click(page, "Send To ECM");
                Assert.Equal("Choose a fault code type.", Status(page));
                // Neither of the refused sends ran the operation or wrote engine utilization to
                // the ECM.
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("60", EcmValue(device, EngineUtilization));
            });
        }

        [Fact]
        public void ASendTheEcmCannotTakeIsReportedAndKeepsTheAppliedValues()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = Grid(page);
                Assert.True(Edit(grid, 3, 2, "100"));
                Click(page, "Apply");

                connection.Disconnect(true);
                // Disconnect may finish later, so messages are pumped until the connection reports
                // it is down before Send To ECM is clicked.
                Assert.True(PumpUntil(() => !connection.IsConnected));
                Click(page, "Send To ECM");
                // Exactly one error dialog is expected; Single throws if there are none or more
                // than one.
                ErrorDialog error = Application.OpenForms.OfType<ErrorDialog>().Single();
                Assert.Equal("The fuel injector values could not be written to the ECM. (48001)", error.Controls["lblMessage"].Text);
                error.Close();
                Assert.Equal("The values could not be sent to the ECM.", Status(page));
                // The failed send keeps the row's value and its Applied mark, so it can be sent
                // again.
                Assert.Equal(new object[] { "Injector 3", "310", "100", "Applied" }, Row(grid, 3));
                // Injector 3's life remaining on the ECM still holds its earlier value, not the
                // 100 applied on the page.
                Assert.Equal("97", EcmValue(device, FirstLifeRemaining + 2));
                Assert.Equal(0, ControlRequests(device, Operation));
            });
        }
    }
}
