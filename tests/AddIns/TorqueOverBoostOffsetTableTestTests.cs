/*
 * Drives the torque-over-boost offset table page on a simulated device through the shared host
 * helpers. Each test opens the page with OnPage, acts on its grids and buttons, and then checks
 * two things: the page's cells and status text, and the device's parameter values read back by id.
 * The private helpers find controls by name or caption, read the status text and query the page
 * through IECMTestPageOperation2. Answer is always called just before the click it belongs to, and
 * PumpUntil waits for changes that appear only after a click has returned.
 */
using System.Windows.Forms;
using ECMTESTAPILib;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 057, the torque-over-boost offset table test (contracts only: its model, view and presenter
    /// are written here), opened by the host example on a simulated ECM: the page shows the
    /// monitors and the offset table the ECM holds, writes edited offsets to its RAM, saves them to
    /// EEPROM at the end of the test, restores the originals and disables torque over boost.
    /// </summary>
    public class TorqueOverBoostOffsetTableTestTests
    {
        private const string ViewProgId = "Torlalor.TorqueOverBoostOffsetTableTestView.1";
        private const string ModelProgId = "Torlalor.TorqueOverBoostOffsetTableTestModel.1";
        private const string Operation = "TORQUE_OVER_BOOST_OFFSET_TABLE_TEST";
        private const uint EngineSpeed = 101027;
        private const uint RunLocation = 110129;
        /// <summary>
        /// Offset11 is the RAM parameter that Apply writes, and Offset11InEeprom is the one that
        /// receives the value only when a Stop with the engine stopped saves it.
        /// </summary>
        private const uint Offset11 = 15931;
        private const uint Offset11InEeprom = 0x0057000B;
        private const uint LoopGain = 15909;
        private const uint AverageFuelMethaneNumber = 15627;

        /// <summary>
        /// Controls.Find with true searches nested containers, and the first match is taken, so a
        /// missing name throws instead of returning null.
        /// </summary>
        private static DataGridView Grid(Form page, string name)
        {
            return (DataGridView)page.Controls.Find(name, true)[0];
        }

        private static string Status(Form page)
        {
            // The control found as "Status" is a container, and the message is the text of its
            // first child.
            return Find(page, "Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        private static string Value(Nemesis.ProtocolSimDevice device, uint id)
        {
            return device.DataManager.GetStringParameterValue(id);
        }

        [Fact]
        public void HostOpensThePageWhichWritesAnOffsetToRamAndSavesItToEepromWithTheEngineStopped()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                DataGridView table = Grid(page, "dgvTable");
                // DataGridView indexers take the column first, so [0, 0], [1, 0] and [2, 0] are
                // the name, value and unit cells of the first monitor row.
                Assert.Equal(new object[] { "Engine Speed", "1500", "rpm" }, new[] { Grid(page, "dgvMonitors")[0, 0].Value, Grid(page, "dgvMonitors")[1, 0].Value, Grid(page, "dgvMonitors")[2, 0].Value });
                Assert.Equal("275", table[8, 0].Value);
                // Row 2 holds 95 in column 0, which matches the methane 95 % of the offset 11 cell
                // at column 3 of the same row.
                Assert.Equal("95", table[0, 2].Value);
                Assert.Equal("0", table[3, 2].Value);

                Click(page, "Start");
                Assert.True(IsTestActive(page));
                // Start sets the run-location parameter to 1, and the final Stop sets it back to
                // 0.
                Assert.Equal("1", Value(device, RunLocation));

                // Offset 11: methane 95 %, pressure 150 kPa; coarse rich twice, fine lean once.
                table.CurrentCell = table[3, 2];
                Click(page, "Rich");
                Click(page, "Rich");
                ((Button)page.Controls.Find("btnFineLean", true)[0]).PerformClick();
                // From the 0 asserted above, the three clicks bring the cell to 9 before anything
                // is written.
                Assert.Equal("9", table[3, 2].Value);
                Click(page, "Apply");
                // Apply writes only the RAM parameter; the EEPROM parameter is checked after the
                // save.
                Assert.Equal("9", Value(device, Offset11));
                Assert.Equal("The values were written to the ECM.", Status(page));

                // The save needs the engine stopped; the test goes on until it is.
                Answer("Yes");
                Click(page, "Stop");
                // At 1500 rpm the save is refused: the status asks for the engine to be stopped,
                // the test stays active and no control request is sent.
                Assert.True(PumpUntil(() => Status(page).StartsWith("Stop the engine")), Status(page));
                Assert.True(IsTestActive(page));
                Assert.Equal(0, ControlRequests(device, Operation));

                // The second Stop succeeds only because the simulated engine speed is set to 0
                // here.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Answer("Yes");
                Click(page, "Stop");
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                // Exactly one control request is sent for the operation, with the save landing in
                // EEPROM and the run location cleared.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("9", Value(device, Offset11InEeprom));
                Assert.Equal("0", Value(device, RunLocation));
                Assert.Equal("1500", Value(device, EngineSpeed));
            });
        }

        [Fact]
        public void AnOffsetOutsideTheCompensationLimitsNoNumberOrOneWithoutTheEcmIsNotWritten()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                DataGridView table = Grid(page, "dgvTable");
                // A cell that is not a number disables Apply, so nothing can be sent.
                table[3, 2].Value = "x";
                Assert.False(Find(page, "Apply").Enabled);

                // A number outside the limits still enables Apply; the limit of 20 is checked only
                // when Apply writes, and the refused value stays in the cell with the reason as
                // its tooltip.
                table[3, 2].Value = "25";
                Assert.True(Find(page, "Apply").Enabled);
                Click(page, "Apply");
                Assert.Equal("0", Value(device, Offset11));
                Assert.Equal("The value was not written to the ECM. The value may not be greater than 20.", Status(page));
                Assert.Equal("The value may not be greater than 20.", table[3, 2].ToolTipText);
                Assert.Equal("25", table[3, 2].Value);

                // Without the ECM the write fails and the cell stays edited.
                connection.Disconnect(false);
                table[3, 2].Value = "3";
                Click(page, "Apply");
                Assert.Equal("The value was not written to the ECM.", Status(page));
                Assert.Equal("0", Value(device, Offset11));
            });
        }

        [Fact]
        public void RestoreWritesTheOriginalsBackAndTheButtonDisablesAndEnablesTorqueOverBoost()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // A single Apply writes both the loop gain edited in the adjustable grid and the
                // table offset.
                Grid(page, "dgvAdjustable")[1, 0].Value = "12";
                Grid(page, "dgvTable")[3, 2].Value = "-4";
                Click(page, "Apply");
                Assert.Equal("12", Value(device, LoopGain));
                Assert.Equal("-4", Value(device, Offset11));

                Click(page, "Disable Torque Over Boost");
                // Disabling sets the average fuel methane number to 100, and enabling sets it to
                // 85.
                Assert.Equal("100", Value(device, AverageFuelMethaneNumber));
                Assert.Equal("Torque over boost is disabled.", Status(page));

                // Answering No to the restore leaves the applied loop gain of 12 in place.
                Answer("No");
                Click(page, "Restore All Original Values");
                Assert.Equal("12", Value(device, LoopGain));
                Click(page, "Enable Torque Over Boost");
                Assert.Equal("85", Value(device, AverageFuelMethaneNumber));
                Assert.Equal("Torque over boost is enabled.", Status(page));

                Click(page, "Disable Torque Over Boost");
                Answer("Yes");
                Click(page, "Restore All Original Values");
                // Answering Yes restores loop gain 10 and offset 0, sets the methane number back
                // to 85 after the disable, and refreshes the grid cell to 0.
                Assert.True(PumpUntil(() => Status(page) == "The original values were restored."), Status(page));
                Assert.Equal("10", Value(device, LoopGain));
                Assert.Equal("0", Value(device, Offset11));
                Assert.Equal("85", Value(device, AverageFuelMethaneNumber));
                Assert.Equal("0", Grid(page, "dgvTable")[3, 2].Value);
            });
        }
    }
}
