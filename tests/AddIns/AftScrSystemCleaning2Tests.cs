/*
 * Drives the SCR system cleaning page on a simulated ECM. The tests set the ECM's test status
 * through the device's data manager and press Start through a helper that queues the prompt
 * answers first. Because the monitors report about once a second, they wait on the page's
 * RichTextBox status with AwaitStatus. Each test checks the status text, the count of control
 * requests for the cleaning operation, and the page's test state through IECMTestPageOperation2.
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
    /// 053, AFT SCR system cleaning test (the contract-only version): the page shows the monitors
    /// and the test status the simulated ECM holds, and the host's Start and Stop start and stop
    /// the test on it.
    /// </summary>
    public class AftScrSystemCleaning2Tests
    {
        private const string ViewProgId = "Torlalor.AftSCRSystemCleaning2View.1";
        private const string ModelProgId = "Torlalor.AftSCRSystemCleaning2Model.1";
        private const string Operation = "AFT_SCR_SYSTEM_CLEANING2_TEST";
        /// <summary>
        /// Token of the ECM parameter the page reads as the test status; the values written to it
        /// below select the page's messages.
        /// </summary>
        private const uint TestStatus = 0x00530002;

        private static string Status(Control page)
        {
            // Throws when the page holds no RichTextBox, which fails the test.
            return FindStatus(page).Text;
        }

        private static RichTextBox FindStatus(Control parent)
        {
            // Depth-first in child order; the first RichTextBox found wins.
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// Presses the host's Start; answers the warning (Yes or No) when the page asks, and the caution that
        /// follows Yes.
        /// </summary>
        private static void Start(Form page, string answer = null)
        {
            // With no answer, nothing is queued; this suits a start that the page refuses before
            // asking anything.
            if (answer != null)
            {
                Answer(answer);
            }

            // Yes leads to a caution after the warning, so OK is queued second, in the order the
            // two prompts appear.
            if (answer == "Yes")
            {
                Answer("OK");
            }

            ((Button)Find(page, "Start")).PerformClick();
            // Pumping 300 ms lets the page act on the click before the caller reads it.
            Pump(300);
        }

        /// <summary>
        /// Pumps the page's messages until the page shows the status (the monitors report once a
        /// second), at most five seconds.
        /// </summary>
        private static string AwaitStatus(Form page, string status)
        {
            // The status is checked before each pump, so a status already shown costs no wait. The
            // loop runs at most 50 pumps of 100 ms.
            for (int waited = 0; waited < 5000 && Status(page) != status; waited += 100)
            {
                Pump(100);
            }

            // Returns the last status even when it never matched, so a failing assertion shows
            // what the page actually displayed.
            return Status(page);
        }

        [Fact]
        public void PageShowsTheEcmMonitorsAndStatusAndStartsAndStopsTheTestOnIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Rows 1 to 3 of the monitor grid each show a name, a value and a unit.
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "Aftertreatment SCR Intake Temperature", "252", "°C" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(new object[] { "Target Aftertreatment SCR Intake Temperature", "500", "°C" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal("The test is not running.", Status(page));

                Start(page, "Yes");
                // Yes and then OK confirm the start, which sends one request.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The test is running.", AwaitStatus(page, "The test is running."));
                Assert.True(((IECMTestPageOperation2)page).IsTestActive());

                // Changing this ECM value shows up in row 2 of the grid after a later monitor
                // report.
                device.DataManager.SetParameterValue(16817528, "420", null);
                Pump(2000);
                PumpUntil(() => Convert.ToString(grid[2, 1]) == "420");
                Assert.Equal("420", grid[2, 1]);

                ((Button)Find(page, "Stop")).PerformClick();
                Pump(300);
                Assert.Equal(2, ControlRequests(device, Operation));
                // Stop sends the second request. The status keeps the state line and adds a second
                // line, joined by \n as the RichTextBox text has it.
                Assert.Equal("The test is not running.\nThe test has stopped.", Status(page));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
            });
        }

        [Fact]
        public void TheTestStartsOnlyWhenTheEcmReportsNothingAgainstItAndTheWarningIsConfirmed()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With status 6 the page refuses the start before any prompt, so Start is pressed
                // without answers.
                device.DataManager.SetParameterValue(TestStatus, "6", null);
                Start(page);
                Assert.Equal("The parking brake is not set.", Status(page));

                device.DataManager.SetParameterValue(TestStatus, "0", null);
                // With status 0 the prompt appears; answering No leaves the test stopped and sends
                // no request.
                Start(page, "No");
                Assert.Equal("The test is not running.", Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void ThePageCannotBeLeftWhileTheTestRunsUntilTheEcmCompletesIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Start(page, "Yes");
                AwaitStatus(page, "The test is running.");
                bool canExit;
                ((IECMTestPageOperation2)page).CanExitTest(out canExit);
                // While the test runs, the page cannot be left.
                Assert.False(canExit);

                // Once status 2 is set, the page reports the test as complete and stopped, and
                // after that it can be left.
                device.DataManager.SetParameterValue(TestStatus, "2", null);
                Assert.Equal("The test is complete.\nThe test has stopped.", AwaitStatus(page, "The test is complete.\nThe test has stopped."));
                ((IECMTestPageOperation2)page).CanExitTest(out canExit);
                Assert.True(canExit);
            });
        }

        [Fact]
        public void AStartThatCannotReadTheEcmStatusIsRefusedAndReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // A start that cannot read the status sends no request and reports the failure
                // twice: on the page and in one ErrorDialog whose message carries code 48001.
                connection.Disconnect(false);
                Start(page);
                Assert.Equal("The test data could not be read from the ECM.", Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));
                ErrorDialog error = Application.OpenForms.OfType<ErrorDialog>().Single();
                Assert.Equal("FailedToReadTestStatusEnum (48001)", error.Controls["lblMessage"].Text);
                error.Close();
            });
        }
    }
}
