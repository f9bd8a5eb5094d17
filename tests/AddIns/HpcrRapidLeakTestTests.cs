/*
 * Drives the rapid leak page on a simulated ECM through Press, which clicks a host button and then
 * pumps messages for 200 ms so the page's updates land before asserting. Each test instance makes
 * a new folder under the temp path current, and Dispose restores the previous folder and deletes
 * the new one, so exports from one test never count in another. Exports finds the export by its
 * whole backslash-prefixed name. Status reads the first RichTextBox found depth-first. The tests
 * compare it with the page's messages and count the control requests that reach the device.
 */
using System;
using System.IO;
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
    /// 034, HPCR rapid leak test: the page shows the monitors and the test status the simulated
    /// ECM holds, the host's Start and Stop start and stop the test on it, and each test that ends
    /// writes its raw log data to the export file. The export's path is relative to the current
    /// folder and built with backslashes, so under Mono the folder "Torlalor_Inc\CIC\Export" and the
    /// file "Torlalor_Inc\CIC\Export\HPCRRapidLeak-….csv" are names side by side in the current
    /// folder: each test runs in a folder of its own.
    /// </summary>
    public class HpcrRapidLeakTestTests : IDisposable
    {
        private const string ViewProgId = "Torlalor.HPCRRapidLeakTestView.1";
        private const string ModelProgId = "Torlalor.HPCRRapidLeakTestModel.1";
        /// <summary>
        /// Counted with ControlRequests: each Start or Stop that reaches the ECM adds one.
        /// </summary>
        private const string Operation = "HPCR_RAPID_LEAK_TEST";
        /// <summary>
        /// Parameter the page reads the test status from; the tests set it to drive a pass or a
        /// refusal.
        /// </summary>
        private const uint TestStatus = 16833210;
        private const string NotRunning = "The test is not running.";
        private const string Running = "The test is running.";

        /// <summary>
        /// Captured before the constructor runs; xUnit creates a new instance per test, so each
        /// test gets its own folder.
        /// </summary>
        private readonly string previousFolder = Environment.CurrentDirectory;
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, which makes the folder name unique.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "hpcr-" + Guid.NewGuid().ToString("N"));

        public HpcrRapidLeakTestTests()
        {
            Directory.CreateDirectory(folder);
            // The export path is relative, so it resolves into this folder.
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            // Restored first so the folder being deleted is no longer the current one; recursive
            // deletion removes the exports too.
            Environment.CurrentDirectory = previousFolder;
            Directory.Delete(folder, true);
        }

        private string[] Exports()
        {
            // Only '/' separates paths under Mono, so the backslashes stay inside the file name
            // and the whole prefix is matched; ordinal comparison avoids culture rules.
            return Directory.GetFiles(folder).Where(file => Path.GetFileName(file).StartsWith(@"Torlalor_Inc\CIC\Export\HPCRRapidLeak-", StringComparison.Ordinal)
                && file.EndsWith(".csv", StringComparison.Ordinal)).ToArray();
        }

        private static string Status(Control page)
        {
            return FindStatus(page).Text;
        }

        private static RichTextBox FindStatus(Control parent)
        {
            // Select is lazy, so FirstOrDefault stops at the first RichTextBox in depth-first
            // order and yields null when there is none.
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        private static void Press(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // Gives queued UI updates and the ECM's reply time to arrive before the caller
            // asserts.
            Pump(200);
        }

        [Fact]
        public void PageShowsTheEcmMonitorsAndStatusAndStartsAndStopsTheTestOnIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Parameter", "Value", "Units" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "HPCR Rapid Leak Test Monitor 1", "150", "" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "HPCR Rapid Leak Test Monitor 3", "350" }, new[] { grid[3, 0], grid[3, 1] });
                Assert.Equal(NotRunning, Status(page));

                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => Status(page) == Running));
                // A second Start while the test runs sends nothing: the count stays at 1.
                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // Changing the ECM's value for parameter 2 shows up in row 2, so the grid follows
                // the ECM while the test runs.
                device.DataManager.SetParameterValue(2, "275", null);
                Assert.True(PumpUntil(() => Equals(grid[2, 1], "275")));
                bool canExit;
                ((IECMTestPageOperation2)page).CanExitTest(out canExit);
                Assert.False(canExit);
                // A refused exit also puts its reason in the status box.
                Assert.Equal("The test must be stopped before the page is left.", Status(page));

                Press(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal(NotRunning, Status(page));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
                // Stop ends the test, and that end writes exactly one export.
                Assert.Single(Exports());
            });
        }

        [Fact]
        public void WhenTheEcmEndsTheTestItsRawLogIsExportedWithTheEngineDetails()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Press(page, "Start");
                Assert.True(PumpUntil(() => Status(page) == Running));
                // Status 21 makes the page report a pass and end the test on its own, without a
                // Stop request.
                device.DataManager.SetParameterValue(TestStatus, "21", null);
                Assert.True(PumpUntil(() => Status(page) == "The test passed."));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
                Assert.Equal(1, ControlRequests(device, Operation));

                string[] lines = File.ReadAllLines(Exports().Single());
                Assert.Equal("sep=,", lines[0]);
                Assert.Equal("\"HPCR Rapid Leak Test Raw Log Data\"", lines[1]);
                // Date and time vary, so only the labels of the three header rows are checked.
                Assert.Equal(new[] { "\"Date:\"", "\"Time:\"", "\"CSS Job ID:\"" }, lines.Skip(2).Take(3).Select(line => line.Split(',')[0]));
                Assert.Equal("\"CSS Job ID:\",\"N/A\"", lines[4]);
                Assert.Equal(new[]
                {
                    "\"ECM Code:\",\"2350101\",\"\"", "\"Engine Serial Number:\",\"10123456\",\"\"", "\"Engine Run Time:\",\"3600000\",\"s\"",
                    "\"Engine Distance:\",\"152340\",\"km\"", "\"Test Status:\",\"The test passed.\""
                }, lines.Skip(5).Take(5));
                Assert.Equal("\"Sample\",\"Raw Data 1\",\"Raw Data 2\"", lines[10]);
                // Split on the quoted separator: the first value is the sample number, then the
                // two raw values.
                string[] first = lines[11].Trim('"').Split(new[] { "\",\"" }, StringSplitOptions.None);
                Assert.Equal("1", first[0]);
                // Raw data the ECM gives only while the test runs (the sample's fall from 1600 and count up from 0).
                Assert.InRange(int.Parse(first[1]), 0, 1600);
                // At least one raw value is nonzero, so the samples come from a running test.
                Assert.True(int.Parse(first[1]) + int.Parse(first[2]) > 0);
            });
        }

        [Fact]
        public void TheTestStartsOnlyWhenTheEcmReportsNothingAgainstIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Statuses 2 and 18 each refuse the start with their own reason and send nothing;
                // 22 lets the start through.
                device.DataManager.SetParameterValue(TestStatus, "2", null);
                Press(page, "Start");
                Assert.Equal("The test cannot run: the coolant temperature is too low.", Status(page));
                device.DataManager.SetParameterValue(TestStatus, "18", null);
                Press(page, "Start");
                Assert.Equal("The test cannot run: the parking brake is not set.", Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));

                device.DataManager.SetParameterValue(TestStatus, "22", null);
                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => Status(page) == Running));
            });
        }

        [Fact]
        public void AStartThatCannotReadTheEcmStatusIsRefusedAndReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Disconnected before Start, so reading the test status fails: the page reports it
                // in the status box and in an error dialog, and sends no request.
                connection.Disconnect(false);
                Press(page, "Start");
                Assert.Equal("The test data could not be read from the ECM.", Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));
                ErrorDialog error = Application.OpenForms.OfType<ErrorDialog>().Single();
                Assert.Equal("FailedToReadTestStatusEnum (48001)", error.Controls["lblMessage"].Text);
                error.Close();
            });
        }
    }
}
