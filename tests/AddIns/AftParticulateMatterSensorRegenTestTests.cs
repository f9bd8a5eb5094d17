/*
 * Tests the particulate matter sensor regeneration test page, opened through OnPage on a simulated
 * ECM device. The helpers search the page's control tree for the status RichTextBox and the
 * progress bar, press buttons and then pump messages, and poll the status for up to five seconds.
 * Each test compares ControlRequests for the operation before and after a press, to check whether
 * the press reached the ECM. It also checks IsTestActive through the host's IECMTestPageOperation2
 * interface, the status text, and whether the progress bar is visible.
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
    /// 098, the AFT particulate matter sensor regeneration test: the page shows the monitors and the
    /// status the simulated ECM holds, the host's Start and Stop run the test operation on it, the
    /// precondition the ECM reports refuses a start, and the status it reports ends a running test.
    /// The sample ECM derives the status from the engine speed, the exhaust temperature and the NOx.
    /// </summary>
    public class AftParticulateMatterSensorRegenTestTests
    {
        private const string ViewProgId = "Torlalor.AFTCBPMatterSensorRegenerationTestView.1";
        private const string ModelProgId = "Torlalor.AFTCBPMatterSensorRegenerationTestModel.1";
        private const string Operation = "AFT_CBP_MATTER_SENSOR_REGEN_TEST";
        /// <summary>
        /// Compared exactly. After a Stop the page shows this text with "\nThe test has stopped."
        /// appended.
        /// </summary>
        private const string NotRunning = "The test is not running. Press Start to start it.";
        private const string Running = "The sensor regeneration is running.";
        /// <summary>
        /// Set to "0", the page refuses the start with the not-enabled message; setting it back to
        /// "1" restores normal starts.
        /// </summary>
        private const uint TestEnable = 16827152;
        private const uint RegenerationState = 0x00980001;
        private const uint EngineSpeed = 16782467;
        private const uint ExhaustTemperature = 16796087;

        private static string Status(Control page)
        {
            return FindStatus(page).Text;
        }

        private static RichTextBox FindStatus(Control parent)
        {
            // Searches depth-first: a direct child is returned if it is a RichTextBox, otherwise
            // its own children are searched. The first match in Controls order wins, and the
            // result is null when none is found.
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        private static ProgressBar FindProgressBar(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as ProgressBar ?? FindProgressBar(control)).FirstOrDefault(found => found != null);
        }

        /// <summary>Presses a button of the page or the host's bar.</summary>
        private static void Press(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // Pumping for 300 ms lets the click's work and its status update reach the page before
            // the caller asserts.
            Pump(300);
        }

        /// <summary>
        /// Pumps the page's messages until it shows the status (the monitors report once a second),
        /// at most five seconds.
        /// </summary>
        private static string AwaitStatus(Form page, string status)
        {
            // Polls every 100 ms, at most 50 times. On a timeout it returns whatever status is
            // shown, so the caller's Assert.Equal reports the actual text.
            for (int waited = 0; waited < 5000 && Status(page) != status; waited += 100)
            {
                Pump(100);
            }

            return Status(page);
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        [Fact]
        public void PageShowsTheEcmMonitorsAndTheHostsStartAndStopRunTheRegenerationOnIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Row 0 is the header. Rows 1 to 4 hold the name, value and unit of each monitor,
                // and the regeneration state has an empty unit.
                Assert.Equal(new object[] { "Aftertreatment Particulate Matter Sensor Regeneration", "0", "" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(new object[] { "Aftertreatment DOC Intake Temperature", "280", "°C" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal(new object[] { "Aftertreatment Intake NOx", "410", "ppm" }, new[] { grid[4, 0], grid[4, 1], grid[4, 2] });
                Assert.Equal(NotRunning, Status(page));
                // The progress bar stays hidden until a test runs, and is hidden again once it
                // stops.
                Assert.False(FindProgressBar(page).Visible);

                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal(Running, AwaitStatus(page, Running));
                Assert.True(FindProgressBar(page).Visible);
                Assert.True(IsTestActive(page));

                // The monitors follow the ECM while the test runs.
                device.DataManager.SetParameterValue(EngineSpeed, "1200", null);
                // The fixed two-second pump covers at least one monitor report. PumpUntil then
                // allows for a later one.
                Pump(2000);
                PumpUntil(() => Convert.ToString(grid[2, 1]) == "1200");
                Assert.Equal("1200", grid[2, 1]);
                // The state monitor reads "1" while the regeneration runs, against "0" before the
                // start.
                Assert.Equal("1", grid[1, 1]);

                Press(page, "Stop");
                // Stop sends a second request for the operation, so the count becomes 2.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal(NotRunning + "\nThe test has stopped.", Status(page));
                Assert.False(FindProgressBar(page).Visible);
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void ThePreconditionTheEcmReportsRefusesTheStartAndTheStatusItReportsEndsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the engine speed at 0, the ECM reports the precondition and the start is
                // refused before any request is sent.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Press(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("The test cannot run: the engine is stopped.", Status(page));

                // Show checks the precondition again.
                device.DataManager.SetParameterValue(EngineSpeed, "800", null);
                // Show re-reads the precondition, so the stopped-engine message clears without
                // starting anything.
                Press(page, "Show");
                Assert.Equal(NotRunning, Status(page));

                // A test that runs is not started again; the ECM's pass ends it.
                Press(page, "Start");
                AwaitStatus(page, Running);
                // A second Start while the test runs sends no request; the count stays 1.
                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // Setting the state to 21 makes the page report a pass and end the test.
                device.DataManager.SetParameterValue(RegenerationState, "21", null);
                Assert.Equal("The test passed.\nThe test has stopped.", AwaitStatus(page, "The test passed.\nThe test has stopped."));
                Assert.False(IsTestActive(page));
                Assert.False(FindProgressBar(page).Visible);

                // A precondition the ECM reports while the test runs ends it.
                Press(page, "Start");
                // The count reaches 2, so a test ended by the ECM's pass can be started again.
                Assert.Equal(2, ControlRequests(device, Operation));
                AwaitStatus(page, Running);
                // A temperature of 150 makes the ECM report the too-low precondition, which ends
                // the running test.
                device.DataManager.SetParameterValue(ExhaustTemperature, "150", null);
                string aborted = "The test cannot run: the exhaust temperature is too low.\nThe test has stopped.";
                Assert.Equal(aborted, AwaitStatus(page, aborted));
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void AStartTheEcmDoesNotEnableOrThatCannotReadItIsRefusedAndReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(TestEnable, "0", null);
                Press(page, "Start");
                Assert.Equal("The ECM does not enable this test or does not let it be run from the tool.", Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));

                // Enabling the test again makes the next refusal come from the failed status read
                // and not from the enable check.
                device.DataManager.SetParameterValue(TestEnable, "1", null);
                connection.Disconnect(false);
                Press(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.StartsWith("The test status could not be read from the ECM", Status(page));
                ErrorDialog error = Application.OpenForms.OfType<ErrorDialog>().Single();
                // The read failure shows one ErrorDialog with error 48000. It is closed so that no
                // dialog is left open for later tests.
                Assert.Equal("FailedToReadParameterData (48000)", error.Controls["lblMessage"].Text);
                error.Close();
            });
        }

        [Fact]
        public void ALostConnectionEndsTheRunningTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Press(page, "Start");
                AwaitStatus(page, Running);

                // Disconnecting while the test runs makes the next status read fail.
                connection.Disconnect(true);
                Pump(500);
                Assert.False(IsTestActive(page));
                Assert.False(FindProgressBar(page).Visible);
                // The status starts with the read failure and ends with the stopped line, as the
                // next line checks.
                Assert.StartsWith("The test status could not be read from the ECM", Status(page));
                Assert.EndsWith("The test has stopped.", Status(page));
            });
        }
    }
}
