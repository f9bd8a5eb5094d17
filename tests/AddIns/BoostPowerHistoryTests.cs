/*
 * Checks the boost power history page, opened by OnPage on the simulated ECM. Rows reads a grid's
 * data rows as strings for comparison with the expected log and monitors. A separate
 * FeaturePresenter, built on the page's kernel and the connection's primary ECU, saves the log as
 * CSV and gives the text print, and these read the ECM again rather than copying the grids. The
 * second test loads a CBF with no boost power parameters and expects a text print with only its
 * header and exactly one error dialog.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.BoostPowerHistory;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 128, the boost power history (contract only: its model, view and presenter are written
    /// here), opened by the host example on a simulated ECM: the monitor grid and the log grid
    /// show what the ECM holds, the host's print prints them, and the log is saved as CSV.
    /// </summary>
    public class BoostPowerHistoryTests
    {
        private const string ViewProgId = "Torlalor.BoostPowerHistoryView.1";
        private const string ModelProgId = "Torlalor.BoostPowerHistoryModel.1";

        /// <summary>
        /// Skips row 0, the header, and gives each row's cells across every column; a grid with
        /// only the header row gives an empty array.
        /// </summary>
        private static string[][] Rows(Form page, string grid)
        {
            C1FlexGrid flexGrid = (C1FlexGrid)page.Controls.Find(grid, true).Single();
            return Enumerable.Range(1, flexGrid.Rows.Count - 1)
                .Select(row => Enumerable.Range(0, flexGrid.Cols.Count).Select(col => Convert.ToString(flexGrid[row, col])).ToArray()).ToArray();
        }

        /// <summary>
        /// A presenter of its own on the page's kernel and the connection's ECU.
        /// </summary>
        private static FeaturePresenter Presenter(Form page, IConnection connection)
        {
            // The connection id is formatted with the invariant culture and the ECU is the first
            // system's primary ECU, so this presenter reads the same ECM as the page without using
            // the page's own presenter.
            FeaturePresenter presenter = new FeaturePresenter();
            presenter.Init(null, new ErrorDisplay(), ((ECMPropertyPage)page).Kernel);
            presenter.InitModel(((ECMPropertyPage)page).Kernel, connection.ConnectionId.ToString(CultureInfo.InvariantCulture), connection.Systems[0].PrimaryECUId);
            return presenter;
        }

        [Fact]
        public void HostOpensThePageWhichShowsPrintsAndSavesTheEcmsBoostPowerLog()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                string[][] log =
                {
                    new[] { "Occurrence 1", "1250.0", "00:10:20", "On" },
                    new[] { "Occurrence 2", "1300.0", "01:02:05", "On" },
                    new[] { "Occurrence 3", "1321.0", "00:01:30", "Off" },
                };
                Assert.Equal(log, Rows(page, "gridLog"));
                Assert.Equal(new[] { new[] { "Boost Power Switch State", "1", "" }, new[] { "Total EPD Duration", "4435", "s" } }, Rows(page, "gridMonitor"));

                // The host's print: the two grids as one, to the VSPrinter stand-in's file.
                ((IECMPropertyPage)page).Print(false);
                // The print's output is read back from a file under the temp path; its last line
                // is the last log row, tab-separated.
                string[] printed = File.ReadAllLines(Path.Combine(Path.GetTempPath(), "VSPrinter", "Boost Power History.txt"));
                Assert.Equal("Occurrence 3\t1321.0\t00:01:30\tOff", printed.Last());

                // The log saved as CSV reads the ECM again: a record it has logged since shows.
                device.DataManager.SetParameterValue(0x0128000A, "7200", null);
                string csv = Path.GetTempFileName();
                try
                {
                    Presenter(page, connection).SaveLogDataIntoCsv(csv);
                    // The CSV uses commas and a header line, whereas the print uses tabs.
                    Assert.Equal(new[]
                    {
                        "Occurrence,Engine Hours (h),EPD Duration (hh:mm:ss),Boost Power Switch State",
                        "Occurrence 1,1250.0,00:10:20,On", "Occurrence 2,1300.0,01:02:05,On",
                        "Occurrence 3,1321.0,00:01:30,Off", "Occurrence 4,2.0,00:00:00,Off",
                    }, File.ReadAllLines(csv));
                }
                finally
                {
                    File.Delete(csv);
                }
                // The save and the print raised no error dialog.
                Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
            });
        }

        [Fact]
        public void ALogThatCannotBeReadShowsNoRecordsAndIsReportedOnce()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // An ECM that keeps no boost power log.
                string cbf = Path.GetTempFileName();
                try
                {
                    // Drops every CBF line that starts with 0x0128, so the ECM holds none of those
                    // parameters.
                    File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"))
                        .Where(line => !line.StartsWith("0x0128", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                    string[] text = Presenter(page, connection).PopulateDataForTextPrint(((ECMPropertyPage)page).Kernel,
                        connection.ConnectionId.ToString(CultureInfo.InvariantCulture), connection.Systems[0].PrimaryECUId)
                        .Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                    // With nothing to read, the text still ends with the column header line, and
                    // no records follow it.
                    Assert.Equal("Occurrence\tEngine Hours (h)\tEPD Duration (hh:mm:ss)\tBoost Power Switch State", text.Last());
                }
                finally
                {
                    File.Delete(cbf);
                }
                // The read error shows as a dialog only after some delay, so the test pumps until
                // one appears; a single message means the failure is reported once.
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<ErrorDialog>().Any()));
                ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
                Assert.Equal(new[] { "The boost power data could not be read from the ECM (error 48000)." }, errors.Select(error => error.Controls["lblMessage"].Text));
                errors.ToList().ForEach(error => error.Close());
            });
        }
    }
}
