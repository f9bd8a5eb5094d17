/*
 * Checks the system monitors page's C1FlexGrid on the simulated ECM. Rows copies every row and
 * column, fixed ones included, into trimmed strings. The tests find the IdleShutdown group row by
 * its first cell and check the parameter rows under it, including one that follows a parameter
 * change, and check that a monitor the ECM does not enable has no row.
 */
using System;
using System.Linq;
using C1.Win.C1FlexGrid;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 080, the system monitors: the page shows the feature monitors (TIS) the simulated ECM
    /// supports and enables, a gray row each with the parameters it uses under it, and their
    /// values follow the ECM.
    /// </summary>
    public class SystemMonitorsTests
    {
        private const string ViewProgId = "Torlalor.SystemMonitorsView.1";
        /// <summary>
        /// The model is shared with other feature pages.
        /// </summary>
        private const string ModelProgId = "Torlalor.FeaturesModel.1";

        private static string[][] Rows(C1FlexGrid grid)
        {
            // Ranges start at 0, so the grid's fixed header row is row 0 of the result.
            return Enumerable.Range(0, grid.Rows.Count)
                .Select(row => Enumerable.Range(0, grid.Cols.Count).Select(col => Convert.ToString(grid[row, col]).Trim()).ToArray()).ToArray();
        }

        [Fact]
        public void PageShowsTheEnabledFeatureMonitorsOfTheEcmAndFollowsTheirValues()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                string[][] rows = Rows(grid);
                int tis = Array.FindIndex(rows, row => row[0] == "IdleShutdown");
                // Greater than 0 means found and not the header row; on failure the whole grid is
                // printed.
                Assert.True(tis > 0, string.Join(" | ", rows.Select(row => string.Join(";", row))));
                // A group row repeats the monitor's name in all three cells.
                Assert.Equal(new[] { "IdleShutdown", "IdleShutdown", "IdleShutdown" }, rows[tis]);
                Assert.Equal("Idle Shutdown Time", rows[tis + 1][0]);
                Assert.StartsWith("300", rows[tis + 1][1]);
                Assert.Equal("s", rows[tis + 1][2]);

                device.DataManager.SetParameterValue(0x00800004, "75", null);
                // Row tis + 2 is the group's second parameter row, the one that follows this
                // parameter; Rows is re-read on each poll.
                Assert.True(PumpUntil(() => Rows(grid)[tis + 2][1].StartsWith("75", StringComparison.Ordinal)), string.Join(";", Rows(grid)[tis + 2]));
            });
        }

        [Fact]
        public void AMonitorTheEcmDoesNotEnableIsNotShown()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                string[][] rows = Rows(FindGrid(page));
                Assert.Contains(rows, row => row[0] == "IdleShutdown");
                // Neither the group row nor its parameter row is shown.
                Assert.DoesNotContain(rows, row => row[0] == "EngineProtectionDerate" || row[0] == "Engine Protection Derate Speed");
            });
        }
    }
}
