/*
 * Checks the fuel system performance monitor page on a simulated ECM. Its two FlexGrids are read
 * as "name=value" rows, and its status label and its Export and Reset buttons are exercised. The
 * export test takes the folder from the status text and deletes the CSV files it finds even if the
 * asserts fail. The refusal test loads a copy of the sample CBF without the reset operation's
 * lines before pressing Reset.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 069, the fuel system performance monitor: the page shows the engine information and the
    /// performance monitor of the simulated ECM, Export writes both to CSV files and Reset resets
    /// the counters on the ECM.
    /// </summary>
    public class FuelSystemPerformanceMonitorTests
    {
        private const string ViewProgId = "Torlalor.FSPMView.1";
        private const string ModelProgId = "Torlalor.FSPMModel.1";
        private const string ResetOperation = "FUEL_SYSTEM_PERFORMANCE_MONITOR_RESET";

        private static string[] Rows(Form page, string grid)
        {
            C1FlexGrid flexGrid = (C1FlexGrid)page.Controls.Find(grid, true).Single();
            // The fixed header rows are skipped. For example, with Fixed 1 and Count 4, rows 1 to
            // 3 are returned.
            return Enumerable.Range(flexGrid.Rows.Fixed, flexGrid.Rows.Count - flexGrid.Rows.Fixed)
                .Select(row => flexGrid[row, 0] + "=" + flexGrid[row, 1]).ToArray();
        }

        private static string Status(Form page)
        {
            return page.Controls.Find("StatusContent", true).Single().Text;
        }

        [Fact]
        public void PageShowsTheEcmsGridsExportsThemAndResetReachesTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(new[] { "Engine Hours=1250 h", "Engine Distance=84210 km", "Engine Serial Number=79069069" }, Rows(page, "EngineInformationGrid"));
                Assert.Equal("Maximum Engine Speed Event=2650 rpm", Rows(page, "PerformanceMonitorGrid")[3]);

                ((Button)Find(page, "Export")).PerformClick();
                // The status reads "Exported to " followed by the folder, so the folder is what
                // follows that prefix.
                string folder = Status(page).Substring("Exported to ".Length);
                string[] files = Directory.GetFiles(folder, "FSPM_*.csv");
                try
                {
                    Assert.Equal(2, files.Length);
                    // Each field in the performance monitor file is quoted.
                    Assert.Equal("\"Low Rail Pressure Event Count\",\"3\"", File.ReadAllLines(files.Single(file => file.Contains("PerformanceMonitor")))[1]);
                }
                finally
                {
                    // Deleting in finally removes the exported files even when an assert above
                    // fails.
                    Array.ForEach(files, File.Delete);
                }

                ((Button)Find(page, "Reset Performance Counters")).PerformClick();
                Assert.Equal(1, ControlRequests(device, ResetOperation));
                // After the reset the fourth row of the monitor reads 0.
                Assert.Equal("Maximum Engine Speed Event=0 rpm", Rows(page, "PerformanceMonitorGrid")[3]);
                Assert.Equal("The performance counters were reset", Status(page));
            });
        }

        [Fact]
        public void AResetTheEcmRefusesIsSaidAndTheCountersStay()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // LoadCbfFile takes a path, so the filtered sample is written to a temporary file
                // first.
                string cbf = Path.GetTempFileName();
                try
                {
                    // An ordinal prefix match drops every "OPERATION;" line for the reset
                    // operation, so the loaded ECM does not have it.
                    File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"))
                        .Where(line => !line.StartsWith("OPERATION;" + ResetOperation + ";", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                }
                finally
                {
                    // The file is deleted once the device has loaded it.
                    File.Delete(cbf);
                }
                ((Button)Find(page, "Reset Performance Counters")).PerformClick();
                Assert.Equal("The ECM did not reset the performance counters", Status(page));
                // The first counter keeps its value of 3, and Reset stays enabled for another try.
                Assert.Equal("Low Rail Pressure Event Count=3", Rows(page, "PerformanceMonitorGrid")[0]);
                Assert.True(Find(page, "Reset Performance Counters").Enabled);
            });
        }
    }
}
