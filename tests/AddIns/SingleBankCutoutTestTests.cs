/*
 * Runs the single bank cutout page on a simulated ECM through its Start and Stop buttons and its
 * IECMTestPageOperation2 interface, checking the ECM parameters the page writes and the status
 * text it shows. Start sends one request and writes the chosen bank's value to the bank cutout
 * parameter; Stop, or the end of the max time, sends a second request and writes 0. The test
 * status, the enable and the user-selectable parameter can each refuse a start before any request
 * is sent. A stop the ECM does not take leaves the test active with its running status.
 */
using System;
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
    /// 002, the single bank cutout test: the page shows the engine speed, max time and status the
    /// simulated ECM holds, the host's Start cuts the chosen bank out on it and Stop brings it back;
    /// a status, support or enable that keeps the test from running refuses the start, a status the
    /// ECM reports ends the test, and so does the max time.
    /// </summary>
    public class SingleBankCutoutTestTests
    {
        private const string ViewProgId = "Torlalor.SingleBankCutoutTestView.1";
        private const string ModelProgId = "Torlalor.SingleBankCutoutTestLogic.1";
        private const string Operation = "SINGLE_BANK_CUTOUT_TEST";
        private const string NotRunning = "The test is not running.";
        private const string Stopped = "The test was stopped: both banks run again.";
        /// <summary>
        /// ECM parameters the tests set before pressing a button or read afterwards; BankCutout is
        /// the one the page itself writes.
        /// </summary>
        private const uint UserSelectable = 16824480;
        private const uint Enable = 16824478;
        private const uint TestStatus = 16824489;
        private const uint BankCutout = 16824477;
        private const uint MaxTime = 16824491;

        private static string Status(Control page)
        {
            return FindStatus(page).Text;
        }

        /// <summary>
        /// Status reads the first RichTextBox found depth first, and FindBank takes the first
        /// ComboBox the same way; each returns null when none exists.
        /// </summary>
        private static RichTextBox FindStatus(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        private static ComboBox FindBank(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as ComboBox ?? FindBank(control)).FirstOrDefault(found => found != null);
        }

        private static void Press(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // Lets the message loop run after the press, so the ECM writes and status updates are
            // in place before the caller asserts.
            Pump(300);
        }

        private static bool IsTestActive(Form page)
        {
            // Asks the page, through the interface it implements, whether the test is running.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        [Fact]
        public void PageShowsTheEcmValuesAndTheHostsStartAndStopCutTheChosenBankOutOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Waits until the first monitor row shows the ECM's 800, then checks its name,
                // value and unit cells.
                Assert.True(PumpUntil(() => Convert.ToString(grid[0, 1]) == "800"));
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.NotNull(Find(page, "Maximum test time: 00:30:00"));
                Assert.Equal(NotRunning, Status(page));

                // Index 1 is Bank B, which the page writes to the ECM as 2; with the default
                // choice the value written is 1 and the status names Bank A.
                FindBank(page).SelectedIndex = 1;
                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("2", device.DataManager.GetStringParameterValue(BankCutout));
                Assert.Equal("Bank B is cut out: the test is running.", Status(page));
                Assert.True(IsTestActive(page));
                // The bank cannot be changed while the test runs; Stop enables the choice again.
                Assert.False(FindBank(page).Enabled);

                // A running test is not started again; the monitor follows the ECM.
                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // Setting this parameter moves the monitor's engine speed row to 1200.
                device.DataManager.SetParameterValue(16782467, "1200", null);
                Assert.True(PumpUntil(() => Convert.ToString(grid[0, 1]) == "1200"));

                Press(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(BankCutout));
                Assert.Equal(Stopped, Status(page));
                Assert.False(IsTestActive(page));
                Assert.True(FindBank(page).Enabled);
            });
        }

        [Fact]
        public void AStatusOrSettingThatKeepsTheTestFromRunningRefusesTheStartAndAStatusTheEcmReportsEndsIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(TestStatus, "3", null);
                Press(page, "Start");
                Assert.Equal("The test is prohibited by the engine load.", Status(page));

                device.DataManager.SetParameterValue(TestStatus, "65533", null);
                Press(page, "Start");
                Assert.Equal("The test is prohibited in the ECM's present application state.", Status(page));

                device.DataManager.SetParameterValue(TestStatus, "0", null);
                device.DataManager.SetParameterValue(Enable, "0", null);
                Press(page, "Start");
                Assert.Equal("The single bank cutout test is not enabled in the ECM.", Status(page));

                // With the enable still 0 and user-selectable now 0, the support message wins, so
                // support is checked before the enable; none of the four refused starts sent a
                // request.
                device.DataManager.SetParameterValue(UserSelectable, "0", null);
                Press(page, "Start");
                Assert.Equal("The ECM does not support the single bank cutout test.", Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));

                // The ECM ends a running test with the status it reports.
                device.DataManager.SetParameterValue(UserSelectable, "1", null);
                device.DataManager.SetParameterValue(Enable, "1", null);
                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("1", device.DataManager.GetStringParameterValue(BankCutout));
                // Status 2 on a running test gives its prohibition text, a newline and the stopped
                // line, and the page then reports the test as inactive.
                device.DataManager.SetParameterValue(TestStatus, "2", null);
                string ended = "The test is prohibited: service maintenance is required.\nThe test has stopped.";
                Assert.True(PumpUntil(() => Status(page) == ended), Status(page));
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void TheMaxTimeTheEcmGivesStopsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // A max time of 2 is set before Start; the test is polled until inactive, and the
                // automatic stop counts as the second request and writes 0 to the bank cutout,
                // just as Stop does.
                device.DataManager.SetParameterValue(MaxTime, "2", null);
                Press(page, "Start");
                Assert.True(IsTestActive(page));
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(BankCutout));
                Assert.Equal(Stopped, Status(page));
            });
        }

        [Fact]
        public void AStopTheEcmDoesNotTakeIsReportedAndLeavesTheTestRunning()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Press(page, "Start");
                Assert.True(IsTestActive(page));

                // With the connection gone, Stop fails: the count stays at 1, exactly one error
                // dialog must be open (Single throws otherwise), and the test stays active with
                // the Bank A status unchanged.
                connection.Disconnect(false);
                Press(page, "Stop");
                Assert.Equal(1, ControlRequests(device, Operation));
                ErrorDialog error = Application.OpenForms.OfType<ErrorDialog>().Single();
                Assert.Equal("StopTestFailed (43002)", error.Controls["lblMessage"].Text);
                error.Close();
                Assert.True(IsTestActive(page));
                Assert.Equal("Bank A is cut out: the test is running.", Status(page));
            });
        }
    }
}
