/*
 * Runs the alternator feedback page through OnPage on the simulated device. Status and Reset work
 * by control name: the status is the single txtStatus box, and a reset picks an item in
 * cmbResetType before pressing Reset. The tests check that the grid follows a changed parameter
 * and that a reset sends one request and sets the selection parameter. A reset with no choice or
 * no connection sends none. A sample data file stripped of the reset operation makes the ECM
 * refuse. Extraction depends on there being one AAP file beside the add-in assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.AlternatorFeedbackMonitorVer2;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 024, alternator feedback monitor v2: the page shows the alternator's readings from the
    /// simulated ECM and follows them, resets the chosen OBD DTID counters on the ECM and extracts
    /// the data to its file.
    /// </summary>
    public class AlternatorFeedbackMonitorTests
    {
        private const string ViewProgId = "Torlalor.AlternatorFeedbackMonitorVer2View.1";
        private const string ModelProgId = "Torlalor.AlternatorFeedbackMonitorVer2Model.1";
        private const string ResetOperation = "OBD_DTID_COUNTERS_RESET";
        private const uint ResetSelection = 0x00240002;

        private static string Status(Form page)
        {
            // Find with true searches the whole control tree; Single fails unless exactly one
            // control has that name.
            return page.Controls.Find("txtStatus", true).Single().Text;
        }

        private static void Reset(Form page, string counters)
        {
            ((ComboBox)page.Controls.Find("cmbResetType", true).Single()).SelectedItem = counters;
            ((Button)Find(page, "Reset")).PerformClick();
        }

        [Fact]
        public void PageShowsAndFollowsTheAlternatorReadingsAndResetsTheChosenCountersOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal("Alternator Feedback Monitor", page.Text);
                // Cells hold objects, so they are turned into strings before comparison.
                Assert.Equal(new[] { "Armature Voltage", "28", "V" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] }.Select(Convert.ToString));
                Assert.Equal(new[] { "Measured Field Current", "4", "A" }, new[] { grid[6, 0], grid[6, 1], grid[6, 2] }.Select(Convert.ToString));

                device.DataManager.SetParameterValue(31, "30", null);
                // Row 1 shows parameter 31, so the new value must appear there.
                Assert.True(PumpUntil(() => Convert.ToString(grid[1, 1]) == "30"));

                Reset(page, "Current");
                Assert.Equal(1, ControlRequests(device, ResetOperation));
                // Choosing Current leaves 1 in the selection parameter.
                Assert.Equal(1, device.DataManager.GetPCLParameterValue(ResetSelection));
                Assert.Equal("The OBD DTID counters (Current) are reset.", Status(page));
            });
        }

        [Fact]
        public void AResetWithoutCountersChosenOrWithTheConnectionLostSendsNothing()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                ((Button)Find(page, "Reset")).PerformClick();
                Assert.Equal("Choose the OBD DTID counters to reset.", Status(page));

                connection.Disconnect(true);
                // Gives the page time to notice the lost connection before the reset.
                Pump(500);
                Reset(page, "All");
                Assert.Equal("The connection to the ECM is lost: nothing was reset.", Status(page));
                // Zero covers both attempts: neither sent a request.
                Assert.Equal(0, ControlRequests(device, ResetOperation));
            });
        }

        [Fact]
        public void AResetTheEcmRefusesIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                string cbf = Path.GetTempFileName();
                try
                {
                    string[] sample = File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"));
                    // Copies the sample data without the reset operation's lines, matched
                    // ordinally, so the device loaded from the copy cannot perform the reset.
                    File.WriteAllLines(cbf, sample.Where(line => !line.StartsWith("OPERATION;" + ResetOperation, StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                    Reset(page, "Deactivated");
                    Assert.Equal("The ECM did not reset the OBD DTID counters.", Status(page));
                }
                finally
                {
                    // The temporary file is removed even if an assertion fails.
                    File.Delete(cbf);
                }
            });
        }

        [Fact]
        public void ExtractDataWritesTheReadingsToTheFileOfTheOneAapDetected()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Torlalor_Inc", "CIC", "Export", "Tier2.vp");
                // Removed first, so the lines read below come from this extraction.
                File.Delete(file);
                ((Button)Find(page, "Extract Data")).PerformClick();
                Assert.Equal("The data is saved to " + file + ".", Status(page));
                string[] lines = File.ReadAllLines(file);
                Assert.Equal("Tool Version,2.0.0", lines[1]);
                Assert.Contains("Armature Voltage,28,V", lines);
                // This row puts the unit before the value, unlike the voltage row.
                Assert.Contains(lines, line => line.StartsWith("Calculated Field Current,A,4", StringComparison.Ordinal));

                string second = Path.Combine(Path.GetDirectoryName(typeof(FeatureModel).Assembly.Location), "Second.aap");
                // A second AAP file next to the add-in's assembly makes the detection find more
                // than one.
                File.WriteAllText(second, "31");
                try
                {
                    File.Delete(file);
                    ((Button)Find(page, "Extract Data")).PerformClick();
                    Assert.Equal("No single AAP was found: the data was not extracted.", Status(page));
                    // No file is written when extraction is refused.
                    Assert.False(File.Exists(file));
                }
                finally
                {
                    // Removed so later tests again find a single AAP.
                    File.Delete(second);
                }
            });
        }
    }
}
