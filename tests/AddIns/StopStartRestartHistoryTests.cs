/*
 * Checks the stop start restart history page on the simulated ECM. The first test compares the
 * event log grid and monitor grid with the sample data, waits for a monitor to follow a parameter
 * change, saves the log and reads the file back, then resets the log. The second loads a copy of
 * the sample calibration file without the reset operation to get a refused reset. It then sets the
 * feature's parameter to "0" so the page refuses the reset itself. Status reads the page's status
 * text box, which reports each outcome.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 140, the stop start restart history: the page shows the stop/start event log and the
    /// monitors of the simulated ECM, Save writes the log to a file and Reset empties it on the ECM.
    /// </summary>
    public class StopStartRestartHistoryTests
    {
        private const string ViewProgId = "Torlalor.StopStartRestartHistoryView.1";
        private const string ModelProgId = "Torlalor.StopStartRestartHistoryModel.1";
        /// <summary>
        /// ControlRequests counts the requests for this operation that reached the device.
        /// </summary>
        private const string ResetOperation = "STOP_START_RESTART_HISTORY_RESET";

        private static string[][] Rows(Form page, string grid)
        {
            // Unlike the inhibits tests, cells are not trimmed, so the expected strings must match
            // the grid exactly, empty cells included.
            return ((DataGridView)page.Controls.Find(grid, true).Single()).Rows.Cast<DataGridViewRow>()
                .Select(row => row.Cells.Cast<DataGridViewCell>().Select(cell => Convert.ToString(cell.Value)).ToArray()).ToArray();
        }

        private static string Status(Form page)
        {
            return page.Controls.Find("statusTextBox", true).Single().Text;
        }

        [Fact]
        public void PageShowsTheEcmsLogAndMonitorsSavesTheLogAndResetEmptiesItOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(new[]
                {
                    new[] { "Occurrence 1", "2023-11-14 22:13:20", "2023-11-14 22:14:55", "1", "11850", "620", "35", "82", "76", "95", "", "2", "0" },
                    new[] { "Occurrence 2", "2024-03-09 16:00:00", "2024-03-09 16:05:00", "2", "11420", "655", "80", "74", "63", "300", "2024-03-09 16:04:50", "1", "3" },
                }, Rows(page, "logGrid"));
                // The third monitor row: name, value and unit in separate cells.
                Assert.Equal(new[] { "Battery State of Charge", "78", "%" }, Rows(page, "monitorGrid")[2]);

                // The monitors follow the ECM.
                device.DataManager.SetParameterValue(0x01400101, "215", null);
                Assert.True(PumpUntil(() => Rows(page, "monitorGrid")[0][1] == "215"), string.Join("|", Rows(page, "monitorGrid")[0]));

                ((Button)Find(page, "Save")).PerformClick();
                // The saved file's path is whatever follows this fixed prefix in the status text;
                // if the page's wording changes, the path read here is wrong.
                string file = Status(page).Substring("The log was saved to ".Length);
                try
                {
                    // Index 3 is the file's fourth line, which holds the second occurrence; only
                    // its first two tab-separated fields are compared.
                    Assert.Equal("Occurrence 2\t2024-03-09 16:00:00", string.Join("\t", File.ReadAllLines(file)[3].Split('\t').Take(2)));
                }
                finally
                {
                    // The saved file is deleted even when the assertion fails.
                    File.Delete(file);
                }

                ((Button)Find(page, "Reset")).PerformClick();
                Assert.Equal(1, ControlRequests(device, ResetOperation));
                // After a reset the log grid holds a single placeholder row in place of the two
                // occurrences.
                Assert.Equal(new[] { "No stop start events logged" }, Rows(page, "logGrid").Select(row => row[0]));
                Assert.Equal("The log was reset", Status(page));
                Assert.False(Find(page, "Save").Enabled);
            });
        }

        [Fact]
        public void ResetIsRefusedWhileTheFeatureIsOffAndAResetTheEcmRefusesIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // An ECM that does not know the reset.
                string cbf = Path.GetTempFileName();
                try
                {
                    // Every line that starts with the reset operation's record is dropped, so the
                    // loaded data no longer knows the operation.
                    File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"))
                        .Where(line => !line.StartsWith("OPERATION;" + ResetOperation + ";", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                }
                finally
                {
                    // The temporary copy is deleted once loaded into the device's data.
                    File.Delete(cbf);
                }
                ((Button)Find(page, "Reset")).PerformClick();
                Assert.Equal("The ECM did not reset the log", Status(page));
                // A refused reset leaves both occurrences in the grid.
                Assert.Equal(2, Rows(page, "logGrid").Length);

                // The count is taken here so the last check only needs to show that no new request
                // was sent.
                int requests = ControlRequests(device, ResetOperation);
                // Setting this parameter to "0" makes the page report that the feature is not
                // enabled.
                device.DataManager.SetParameterValue(0x01400100, "0", null);
                ((Button)Find(page, "Reset")).PerformClick();
                Assert.Equal("Stop start restart history is not enabled in the ECM", Status(page));
                Assert.False(Find(page, "Reset").Enabled);
                // The page refuses this reset itself: no request reaches the device.
                Assert.Equal(requests, ControlRequests(device, ResetOperation));
            });
        }
    }
}
