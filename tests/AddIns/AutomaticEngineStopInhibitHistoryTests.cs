/*
 * Checks the automatic engine stop inhibit history page against the simulated ECM. Each test opens
 * the page through OnPage with the view and model ProgIds, reads grid cells by control name, row
 * and column, and then presses btnReset. On success the service reset value drops to 0, both in
 * the grid and in the device's data, while the statistics keep their values. The second test loads
 * a CBF without the reset operation, so the reset is refused, an ErrorDialog is shown, and the
 * value stays at 42.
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
    /// 090, the automatic engine stop inhibit history: the page shows the statistics, inhibit
    /// reasons and service reset info of the simulated ECM, and its Reset runs the service reset.
    /// </summary>
    public class AutomaticEngineStopInhibitHistoryTests
    {
        private const string ViewProgId = "Torlalor.AESIHView.1";

        private const string ModelProgId = "Torlalor.AESIHModel.1";

        /// <summary>
        /// Used as the prefix "OPERATION;" + name + ";" to find and drop the reset operation's
        /// lines from the sample CBF, which leaves an ECM that does not know the reset.
        /// </summary>
        private const string ResetOperation = "AUTOMATIC_ENGINE_STOP_INHIBIT_HISTORY_RESET";

        /// <summary>
        /// Searches all child controls by name; Single throws when the name matches zero controls
        /// or several, so a renamed or duplicated grid fails the test at once.
        /// </summary>
        private static C1FlexGrid Grid(Form page, string name)
        {
            return (C1FlexGrid)page.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Convert.ToString turns whatever object the cell holds into text (a null cell gives an
        /// empty string), so every assertion compares plain strings.
        /// </summary>
        private static string Cell(Form page, string grid, int row, int col)
        {
            return Convert.ToString(Grid(page, grid)[row, col]);
        }

        [Fact]
        public void PageShowsTheHistoryOfTheEcmAndResetsIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal("Engine Stop Opportunities", Cell(page, "gridAutoEngionStopInfo", 1, 0));
                Assert.Equal("120", Cell(page, "gridAutoEngionStopInfo", 1, 2));
                Assert.Equal("5400", Cell(page, "gridAutoEngionStopInfo", 1, 3));
                Assert.Equal("%", Cell(page, "gridAutoEngionStopInfo", 4, 1));
                Assert.Equal("Engine Speed High", Cell(page, "gridShortTermInfoEngine", 12, 0));
                Assert.Equal("6", Cell(page, "gridShortTermInfoEngine", 12, 2));
                Assert.Equal(new[] { "1", "14" }, new[] { Cell(page, "gridShortTermInfoExtDevice", 1, 0), Cell(page, "gridShortTermInfoExtDevice", 1, 1) });
                Assert.Equal(4, Grid(page, "gridShortTermInfoExtDevice").Rows.Count);
                Assert.Equal("42", Cell(page, "gridServiceReset", 2, 2));

                ((Button)page.Controls.Find("btnReset", true).Single()).PerformClick();
                // The new value may reach the grid only after the click has returned, so the test
                // pumps messages until the cell reads 0; the assertion fails if PumpUntil gives
                // false.
                Assert.True(PumpUntil(() => Cell(page, "gridServiceReset", 2, 2) == "0"));
                // Checks that the reset reached the device's own data, not just the page's grid.
                Assert.Equal("0", device.DataManager.GetStringParameterValue(0x00900133));
                // The statistics stay.
                Assert.Equal("120", Cell(page, "gridAutoEngionStopInfo", 1, 2));
            });
        }

        [Fact]
        public void AResetTheEcmRefusesIsReportedAndLeavesTheValues()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The trimmed CBF is written to a temporary copy, so the repository's sample file
                // is never changed.
                string cbf = Path.GetTempFileName();
                try
                {
                    // An ECM that does not know the reset.
                    File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"))
                        .Where(line => !line.StartsWith("OPERATION;" + ResetOperation + ";", StringComparison.Ordinal)));
                    // The trimmed CBF is loaded after the page has opened with the full sample, so
                    // only the later Reset meets the missing operation.
                    device.DataManager.LoadCbfFile(cbf);
                }
                finally
                {
                    File.Delete(cbf);
                }

                ((Button)page.Controls.Find("btnReset", true).Single()).PerformClick();
                Form error = null;
                // The dialog is found by its type name among the open forms; the lambda assigns
                // error as a side effect, so the dialog found is available after the wait.
                Assert.True(PumpUntil(() => (error = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "ErrorDialog")) != null));
                Assert.Contains(error.Controls.Cast<Control>(), control => control.Text.StartsWith("The ECM did not take the service reset", StringComparison.Ordinal));
                error.Close();
                Assert.Equal("42", Cell(page, "gridServiceReset", 2, 2));
            });
        }
    }
}
