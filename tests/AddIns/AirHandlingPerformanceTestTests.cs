/*
 * Drives the air handling page through OnPage against the simulated device and checks the
 * parameter grid. The tests start and stop the test operation, then set the ECM's completion,
 * repair decision, abort reason and engine speed. They check that the status text, pop-ups and
 * exports follow. Click pumps messages after each press so the page has updated before the
 * asserts. Export files land in the current directory, where TakeExports reads and deletes them,
 * so each Single counts only that run's own file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 068, the air handling performance test (the part holds the presenter; its model and page are
    /// written here), opened by the host example on a simulated ECM: the page shows the parameter
    /// grid and the status the ECM reports, Start and Stop run the test operation, and the ECM's
    /// repair decision or abort reason ends the test with the logs and faults exported.
    /// </summary>
    public class AirHandlingPerformanceTestTests
    {
        private const string ViewProgId = "Torlalor.AirHandlingPerformanceTestView.1";
        private const string ModelProgId = "Torlalor.AirHandlingPerformanceTestModel.1";
        private const string Operation = "AIR_HANDLING_PERFORMANCE_TEST";
        private const uint Complete = 0x00680002;
        private const uint RepairDecision = 16832049;
        private const uint AbortReason = 16832061;
        private const uint EngineSpeed = 16782467;

        private static string Status(Control page)
        {
            // Carriage returns are kept here, so multi-line statuses are compared with
            // Environment.NewLine.
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // Lets the page process the press and its updates before the caller asserts.
            Pump(300);
        }

        private static Form PopUp(string title)
        {
            // Null when no open form has exactly that title.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == title);
        }

        /// <summary>
        /// The export files written (in the current folder: the code's path has backslashes); they are removed.
        /// </summary>
        private static string[] TakeExports()
        {
            string[] files = Directory.GetFiles(Environment.CurrentDirectory, "*APT-2350101-*.csv");
            string[] contents = files.Select(File.ReadAllText).ToArray();
            // The files are read before they are deleted.
            Array.ForEach(files, File.Delete);
            return contents;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheGridAndRunsTheTestToItsRepairDecision()
        {
            TakeExports();
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // A header row plus 17 parameters, the last at row 17.
                Assert.Equal(18, grid.Rows.Count);
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "VGT Actuator Position", "40", "%" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal(new object[] { "DPF Differential Pressure", "3", "kPa" }, new[] { grid[17, 0], grid[17, 1], grid[17, 2] });
                Assert.Equal("The test is not running.", Status(page));

                Click(page, "Start");
                // Start sends one request and disables itself.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("Span check in progress.", Status(page));
                Assert.False(Find(page, "Start").Enabled);
                // The VGT row follows the ECM while the test runs, moving from its idle 40 to 75.
                Assert.True(PumpUntil(() => "75".Equals(grid[3, 1])));

                // The repair decision is set before Complete, so it is in place when the page sees
                // the end and builds the status.
                device.DataManager.SetParameterValue(RepairDecision, "17", null);
                device.DataManager.SetParameterValue(Complete, "1", null);
                Assert.True(PumpUntil(() => Find(page, "Start").Enabled));
                Assert.Equal("The test is complete." + Environment.NewLine + "Repair decision: VGT high exhaust pressure.", Status(page));
                // Completion writes exactly one export, holding the rationality check log, a limit
                // row and a fault row.
                string export = Assert.Single(TakeExports());
                Assert.Contains("APT Rationality Check Log", export);
                Assert.Contains("VGT minimum position,10,%", export);
                Assert.Contains("2346,3,Active", export);

                // Started again, it is stopped by Stop, and once more when the page closes.
                Click(page, "Start");
                Click(page, "Stop");
                // Three requests: the first Start, the second Start and the Stop; a Stop writes no
                // export.
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal("The test is not running.", Status(page));
                Assert.True(Find(page, "Start").Enabled);
                Assert.Empty(TakeExports());
                Click(page, "Start");
                page.Close();
                // Five requests: the third Start, and the stop sent when the page closes with the
                // test running.
                Assert.Equal(5, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void TheEngineIsAskedForAndAnAbortIsToldWithItsReason()
        {
            TakeExports();
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                // With the engine stopped, the page asks for it instead of running and shows a
                // Warning pop-up.
                Assert.Equal("Start the engine.", Status(page));
                Assert.NotNull(PopUp("Warning"));

                device.DataManager.SetParameterValue(EngineSpeed, "800", null);
                // Once the engine runs, the page goes on without another click and the warning
                // closes.
                Assert.True(PumpUntil(() => Status(page) == "Span check in progress."));
                Assert.Null(PopUp("Warning"));

                device.DataManager.SetParameterValue(AbortReason, "11", null);
                // An abort reason opens a pop-up titled with the abort text and puts the reason in
                // the status.
                Assert.True(PumpUntil(() => PopUp("The test was aborted.") != null));
                Assert.Equal("The test was aborted." + Environment.NewLine + "Abort reason: engine protection.", Status(page));
                ((Button)Find(PopUp("The test was aborted."), "OK")).PerformClick();
                Pump(300);
                Assert.Null(PopUp("The test was aborted."));
                // The abort also writes one export.
                Assert.Single(TakeExports());
            });
        }

        [Fact]
        public void AStartTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                // Exactly one error dialog is shown.
                ErrorDialog error = Assert.Single(Application.OpenForms.OfType<ErrorDialog>().ToArray());
                Assert.Equal("StartOperationFailed (0)", error.Controls["lblMessage"].Text);
                error.Close();
                Assert.Equal(0, ControlRequests(device, Operation));
                // The page stays ready for another start.
                Assert.True(Find(page, "Start").Enabled);
            });
        }
    }
}
