/*
 * Each test opens the ignition system override page on a simulated ECM through the shared host
 * helpers, then drives it by clicking buttons, editing the coil grid and setting ECM parameters on
 * the device. The checks cover the page's status text, whether the test is active, the logger
 * pane, the count of control requests that reached the test operation, and the requested-coils
 * value the ECM holds. Start writes the coils set to ToolOverride into that value, and Stop or
 * closing the page writes 0 back. Engine speed and the test status parameter let the ECM refuse or
 * end a run, and a dropped connection exercises the error dialog.
 */
using System.Linq;
using System.Windows.Forms;
using ECMTESTAPILib;
using Nemesis;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.IgnitionSystemOverrideTest;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 059, the ignition system override test (the part held the presenter: its model and page are
    /// written here), opened by the host example on a simulated ECM: the page lists the ECM's
    /// ignition coils, and the host's Start and Stop hold the coils set to ToolOverride and restore
    /// them through the test operation.
    /// </summary>
    public class IgnitionSystemOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.IgnitionSystemOverrideTestView.1";
        private const string ModelProgId = "Torlalor.IgnitionSystemOverrideTestModel.1";
        private const string Operation = "IGNITION_SYSTEM_OVERRIDE_TEST";
        private const uint CoilsRequested = 16834619;
        private const uint TestStatus = 16834551;
        private const uint EngineSpeed = 16782467;
        private const string NotRunning = "The test is not running.";
        private const string Active = "The test is active: the selected ignition coils are under the tool's control.";
        private const string EngineRunning = "The test stopped: the engine is running. Stop the engine and start the test again.";

        /// <summary>
        /// The text comes from the first child of the control found as "Test Status", so it depends
        /// on the order of that group's children.
        /// </summary>
        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        /// <summary>
        /// The cast throws unless the page implements ITestView.
        /// </summary>
        private static string Log(Form page)
        {
            return ((ITestView)page).LoggerPane.Text;
        }

        private static DataGridView Coils(Form page)
        {
            // Single throws unless the "Ignition Coils" control directly holds exactly one grid.
            return Find(page, "Ignition Coils").Controls.OfType<DataGridView>().Single();
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // The pump lets the page handle the messages the click queued before the assertions
            // read its state.
            Pump(300);
        }

        private static bool IsTestActive(Form page)
        {
            // The page itself is asked through the test page interface, not through its status
            // text.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        private static string Requested(ProtocolSimDevice device)
        {
            // The expected values fit one bit per grid row: rows 0 and 2 give 1 + 4 = 5, row 1
            // alone gives 2, and all six rows give 63.
            return device.DataManager.GetStringParameterValue(CoilsRequested);
        }

        [Fact]
        public void HostOpensThePageWithTheEcmsCoilsAndHoldsAndRestoresTheSelectedOnes()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                DataGridView coils = Coils(page);
                // The sample ECM reports six coils, all Normal before any start.
                Assert.Equal(6, coils.Rows.Count);
                Assert.All(coils.Rows.Cast<DataGridViewRow>(), row => Assert.Equal("Normal", row.Cells[1].Value));
                Assert.Equal(NotRunning, Status(page));

                // The engine speed is set to 0 first because the ECM refuses the test while the
                // engine runs.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                coils.Rows[0].Cells[1].Value = "ToolOverride";
                coils.Rows[2].Cells[1].Value = "ToolOverride";
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("5", Requested(device));
                Assert.Equal(Active, Status(page));
                // The grid stays locked while the test runs and is enabled again once it ends.
                Assert.False(coils.Enabled);
                Assert.Contains("Engine Serial Number   10123456", Log(page));
                Assert.Contains("Engine Run Time", Log(page));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("0", Requested(device));
                Assert.Equal(NotRunning, Status(page));
                Assert.Contains("Test stopped: the ignition coils are restored to Normal.", Log(page));

                // Select All holds every coil; closing the page restores them.
                Click(page, "Select All");
                Click(page, "Start");
                Assert.Equal("63", Requested(device));
                page.Close();
                // The four requests are the first Start, the Stop, the second Start and the
                // restore sent when the page closes.
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.Equal("0", Requested(device));
            });
        }

        [Fact]
        public void NoCoilSelectedOrTheEngineRunningStartsNothingAndAnEcmAbortIsLogged()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                Assert.Equal("Set at least one ignition coil to ToolOverride, then start the test.", Status(page));
                // With no coil in ToolOverride the page refuses the start itself, so no request is
                // sent.
                Assert.Equal(0, ControlRequests(device, Operation));

                // The ECM refuses the test while the engine runs.
                Click(page, "Select All");
                Click(page, "Start");
                // The default engine speed is left in place here, so the ECM refuses the run and
                // the coils are not held.
                Assert.Equal(EngineRunning, Status(page));
                Assert.False(IsTestActive(page));
                Assert.Equal("0", Requested(device));
                Assert.Contains("Test aborted: " + EngineRunning, Log(page));

                // A running test the ECM ends (its timer expired) ends on the page, with its log.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                // Restore All clears the earlier Select All, so only row 1 is requested and the
                // value is 2.
                Click(page, "Restore All");
                Coils(page).Rows[1].Cells[1].Value = "ToolOverride";
                Click(page, "Start");
                Assert.Equal("2", Requested(device));
                // Writing 6 to the test status makes the ECM end the run; PumpUntil waits for the
                // page's next read of it.
                device.DataManager.SetParameterValue(TestStatus, "6", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test stopped: its time ran out.", Status(page));
                Assert.Contains("Test aborted: The test stopped: its time ran out.", Log(page));
                Assert.True(Coils(page).Enabled);
            });
        }

        [Fact]
        public void WithoutTheConnectionNothingIsSentAndTheFailureIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The connection drops before Start, so no request reaches the device and exactly
                // one error dialog is left open.
                connection.Disconnect(false);
                Click(page, "Select All");
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("The test operation on the ECM failed.", Status(page));
                Assert.False(IsTestActive(page));
                Assert.Equal(new[] { "The test operation on the ECM failed." }, Application.OpenForms.OfType<ErrorDialog>().Select(error => error.Controls["lblMessage"].Text));
            });
        }
    }
}
