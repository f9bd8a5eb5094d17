/*
 * Checks that the DOC efficiency history page fills its history log grid from the simulated ECM's
 * log on each read, and that a log it cannot read shows a single "No events" row and turns the
 * status indicator red. The helpers look controls up by name with Controls.Find(name,
 * true).Single(), so each named control must occur exactly once anywhere in the page's control
 * tree. Rows turns the grid into string arrays, so that whole tables compare with one
 * Assert.Equal.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 127, the AFT DOC efficiency history: Read fills the history log grid with the DOC
    /// efficiency log of the simulated ECM, the earliest run time first.
    /// </summary>
    public class AftDocEfficiencyHistoryTests
    {
        private const string ViewProgId = "Torlalor.AFTDieselOxidationCatalystEfficiencyView.1";

        private const string ModelProgId = "Torlalor.AFTDieselOxidationCatalystEfficiencyModel.1";

        private static DataGridView Grid(Form page)
        {
            // Single throws when the name matches no control or more than one, which makes a
            // renamed or duplicated grid fail here.
            return (DataGridView)page.Controls.Find("historyLogGrid", true).Single();
        }

        private static void Click(Form page, string button)
        {
            ((Button)page.Controls.Find(button, true).Single()).PerformClick();
        }

        private static string[][] Rows(Form page)
        {
            return Grid(page).Rows.Cast<DataGridViewRow>()
                .Select(row => row.Cells.Cast<DataGridViewCell>().Select(cell => Convert.ToString(cell.Value)).ToArray()).ToArray();
        }

        [Fact]
        public void ReadShowsTheEcmsLogByRunTimeAndFollowsTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Empty(Rows(page));

                Click(page, "readButton");
                // Rows are ordered by run time as a duration, not as text: 12:00:15 comes before
                // 100:00:00, although "100" would sort before "12" as a string.
                Assert.Equal(new[]
                {
                    new[] { "00:20:00", "88" },
                    new[] { "01:30:00", "92" },
                    new[] { "12:00:15", "81" },
                    new[] { "100:00:00", "76" },
                }, Rows(page));

                // A record the ECM changes shows at its place on the next read.
                device.DataManager.SetParameterValue(0x01270001, "90", null);
                device.DataManager.SetParameterValue(0x01270002, "95", null);
                Click(page, "readButton");
                // The record whose values become 90 and 95 reads back as 00:01:30 with 95, so it
                // moves to the top; the row count stays at four, which shows it was changed and
                // not added.
                Assert.Equal(new[] { "00:01:30", "95" }, Rows(page)[0]);
                Assert.Equal(4, Rows(page).Length);
            });
        }

        [Fact]
        public void ALogThatCannotBeReadShowsNoEventsAndTurnsTheIndicatorRed()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Control indicator = page.Controls.Find("statusIndicator", true).Single();

                // An ECM that keeps no log.
                string cbf = Path.GetTempFileName();
                try
                {
                    // Copies the sample CBF but leaves out every line that starts with 0x0127, the
                    // prefix of the log parameter keys set in the other test.
                    File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"))
                        .Where(line => !line.StartsWith("0x0127", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                    Click(page, "readButton");
                    Assert.Equal(new[] { new[] { "No events", "" } }, Rows(page));
                    Assert.Equal(Color.Red.ToArgb(), indicator.BackColor.ToArgb());
                }
                finally
                {
                    // Deleting the file in finally removes the temporary file even when an
                    // assertion above fails.
                    File.Delete(cbf);
                }

                // A lost connection: the read from the help panel is reported the same way.
                device.DataManager.LoadCbfFile(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"));
                Click(page, "readButton");
                Assert.Equal(4, Rows(page).Length);
                connection.Disconnect(true);
                Click(page, "helpButton");
                Assert.True(page.Controls.Find("helpPanel", true).Single().Visible);
                // The read is started from the help panel rather than the main Read button, and
                // its failure is expected to give the same single "No events" row.
                Click(page, "helpReadButton");
                Assert.Equal(new[] { new[] { "No events", "" } }, Rows(page));
                Click(page, "helpCloseButton");
                Assert.False(page.Controls.Find("helpPanel", true).Single().Visible);
            });
        }
    }
}
