/*
 * Checks the LOM metric history page opened through OnPage on a simulated ECM. Its log grid is
 * compared with the device's log, the presenter's tool and text prints with the same log, and
 * Reset Log with the device's LOM_METRIC_HISTORY_RESET request count. A second test loads a CBF
 * without that operation to see a refused reset reported. It then clears the feature enable to see
 * the button disabled and no further request sent.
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
    /// 083, the LOM metric history: the page shows the LOM metric log of the simulated ECM, Reset
    /// Log empties it on the ECM, and the prints give the log as text.
    /// </summary>
    public class LomMetricHistoryTests
    {
        /// <summary>
        /// ProgIds of the view and model, handed to OnPage to build the page.
        /// </summary>
        private const string ViewProgId = "Torlalor.LOMMetricHistoryView.1";
        private const string ModelProgId = "Torlalor.LOMMetricHistoryModel.1";
        private const string ResetOperation = "LOM_METRIC_HISTORY_RESET";
        /// <summary>
        /// The page reads this parameter to decide whether the feature is enabled; at 0 Reset Log
        /// is refused and disabled.
        /// </summary>
        private const uint FeatureEnable = 0x00830100;

        private static string[][] Rows(Form page)
        {
            // Each row becomes its header cell text followed by its cells' text, for example
            // "Occurrence 1", "01:00:00", a time stamp and a value.
            var grid = (DataGridView)page.Controls.Find("logGrid", true).Single();
            return grid.Rows.Cast<DataGridViewRow>()
                .Select(row => new[] { Convert.ToString(row.HeaderCell.Value) }.Concat(row.Cells.Cast<DataGridViewCell>().Select(cell => Convert.ToString(cell.Value))).ToArray()).ToArray();
        }

        private static string Status(Form page)
        {
            return page.Controls.Find("statusTextBox", true).Single().Text;
        }

        [Fact]
        public void PageShowsTheEcmsLogAndResetLogEmptiesItOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(new[]
                {
                    new[] { "Occurrence 1", "01:00:00", "2023-11-14 22:13:20", "42" },
                    new[] { "Occurrence 2", "02:01:05", "2024-03-09 16:00:00", "37" },
                }, Rows(page));

                // The prints give the same log.
                var presenter = new Torlalor.JALNOTEC.LOMMetricHistory.FeaturesPresenter();
                // The presenter reads the log itself from the kernel, given the connection id as
                // invariant text and the primary ECU id.
                string id = connection.ConnectionId.ToString(System.Globalization.CultureInfo.InvariantCulture);
                object kernel = ((Torlalor.INSITE.CNL.SpecialFeatures.ECMPropertyPage)page).Kernel;
                Assert.Equal("Occurrence 2\t02:01:05\t2024-03-09 16:00:00\t37", presenter.PopulateDataForToolPrint(kernel, id, connection.Systems[0].PrimaryECUId)[3]);

                // The OK reply is set up before the click because Reset Log asks for it during the
                // click.
                Answer("OK");
                ((Button)Find(page, "Reset Log")).PerformClick();
                // The grid refreshes after the reset rather than within the click, so the test
                // pumps until one row remains; on timeout the message lists the grid's text.
                Assert.True(PumpUntil(() => Rows(page).Length == 1), string.Join("|", Rows(page).SelectMany(row => row)));
                Assert.Equal(1, ControlRequests(device, ResetOperation));
                Assert.Equal("No LOM metric occurrences logged", Rows(page)[0][1]);
                Assert.Equal("The log was reset", Status(page));
                Assert.EndsWith("No LOM metric occurrences logged", presenter.PopulateDataForTextPrint(kernel, id, connection.Systems[0].PrimaryECUId));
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
                    // Every line declaring the reset operation is dropped from a copy of the
                    // sample CBF before the device loads it.
                    File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"))
                        .Where(line => !line.StartsWith("OPERATION;" + ResetOperation + ";", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                }
                finally
                {
                    File.Delete(cbf);
                }
                ((Button)Find(page, "Reset Log")).PerformClick();
                Assert.Equal("The ECM did not reset the log", Status(page));
                // The refused reset leaves both log rows in the grid.
                Assert.Equal(2, Rows(page).Length);

                // The count is recorded so the check below proves that no further request was
                // sent.
                int requests = ControlRequests(device, ResetOperation);
                device.DataManager.SetParameterValue(FeatureEnable, "0", null);
                ((Button)Find(page, "Reset Log")).PerformClick();
                Assert.Equal("LOM metric history is not enabled in the ECM", Status(page));
                Assert.False(Find(page, "Reset Log").Enabled);
                Assert.Equal(requests, ControlRequests(device, ResetOperation));
            });
        }
    }
}
