/*
 * Drives the cooling fans control test page through the shared host helpers. Each fact picks a
 * mode for each fan set in the combo boxes hosted in the page's grid, writes device parameters,
 * and presses Start and Stop. It then checks the grid, the status text, IsTestActive, the request
 * count and the modes written to the device. This file's Click does not pump, so checks that have
 * to wait for the ECM go through PumpUntil. The facts cover a run with two mode sets, a Start with
 * a set left without a mode, low supply voltage, and operations the disconnected ECM does not
 * take.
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
    /// 065, the cooling fans control test (its page's empty members filled, its model written
    /// here), opened by the host example on a simulated ECM: the input grid names the fan sets as
    /// the ECM's metadata does, the modes picked for them go to the ECM with the host's Start, and
    /// the status area shows the status the ECM reports.
    /// </summary>
    public class CoolingFansControlTestTests
    {
        /// <summary>
        /// The view and model ProgIds that every fact hands to OnPage.
        /// </summary>
        private const string ViewProgId = "Torlalor.CoolingFansControlTestView.1";
        private const string ModelProgId = "Torlalor.CoolingFansControlTestModel.1";
        private const string Operation = "COOLING_FANS_CONTROL_TEST";
        /// <summary>
        /// The device parameters that receive the modes picked for fan set 1 and fan set 2.
        /// </summary>
        private const uint Set1 = 16833088;
        private const uint Set2 = 16833089;
        /// <summary>
        /// A supply voltage of 11000 refuses or ends the override, and 12600 lets it run.
        /// </summary>
        private const uint SupplyVoltage = 0x00650001;
        private const string Active = "The cooling fans override is active.";
        private const string Inactive = "The cooling fans override is inactive.";

        private static string Status(Control page)
        {
            // Reads the text of the first child of the control Find returns for Test Status.
            return Find(page, "Test Status").Controls[0].Text;
        }

        /// <summary>
        /// Presses the button and returns at once, with no pump.
        /// </summary>
        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>Picks the modes of fan set 1 and set 2 (0 On, 1 Off, -1 none).</summary>
        private static void Pick(Form page, int set1, int set2)
        {
            // The first two ComboBox children of the grid, in its Controls order, are taken as set
            // 1 and set 2; indexing throws if the grid hosts fewer than two.
            ComboBox[] combos = FindGrid(page).Controls.OfType<ComboBox>().ToArray();
            // An index of -1 clears the selection, which is how a fact leaves a set without a
            // mode.
            combos[0].SelectedIndex = set1;
            combos[1].SelectedIndex = set2;
        }

        /// <summary>The messages of the errors the page shows; the errors are closed.</summary>
        private static string[] CloseErrors()
        {
            // The dialogs are snapshotted before any closes, because closing a form changes
            // Application.OpenForms.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichSendsTheFanSetsModesToTheEcmAndShowsItsStatus()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Name", "Value" }, new[] { grid[0, 0], grid[0, 1] });
                // The set names in column 0 are compared against the names the ECM's metadata
                // gives for the fan sets.
                Assert.Equal(new object[] { "Cooling Fan Set 1", "Cooling Fan Set 2" }, new[] { grid[1, 0], grid[2, 0] });
                Assert.Equal(Inactive, Status(page));

                // Index 0 shows On and index 1 shows Off, and the same numbers go to the device as
                // "0" and "1".
                Pick(page, 0, 1);
                Assert.Equal(new object[] { "On", "Off" }, new[] { grid[1, 1], grid[2, 1] });
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal(new[] { "0", "1" }, new[] { device.DataManager.GetStringParameterValue(Set1), device.DataManager.GetStringParameterValue(Set2) });
                Assert.Equal(Active, Status(page));
                Assert.True(IsTestActive(page));

                // A second Start sends nothing to the running override; Stop ends it.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Click(page, "Stop");
                // The count goes 1 on the first Start, stays 1 on the ignored one, and becomes 2
                // on this Stop.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal(Inactive, Status(page));
                Assert.False(IsTestActive(page));

                // Started again with other modes, it is stopped when the page closes.
                Pick(page, 1, 0);
                Click(page, "Start");
                Assert.Equal(new[] { "1", "0" }, new[] { device.DataManager.GetStringParameterValue(Set1), device.DataManager.GetStringParameterValue(Set2) });
                page.Close();
                // The Start with the new modes makes 3 and the stop sent on close makes 4.
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(16833087));
            });
        }

        [Fact]
        public void AStartWithAFanSetWithoutAModeSendsNothing()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With set 2 left at -1, Start sends nothing and asks for a mode for each set.
                Pick(page, 0, -1);
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("Select a mode for each cooling fan set, then start the test.", Status(page));
                Assert.False(IsTestActive(page));

                Pick(page, 0, 0);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
            });
        }

        [Fact]
        public void ALowSupplyVoltageRefusesOrAbortsTheOverride()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Pick(page, 0, 0);
                // The modes are picked first, so the only thing refusing this Start is the low
                // supply voltage.
                device.DataManager.SetParameterValue(SupplyVoltage, "11000", null);
                Click(page, "Start");
                Assert.Equal("The test cannot start: the supply voltage is low. Charge the batteries, then start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(SupplyVoltage, "12600", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                // A voltage drop while the override runs ends it, which PumpUntil waits for.
                device.DataManager.SetParameterValue(SupplyVoltage, "11000", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test stopped: the supply voltage dropped too low. Charge the batteries, then start the test again.", Status(page));
            });
        }

        [Fact]
        public void AStartOrStopTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Modes for both sets are picked, so the failure that follows comes from the
                // disconnect and not from a missing mode.
                Pick(page, 0, 1);
                Click(page, "Start");
                connection.Disconnect(false);

                // The stop not taken leaves the override running.
                Click(page, "Stop");
                // The Stop that was not taken leaves the page reporting the override as running.
                Assert.True(IsTestActive(page));
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());

                // Closing the page tries the stop once more.
                page.Close();
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Pick(page, 0, 1);
                // The page is disconnected after the modes are picked, so the start itself is what
                // fails and no request is counted.
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.False(IsTestActive(page));
                Assert.Equal(new[] { "StartOperationFailed (0)" }, CloseErrors());
                Assert.Equal(0, ControlRequests(device, Operation));
            });
        }
    }
}
