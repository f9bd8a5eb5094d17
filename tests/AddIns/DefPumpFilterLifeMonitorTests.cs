/*
 * Checks the DEF pump filter life monitor page against the simulated ECM through the shared OnPage
 * helper. Row reads three cells of a named grid and Status reads the status area, so assertions
 * compare plain strings. The first test checks the initial grids, that a changed device parameter
 * reaches the monitor grid, and that Reset sends one control request and rewrites the log. The
 * second loads a sample calibration file without the reset operation and checks that the refusal
 * is reported and the log kept.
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
    /// 116, the DEF pump filter life monitor: the page shows the filter's monitors and the reset log
    /// of the simulated ECM, and Reset resets the filter life on the ECM.
    /// </summary>
    public class DefPumpFilterLifeMonitorTests
    {
        private const string ViewProgId = "Torlalor.DEFPumpFilterLifeMonitorView.1";
        private const string ModelProgId = "Torlalor.DEFPumpFilterLifeMonitorModel.1";
        /// <summary>
        /// Operation name counted on the device after Reset and stripped from the sample file to
        /// make the ECM refuse it.
        /// </summary>
        private const string ResetOperation = "DEF_PUMP_FILTER_LIFE_MONITOR_RESET";

        private static string[] Row(Form page, string grid, int row)
        {
            // Single throws unless exactly one control with the name exists anywhere under the
            // page.
            C1FlexGrid flexGrid = (C1FlexGrid)page.Controls.Find(grid, true).Single();
            return Enumerable.Range(0, 3).Select(col => Convert.ToString(flexGrid.GetData(row, col))).ToArray();
        }

        private static string Status(Form page)
        {
            return page.Controls.Find("statusArea", true).Single().Text;
        }

        [Fact]
        public void PageShowsTheMonitorsAndResetLogAndResetReachesTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(new[] { "DEF Pump Filter Life Remaining", "35", "%" }, Row(page, "monitorGrid", 2));
                Assert.Equal(new[] { "1", "96540", "2650" }, Row(page, "logGrid", 1));
                // Before the reset row 3 shows only its slot number, with empty value cells.
                Assert.Equal(new[] { "3", "", "" }, Row(page, "logGrid", 3));

                // The monitors follow the ECM.
                device.DataManager.SetParameterValue(0x01160102, "48300", null);
                // The failure message carries the row's cells, so a timeout shows what the grid
                // held instead of 48300.
                Assert.True(PumpUntil(() => Row(page, "monitorGrid", 3)[1] == "48300"), string.Join("|", Row(page, "monitorGrid", 3)));

                ((Button)Find(page, "Reset")).PerformClick();
                Assert.Equal(1, ControlRequests(device, ResetOperation));
                Assert.Equal("The DEF pump filter life was reset", Status(page));
                // After the reset row 1 carries 48300, the value set on the device above, so the
                // log is read again from the ECM.
                Assert.Equal(new[] { "1", "48300", "1310" }, Row(page, "logGrid", 1));
                Assert.Equal(new[] { "3", "101220", "2790" }, Row(page, "logGrid", 3));
            });
        }

        [Fact]
        public void AResetTheEcmRefusesIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // An ECM that does not know the reset.
                string cbf = Path.GetTempFileName();
                try
                {
                    // The sample file is copied without the lines that start with the reset's
                    // OPERATION entry; the ordinal prefix match keeps the filter exact.
                    File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"))
                        .Where(line => !line.StartsWith("OPERATION;" + ResetOperation + ";", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                }
                finally
                {
                    // The temporary copy is deleted whether or not loading succeeded.
                    File.Delete(cbf);
                }
                ((Button)Find(page, "Reset")).PerformClick();
                Assert.Equal("The ECM did not reset the DEF pump filter life", Status(page));
                // When the ECM refuses, the log keeps its initial first row.
                Assert.Equal(new[] { "1", "96540", "2650" }, Row(page, "logGrid", 1));
            });
        }
    }
}
