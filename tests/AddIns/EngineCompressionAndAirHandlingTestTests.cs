/*
 * Tests for the engine compression and air handling test page, which OnPage opens with the model
 * named here against a simulated ECM. The page holds a "Monitors" grid of 20 cylinder values and a
 * "Results" grid filled when the ECM sets TestComplete, plus a "Status" label. The tests count
 * operation requests per Start and Stop. Unlike the other tests, ErrorMessages only reads the
 * error dialogs, so dialogs accumulate until a test closes them explicitly. One test re-runs Init
 * after a disconnect and reads the caption of the message box that appears.
 */
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 076, the engine compression and air handling system test (its page and presenter; the model
    /// written here), opened by the host example on a simulated ECM: the page follows the
    /// cylinders' compression values, Start and Stop set the test enable through the test's
    /// operation, and the results of each cylinder are shown when the ECM ends the test.
    /// </summary>
    public class EngineCompressionAndAirHandlingTestTests
    {
        private const string ViewProgId = "Torlalor.EngineCompressionAndAirHandlingSystemTestView.1";
        private const string ModelProgId = "Torlalor.EngineCompressionAndAirHandlingSystemTestModel.1";
        private const string Operation = "ENGINE_COMPRESSION_AND_AIR_HANDLING_TEST";
        /// <summary>
        /// TestLog is written in decimal. Setting it to "48000" makes the result read fail when
        /// TestComplete is set.
        /// </summary>
        private const uint TestLog = 16827570;
        private const uint TestComplete = 0x0076001B;

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(300);
        }

        private static string Status(Control page)
        {
            // Reads the first child of the "Status" group.
            return Find(page, "Status").Controls[0].Text;
        }

        private static C1FlexGrid Grid(Control page, string group)
        {
            // Finds the grid inside the named group, so the two grids are told apart by their
            // group captions.
            return FindGrid(Find(page, group));
        }

        private static string[] Results(Control page)
        {
            C1FlexGrid grid = Grid(page, "Results");
            // Range(1, Count - 1) skips the header row. A grid with 7 rows gives rows 1 to 6, and
            // a grid with only a header gives an empty array.
            return Enumerable.Range(1, grid.Rows.Count - 1).Select(row => grid[row, 0] + ":" + grid[row, 1]).ToArray();
        }

        private static string[] ErrorMessages()
        {
            // These dialogs are not closed, so repeated failures add up in the returned array.
            return Application.OpenForms.OfType<ErrorDialog>().Select(error => error.Controls["lblMessage"].Text).ToArray();
        }

        [Fact]
        public void HostOpensThePageWhichFollowsTheCylindersAndShowsTheResultsWhenTheTestEnds()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid monitors = Grid(page, "Monitors");
                // 21 rows: one header plus one row per cylinder, ending with CCV20.
                Assert.Equal(21, monitors.Rows.Count);
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { monitors[0, 0], monitors[0, 1], monitors[0, 2] });
                // Waits until the first and last cylinder rows read 0 before Start.
                Assert.True(PumpUntil(() => "0".Equals(monitors[1, 1]) && "0".Equals(monitors[20, 1])));
                Assert.Equal("CCV20", monitors[20, 0]);
                Assert.EndsWith("Inactive", Status(page));

                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(((IECMTestPageOperation2)page).IsTestActive());
                Assert.True(PumpUntil(() => "81".Equals(monitors[1, 1]) && "100".Equals(monitors[20, 1])));

                device.DataManager.SetParameterValue(TestComplete, "1", null);
                // Results are only read once the ECM sets TestComplete; six rows are expected.
                Assert.True(PumpUntil(() => Results(page).Length == 6));
                Assert.Equal(new[] { "1:100", "2:98", "3:99", "4:97", "5:100", "6:96" }, Results(page));
                Assert.Contains("Test Passed", Status(page));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());

                // Started again, Stop disables the test; closing the page stops it once more.
                Click(page, "Start");
                Click(page, "Stop");
                // Stop is confirmed by cylinder 1 going back to 0.
                Assert.True(PumpUntil(() => "0".Equals(monitors[1, 1])));
                Click(page, "Start");
                page.Close();
                // 5 requests: two Starts, the Stop, one more Start, and the stop sent when the
                // page closes.
                Assert.Equal(5, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void AnApplicationStateOtherThanDataReadyIsRefused()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The shell initializes the page again once its connection is closed.
                string status = Status(page);
                // After the disconnect, calling Init again must not change the page's status.
                connection.Disconnect(false);
                string caption = null;
                // The timer ticks while Init runs, so it can catch a message box shown during that
                // call. It polls every 100 ms and disables itself once it finds a caption.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    caption = Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name == "MessageBoxForm").Select(form => form.Text).FirstOrDefault();
                    timer.Enabled = caption == null;
                };
                timer.Start();
                Answer("OK");
                ((IECMPropertyPage)page).Init(AddInHost.AddInHost.RegistryPath);
                // The caption is compared as a literal, so the refusal must come from that exact
                // message box.
                Assert.Equal("#6805.7", caption);
                Assert.Equal(status, Status(page));
            });
        }

        [Fact]
        public void AStartOrStopTheEcmDoesNotTakeAndAnErrorInTheTestLogAreReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // This value is written before Start so that the results cannot be read when the
                // test completes.
                device.DataManager.SetParameterValue(TestLog, "48000", null);
                Click(page, "Start");
                device.DataManager.SetParameterValue(TestComplete, "1", null);
                // Waits for the single error; afterwards Results is empty and the status reports a
                // failure.
                Assert.True(PumpUntil(() => ErrorMessages().Length == 1));
                Assert.Equal(new[] { "FailedToReadParameterData (48000)" }, ErrorMessages());
                Assert.Empty(Results(page));
                Assert.Contains("Test Failed", Status(page));
                // The dialogs are closed here so the later counts include only the stop errors.
                Application.OpenForms.OfType<ErrorDialog>().ToList().ForEach(error => error.Close());

                Click(page, "Start");
                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.True(((IECMTestPageOperation2)page).IsTestActive());
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, ErrorMessages());

                // Closing the page tries the stop once more.
                page.Close();
                // The dialog from the failed Stop is still open, so the retry on close adds a
                // second identical message.
                Assert.Equal(new[] { "StopOperationFailed (15047)", "StopOperationFailed (15047)" }, ErrorMessages());
                Application.OpenForms.OfType<ErrorDialog>().ToList().ForEach(error => error.Close());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
                // A start with no connection sends no request and reports its error in this
                // literal form, not as StartOperationFailed.
                Assert.Equal(new[] { "#16823571 #16829393" }, ErrorMessages());
            });
        }
    }
}
