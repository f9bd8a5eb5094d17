/*
 * Checks the NOx control diagnostic history page opened through OnPage on a simulated ECM. Its
 * three flex grids are compared with the ECM's event logs, and the host's print file and the
 * presenter's text print are checked too. TextPrint builds a new presenter on the page's kernel
 * each time, so it reads the device's current values rather than what the grids show. A second
 * test loads a CBF without the logs' entries and expects "No events" in each of the three sections
 * and exactly one error dialog.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.NOxControlDiagnosticHistory;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 028, the NOx control diagnostic history (contract only: its model, view and presenter are
    /// written here), opened by the host example on a simulated ECM: the three grids show the
    /// ECM's event logs, the host's print prints them, and the tool and text print data read them.
    /// </summary>
    public class NoxControlDiagnosticHistoryTests
    {
        /// <summary>
        /// ProgIds of the view and model, handed to OnPage to build the page.
        /// </summary>
        private const string ViewProgId = "Torlalor.NOxControlDiagnosticHistoryView.1";
        private const string ModelProgId = "Torlalor.NOxControlDiagnosticHistoryModel.1";

        private static string[][] Rows(Form page, string grid)
        {
            C1FlexGrid flexGrid = (C1FlexGrid)page.Controls.Find(grid, true).Single();
            // Skips header row 0 and takes only the first four columns of each row.
            return Enumerable.Range(1, flexGrid.Rows.Count - 1)
                .Select(row => Enumerable.Range(0, 4).Select(col => Convert.ToString(flexGrid[row, col])).ToArray()).ToArray();
        }

        /// <summary>
        /// The text print data of the ECM on the page's connection, read by a presenter of its own.
        /// </summary>
        private static string TextPrint(Form page, IConnection connection)
        {
            FeaturesPresenter presenter = new FeaturesPresenter();
            // Init gets null, an ErrorDisplay and the page's kernel. The same kernel, the
            // connection id and the primary ECU id then pick the ECM to read.
            presenter.Init(null, new ErrorDisplay(), ((ECMPropertyPage)page).Kernel);
            return presenter.PopulateDataForTextPrint(((ECMPropertyPage)page).Kernel,
                connection.ConnectionId.ToString(CultureInfo.InvariantCulture), connection.Systems[0].PrimaryECUId);
        }

        [Fact]
        public void HostOpensThePageWhichShowsAndPrintsTheEcmsEventLogs()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(new[]
                {
                    new[] { "Occurrence 1", "1234.5", "00:10:20", "3" },
                    new[] { "Occurrence 2", "1255.0", "01:02:05", "1" },
                }, Rows(page, "gridSelectiveCatalyst"));
                Assert.Equal(new[] { new[] { "Occurrence 1", "1000.0", "00:00:45", "2" } }, Rows(page, "gridQualitySensor"));
                // An empty log shows a single "No events" row with blank cells.
                Assert.Equal(new[] { new[] { "No events", "", "", "" } }, Rows(page, "gridTankManager"));

                // The host's print: the three grids as one, to the VSPrinter stand-in's file.
                ((IECMPropertyPage)page).Print(false);
                // The printout holds the title, a blank line and one shared header, then each
                // log's section title followed by its rows.
                string[] printed = File.ReadAllLines(Path.Combine(Path.GetTempPath(), "VSPrinter", "NOx Control Diagnostic History.txt"));
                Assert.Equal(new[]
                {
                    "NOx Control Diagnostic History", "",
                    "Occurrence\tEngine Hours (h)\tActive Time (hh:mm:ss)\tEvent Count",
                    "SCR Catalyst Error Events",
                    "Occurrence 1\t1234.5\t00:10:20\t3",
                    "Occurrence 2\t1255.0\t01:02:05\t1",
                    "DEF Quality Sensor Error Events",
                    "Occurrence 1\t1000.0\t00:00:45\t2",
                    "DEF Tank Manager Error Events",
                    "No events",
                }, printed);

                // The text print reads the logs again: an event the ECM has logged since shows.
                device.DataManager.SetParameterValue(0x00280011, "1", null);
                device.DataManager.SetParameterValue(0x00280013, "7200", null);
                device.DataManager.SetParameterValue(0x00280014, "30", null);
                string text = TextPrint(page, connection);
                Assert.Contains("DEF Tank Manager Error Events" + Environment.NewLine
                    + "Occurrence\tEngine Hours (h)\tActive Time (hh:mm:ss)\tEvent Count" + Environment.NewLine
                    + "Occurrence 1\t2.0\t00:00:30\t1", text);
                Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
            });
        }

        [Fact]
        public void LogsThatCannotBeReadShowNoEventsAndAreReportedOnce()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // An ECM that keeps no event logs.
                string cbf = Path.GetTempFileName();
                try
                {
                    // Lines starting with 0x0028 are dropped from a copy of the sample CBF, so the
                    // device no longer holds the logs.
                    File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"))
                        .Where(line => !line.StartsWith("0x0028", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                    string[] text = TextPrint(page, connection).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                    // Each of the three sections falls back to a single "No events" line, giving
                    // nine lines in all.
                    Assert.Equal(3, text.Count(line => line == "No events"));
                    Assert.Equal(9, text.Length);
                }
                finally
                {
                    File.Delete(cbf);
                }
                // The error dialog opens after the failed read, so the test pumps until it
                // appears. Exactly one message is expected, after which every dialog is closed.
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<ErrorDialog>().Any()));
                ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
                Assert.Equal(new[] { "The event logs could not be read from the ECM (error 48000)." }, errors.Select(error => error.Controls["lblMessage"].Text));
                errors.ToList().ForEach(error => error.Close());
            });
        }
    }
}
