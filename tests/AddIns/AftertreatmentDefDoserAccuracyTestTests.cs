/*
 * Tests that drive the DEF doser accuracy page through its host on a simulated ECM and check what
 * the page shows and which operations reach the ECM. Each test calls Answer before any click or
 * status report that makes the page ask the user. Click and Report then give the page time to act.
 * The status shown and IsTestActive are read back from the page. Request counts follow the rule in
 * the class comment, so the expected numbers change with whichever operation ran last.
 */
using System;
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
    /// 081, the aftertreatment DEF doser accuracy test, opened by the host example on a simulated
    /// ECM: Start runs the preconditioning, a completed preconditioning the dosing, and the status
    /// the ECM reports is shown and ends the test. The start and stop operations take no input, so
    /// the simulated ECM's request table logs both in one row under the last one's name:
    /// ControlRequests counts every operation run when the last was the one named, else 0.
    /// </summary>
    public class AftertreatmentDefDoserAccuracyTestTests
    {
        private const string ViewProgId = "Torlalor.AftertreatmentDEFDoserAccuracyTestView.1";
        private const string ModelProgId = "Torlalor.AftertreatmentDEFDoserAccuracyTestModel.1";
        private const string StartOperation = "AFT_DEF_DOSER_ACCURACY_TEST_START";
        private const string StopOperation = "AFT_DEF_DOSER_ACCURACY_TEST_STOP";
        /// <summary>
        /// The ECM parameter the page reads as the test's status. Report writes the codes the tests
        /// use into it: 9, 11, 14 and 15.
        /// </summary>
        private const uint Status = 0x00810001;

        private static string StatusText(Control parent)
        {
            // FindStatus returns null when the page has no RichTextBox, so this throws instead of
            // returning null.
            return FindStatus(parent).Text;
        }

        private static RichTextBox FindStatus(Control parent)
        {
            // Depth-first: each child is tested itself before its own children, and the first
            // RichTextBox in control order wins. The result is null when there is none.
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // The pause gives the page's work after the click, such as requests and confirmations,
            // time to finish before the caller asserts.
            Pump(500);
        }

        /// <summary>The ECM reports a status; the page follows it within a monitor period.</summary>
        private static void Report(Form page, ProtocolSimDevice device, string status)
        {
            // Captured before the write, so the wait below ends only once the page shows text that
            // differs from it.
            string shown = StatusText(page);
            device.DataManager.SetParameterValue(Status, status, null);
            // The fixed pause lets the page's monitor pick up the new value before polling starts.
            Pump(1800);
            PumpUntil(() => StatusText(page) != shown);
        }

        private static bool IsActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        private static string ErrorShown()
        {
            // Single throws unless exactly one error dialog is open, so this is used only right
            // after an action expected to show one. The message is taken from the dialog's first
            // control.
            Form error = Application.OpenForms.Cast<Form>().Single(form => form.GetType().Name == "ErrorDialog");
            string text = error.Controls[0].Text;
            error.Close();
            return text;
        }

        [Fact]
        public void PageShowsTheEcmValuesAndStartAndStopReachTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Rows 1 to 4 hold the simulated ECM's starting values. For rows 3 and 4 only the
                // value and units are checked.
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "Aftertreatment Diesel Exhaust Fluid Tank Level", "64", "%" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(new object[] { "24", "°C" }, new[] { grid[3, 1], grid[3, 2] });
                Assert.Equal(new object[] { "900", "kPa" }, new[] { grid[4, 1], grid[4, 2] });
                Assert.Equal("The test is not running.", StatusText(page));

                Answer("OK");
                Click(page, "Start");
                // The OK answered above lets the start through. With Cancel nothing is sent, as
                // the third test shows.
                Assert.Equal(1, ControlRequests(device, StartOperation));
                Assert.Equal("The test is active.", StatusText(page));
                Assert.True(IsActive(page));

                // The monitors follow the ECM while the test runs.
                device.DataManager.SetParameterValue(16817895, "55", null);
                Pump(1800);
                PumpUntil(() => Convert.ToString(grid[2, 1]) == "55");
                Assert.Equal("55", Convert.ToString(grid[2, 1]));

                Click(page, "Stop");
                // The start and stop logged together under the stop's name, so the count for the
                // stop operation is 2.
                Assert.Equal(2, ControlRequests(device, StopOperation));
                Assert.Equal("The test is not running.", StatusText(page));
                Assert.False(IsActive(page));
            });
        }

        [Fact]
        public void ACompletedPreconditioningGoesOnToTheDosingAndACompletedTestEndsIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Answer("OK");
                Click(page, "Start");
                Report(page, device, "11");
                // Code 11 is shown as a primed doser, and the page then asks whether to go on to
                // the dosing.
                Assert.Equal("The DEF doser is primed.", StatusText(page));

                Answer("Yes");
                Report(page, device, "15");
                // Yes runs the start operation a second time; the last operation is still the
                // start, so its count is 2.
                Assert.Equal(2, ControlRequests(device, StartOperation));
                Assert.Equal("The DEF doser is dosing.", StatusText(page));
                Assert.True(IsActive(page));

                Answer("OK");
                Report(page, device, "14");
                Assert.Equal("The test is complete.", StatusText(page));
                Assert.False(IsActive(page));
                // After code 14 ends the test, no message box is left open.
                Assert.Null(Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm"));

                // Nothing runs any more: Stop sends nothing.
                Click(page, "Stop");
                // Had Stop sent the stop operation, the last name would be the stop's and this
                // count would be 0.
                Assert.Equal(2, ControlRequests(device, StartOperation));
            });
        }

        [Fact]
        public void StartIsAskedFirstAndRefusedWhileTheTestIsUnderway()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Answer("Cancel");
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, StartOperation));

                Answer("OK");
                Click(page, "Start");
                Click(page, "Start");
                // The second Start while the test runs sends nothing, so the count stays 1, and it
                // raises the error read below.
                Assert.Equal(1, ControlRequests(device, StartOperation));
                Assert.StartsWith("The test cannot do this now", ErrorShown());
                Assert.True(IsActive(page));

                // No to the dosing stops the test.
                Answer("No");
                Report(page, device, "15");
                // No to the dosing sends the stop operation, logged with the earlier start, so the
                // stop's count is 2.
                Assert.Equal(2, ControlRequests(device, StopOperation));
                Assert.False(IsActive(page));
            });
        }

        [Fact]
        public void AnAbortTheEcmReportsEndsTheTestAndAStartThatCannotReachTheEcmIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Answer("OK");
                Click(page, "Start");
                Report(page, device, "9");
                // Code 9 ends the test without a Stop.
                Assert.Equal("The test was stopped: the DEF tank level is too low.", StatusText(page));
                Assert.False(IsActive(page));

                connection.Disconnect(false);
                Answer("OK");
                Click(page, "Start");
                // Still 1: the refused start logs nothing new, and the count is the earlier
                // start's.
                Assert.Equal(1, ControlRequests(device, StartOperation));
                Assert.Equal("The test could not be started. Check the connection to the ECM and try again.", ErrorShown());
                Assert.False(IsActive(page));
            });
        }
    }
}
