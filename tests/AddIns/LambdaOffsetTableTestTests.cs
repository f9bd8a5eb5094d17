/*
 * Opens the lambda offset table page and model through OnPage on a simulated ECM and drives it as
 * a user would: clicking buttons, typing into its three flex grids and answering its prompts. Each
 * test then checks the device's parameter values, its COPY_RAM_TO_EE request count and the page's
 * status text. The grids are found in control-tree order, monitors first, then adjustable
 * parameters, then the offset table. Every click pumps messages for 300 ms so the page's work is
 * done before the asserts. The tests cover start and stop, apply and restore, prompts for
 * unapplied changes at the stop, and values refused by the ECM or by range checks.
 */
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ECMTESTAPILib;
using Nemesis;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 113, the lambda offset table (its model's empty members filled, its page and presenter
    /// written here), opened by the host example on a simulated ECM: the page shows the monitors,
    /// the adjustable parameters and the table the ECM holds; while the test runs, applied values
    /// go to the ECM's RAM, and the stop saves them to its EEPROM.
    /// </summary>
    public class LambdaOffsetTableTestTests
    {
        /// <summary>
        /// ProgIds of the view and model, handed to OnPage to build the page.
        /// </summary>
        private const string ViewProgId = "Torlalor.LambdaOffsetTableTestView.1";
        private const string ModelProgId = "Torlalor.LambdaOffsetTableTestModel.1";
        /// <summary>
        /// The operation counted on the device to tell whether a stop saved RAM to EEPROM.
        /// </summary>
        private const string CopyRamToEe = "COPY_RAM_TO_EE";
        /// <summary>
        /// Table cells are addressed as a first id plus an index: offsets use FirstOffset + (row -
        /// 1) * 2 + (col - 1), so row 3, column 1 is FirstOffset + 4 and row 8, column 2 is
        /// FirstOffset + 15. Pressure point rows and adjustable rows count up from their first id
        /// in the same way.
        /// </summary>
        private const uint TestEnable = 30331;
        private const uint Mnpajen = 30332;
        private const uint ClosedLoopLambda = 15607;
        private const uint EngineSpeed = 101027;
        private const uint FirstPressurePoint = 15871;
        private const uint FirstOffset = 15885;
        private const uint BaseLambdaOffset = 15903;
        private const uint RunLocation = 110129;
        private const uint CalibrationMode = 110092;
        /// <summary>
        /// The status shown after a successful Apply.
        /// </summary>
        private const string Applied = "The ECM took the new values.";

        private static C1FlexGrid[] Grids(Control parent)
        {
            // The search is depth-first over the control tree, so the grids come in the order the
            // page holds them. The tests rely on indexes 0, 1 and 2 being the monitors, adjustable
            // and table grids.
            return parent.Controls.Cast<Control>().SelectMany(control => control is C1FlexGrid grid ? new[] { grid } : Grids(control)).ToArray();
        }

        private static string Status(Control page)
        {
            // The status is the text of the first child of the control named Test Status.
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // Pumping for 300 ms after each click lets the page send values and refresh before the
            // test asserts.
            Pump(300);
        }

        /// <summary>Types a value into a cell, as a user would.</summary>
        private static void Type(C1FlexGrid grid, int row, int col, string value)
        {
            // StartEditing returns false on a locked cell, so typing into a read-only cell fails
            // the test here; FinishEditing commits the text as the cell's value.
            Assert.True(grid.StartEditing(row, col));
            grid.Editor.Text = value;
            Assert.True(grid.FinishEditing());
        }

        private static bool IsTestActive(Form page)
        {
            // Asks the page itself, through its IECMTestPageOperation2 interface, whether the test
            // is running.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        private static string Value(ProtocolSimDevice device, uint parameterId)
        {
            // Reads the simulated device directly, not the page.
            return device.DataManager.GetStringParameterValue(parameterId);
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheTableAndSavesAppliedOffsetsToTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid[] grids = Grids(page);
                C1FlexGrid monitors = grids[0], adjustable = grids[1], table = grids[2];
                // Typed adjustable values go in column 3 and, once applied, appear in column 2.
                Assert.Equal(new object[] { "Engine Speed", "1500", "rpm" }, new[] { monitors[0, 0], monitors[0, 1], monitors[0, 2] });
                Assert.Equal(new object[] { "Base Lambda Offset", "0", "0" }, new[] { adjustable[1, 0], adjustable[1, 1], adjustable[1, 2] });
                // Row 0 of the table holds column headers (70, 95), column 0 holds the pressure
                // points (100 in row 1), and the other cells hold offsets.
                Assert.Equal(new object[] { "70", "95" }, new[] { table[0, 1], table[0, 2] });
                Assert.Equal(new object[] { "100", "0", "10" }, new[] { table[1, 0], table[1, 1], table[1, 2] });
                Assert.Equal("45", table[8, 2]);
                // Before Start the table is read-only.
                Assert.False(table.StartEditing(1, 1));

                // Started, the ECM runs from RAM in development mode and the monitors follow it.
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                // Start sets run location 0 and calibration mode 1; the stop below puts back 1 and
                // 0.
                Assert.Equal(new[] { "0", "1" }, new[] { Value(device, RunLocation), Value(device, CalibrationMode) });
                device.DataManager.SetParameterValue(EngineSpeed, "1200", null);
                Assert.True(PumpUntil(() => "1200".Equals(monitors[0, 1])));

                // A typed offset, a coarse lean step on it, a pressure point and the base offset
                // are applied to the ECM.
                Type(table, 1, 1, "25");
                // Lean acts on the offset just typed: 25 becomes 35, which is what the device
                // holds after Apply.
                Click(page, "Lean");
                Type(table, 2, 0, "130");
                Type(adjustable, 1, 3, "10");
                // Nothing reaches the ECM until Apply, which sends all three changes at once and
                // copies nothing to EEPROM.
                Click(page, "Apply");
                Assert.Equal(new[] { "35", "130", "10" }, new[] { Value(device, FirstOffset), Value(device, FirstPressurePoint + 1), Value(device, BaseLambdaOffset) });
                Assert.Equal(new object[] { "35", "130", "10" }, new[] { table[1, 1], table[2, 0], adjustable[1, 2] });
                Assert.Equal(Applied, Status(page));
                Assert.Equal(0, ControlRequests(device, CopyRamToEe));

                // Closed-loop lambda is disabled while the test runs, and enabled again by the stop,
                // which saves the table to the EEPROM and returns the ECM to its default mode.
                Click(page, "Disable Closed Loop Lambda");
                Assert.Equal("0", Value(device, ClosedLoopLambda));
                Assert.Equal("Closed loop lambda is disabled.", Status(page));
                Click(page, "Stop");
                Assert.False(IsTestActive(page));
                Assert.Equal("1", Value(device, ClosedLoopLambda));
                Assert.Equal(1, ControlRequests(device, CopyRamToEe));
                // The engine speed, set to 1200 during the test, reads 1500 after the stop.
                Assert.Equal(new[] { "1", "0", "1500" }, new[] { Value(device, RunLocation), Value(device, CalibrationMode), Value(device, EngineSpeed) });
            });
        }

        [Fact]
        public void ChangesNotAppliedAtTheStopAreAppliedOrDroppedAsTheUserSays()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid table = Grids(page)[2];
                Click(page, "Start");
                // The edit is typed but not applied, so the stop prompts. The reply is set up
                // before Stop is clicked because the prompt opens during that click.
                Type(table, 8, 2, "100");
                Answer("No");
                Click(page, "Stop");
                // No drops the edit: the device and the cell keep 45, and nothing is saved.
                Assert.Equal("45", Value(device, FirstOffset + 15));
                Assert.Equal("45", table[8, 2]);
                Assert.Equal(0, ControlRequests(device, CopyRamToEe));

                Click(page, "Start");
                Type(table, 8, 2, "100");
                Answer("Yes");
                Click(page, "Stop");
                // Yes applies the unapplied edit and then saves it once.
                Assert.Equal("100", Value(device, FirstOffset + 15));
                Assert.Equal(1, ControlRequests(device, CopyRamToEe));
            });
        }

        [Fact]
        public void RestoredOriginalsAreNotSavedAndWithClosedLoopLambdaDisabledNothingIs()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid[] grids = Grids(page);
                Click(page, "Start");
                // Row 3, column 1 maps to FirstOffset + 4, and adjustable row 2 maps to
                // BaseLambdaOffset + 1.
                Type(grids[2], 3, 1, "-200");
                Type(grids[1], 2, 3, "1000");
                Click(page, "Apply");
                Assert.Equal(new[] { "-200", "1000" }, new[] { Value(device, FirstOffset + 4), Value(device, BaseLambdaOffset + 1) });
                // Restore writes back the values read at the start (10 and 950), after which the
                // stop saves nothing.
                Click(page, "Restore All Original Values");
                Assert.Equal(new[] { "10", "950" }, new[] { Value(device, FirstOffset + 4), Value(device, BaseLambdaOffset + 1) });
                Assert.Equal("The original values are restored.", Status(page));
                Click(page, "Stop");
                Assert.Equal(0, ControlRequests(device, CopyRamToEe));

                // Closed-loop lambda disabled before the test: the changes stay unsaved.
                device.DataManager.SetParameterValue(ClosedLoopLambda, "0", null);
                Click(page, "Start");
                Type(grids[2], 3, 1, "-200");
                Click(page, "Apply");
                Click(page, "Stop");
                Assert.Equal(0, ControlRequests(device, CopyRamToEe));
                Assert.Equal("Closed loop lambda is disabled. The changes were not saved to the ECM.", Status(page));
            });
        }

        [Fact]
        public void ATestTheEcmDoesNotEnableALockedTableAndValuesOutOfRangeAreRefused()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid table = Grids(page)[2];
                // With the enable at 0 the start is refused and run location stays 1.
                device.DataManager.SetParameterValue(TestEnable, "0", null);
                Click(page, "Start");
                Assert.Equal("The ECM does not support this test.", Status(page));
                Assert.False(IsTestActive(page));
                Assert.Equal("1", Value(device, RunLocation));

                // With multipoint injection adjustment disabled the table cannot be changed.
                device.DataManager.SetParameterValue(TestEnable, "1", null);
                // With the enable back at 1 the start goes ahead, but the table stays locked and
                // Lean is disabled.
                device.DataManager.SetParameterValue(Mnpajen, "0", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                Assert.False(table.StartEditing(1, 1));
                Assert.False(Find(page, "Lean").Enabled);
                Click(page, "Stop");

                // A pressure point above the axis' limit (300 kPa) or no number is not sent.
                device.DataManager.SetParameterValue(Mnpajen, "1", null);
                Click(page, "Start");
                // 350 is above the limit and "lean" is not a number, so Apply sends neither and
                // both cells return to the device's values.
                Type(table, 1, 0, "350");
                Type(table, 1, 1, "lean");
                Click(page, "Apply");
                Assert.Equal(new[] { "100", "0" }, new[] { Value(device, FirstPressurePoint), Value(device, FirstOffset) });
                Assert.Equal(new object[] { "100", "0" }, new[] { table[1, 0], table[1, 1] });
            });
        }

        [Fact]
        public void AValueTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid table = Grids(page)[2];
                Click(page, "Start");
                // The device does not take 900 and keeps 0. The page names the offset in its
                // status and shows the device's value again.
                Type(table, 1, 1, "900");
                Click(page, "Apply");
                Assert.Equal("0", Value(device, FirstOffset));
                Assert.Equal("The ECM did not take the value of Lambda Offset 1.", Status(page));
                Assert.Equal("0", table[1, 1]);
            });
        }
    }
}
