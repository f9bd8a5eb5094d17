/*
 * Tests the AFT history page by opening its view and model ProgIds through the host's OnPage
 * helper against a simulated ECM device and its connection. Each test reads the grids back as
 * five-column string rows, then drives the page through its log combo box, its Refresh button or
 * the host's print, and checks the grids, the printed file, the CSV and any error dialogs. The
 * save and the text print go through a FeaturePresenter built separately on the page's kernel and
 * the connection's first system.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.AFTHistoryVer2;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 096, the AFT history (presenter only: its model and view are written here), opened by the
    /// host example on a simulated ECM: the system cleaning log, a log's maximum conditions, the
    /// print, the CSV and the text print.
    /// </summary>
    public class AftHistoryVer2Tests
    {
        private const string ViewProgId = "Torlalor.AFTHistoryVer2View.1";
        private const string ModelProgId = "Torlalor.AFTHistoryVer2Model.1";

        /// <summary>
        /// Returns every row after the header row 0, each as its first five cells converted with
        /// the invariant culture. A grid holding only its header gives an empty array, which the
        /// unreadable-log test checks. Single() throws unless exactly one control anywhere under
        /// the page has the given name.
        /// </summary>
        private static string[][] Rows(Form page, string grid)
        {
            C1FlexGrid flexGrid = (C1FlexGrid)page.Controls.Find(grid, true).Single();
            return Enumerable.Range(1, flexGrid.Rows.Count - 1)
                .Select(row => Enumerable.Range(0, 5).Select(col => Convert.ToString(flexGrid[row, col], CultureInfo.InvariantCulture)).ToArray()).ToArray();
        }

        /// <summary>
        /// A presenter of its own on the page's connection, as the host's save and text print use.
        /// </summary>
        private static FeaturePresenter Presenter(Form page, IConnection connection)
        {
            FeaturePresenter presenter = new FeaturePresenter();
            // The first Init argument is null, and errors go to a new ErrorDisplay of this
            // presenter's own.
            presenter.Init(null, new ErrorDisplay(), ((ECMPropertyPage)page).Kernel);
            // The model is bound to the same connection id, formatted invariantly, and to the
            // primary ECU of the connection's first system.
            presenter.InitModel(((ECMPropertyPage)page).Kernel, connection.ConnectionId.ToString(CultureInfo.InvariantCulture), connection.Systems[0].PrimaryECUId);
            // A new presenter is built on each call, so the text print in the second test reads
            // the log again instead of reusing the presenter that saved the CSV.
            return presenter;
        }

        [Fact]
        public void HostOpensThePageWhichShowsSelectsAndPrintsTheEcmsSystemCleaningLog()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(new[]
                {
                    new[] { "Log 1", "02:01:05", "2023-11-14 22:13:20", "85", "12" },
                    new[] { "Log 2", "26:00:00", "2024-04-05 19:34:38", "92", "8" },
                }, Rows(page, "gridSystemCleaning"));
                // The maximum-condition grid holds only the selected log, which is the first log
                // when the page opens.
                Assert.Equal(new[] { new[] { "Log 1", "310", "620", "540", "18" } }, Rows(page, "gridMaxCondition"));

                ((ComboBox)page.Controls.Find("cmbSelectLog", true).Single()).SelectedIndex = 1;
                // Setting SelectedIndex raises the combo box's change event, which reloads the
                // maximum conditions for Log 2.
                Assert.Equal(new[] { new[] { "Log 2", "295", "655", "575", "22" } }, Rows(page, "gridMaxCondition"));

                // The host's print: each log with its maximum conditions, to the VSPrinter stand-in's file.
                ((IECMPropertyPage)page).Print(false);
                string[] printed = File.ReadAllLines(Path.Combine(Path.GetTempPath(), "VSPrinter", "Aftertreatment History.txt"));
                Assert.Equal(5, printed.Length);
                // Each printed log line holds the five cleaning columns followed by the four
                // maximum-condition values, all tab-separated: nine fields in all.
                Assert.Equal("Log 2\t26:00:00\t2024-04-05 19:34:38\t92\t8\t295\t655\t575\t22", printed[4]);
                // No open ErrorDialog shows that the load, the selection and the print reported no
                // error.
                Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
            });
        }

        [Fact]
        public void SaveWritesOneCsvAndTheTextPrintReadsTheLogAgain()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // GetTempFileName creates an empty file. The finally block deletes it even when an
                // assertion fails.
                string csv = Path.GetTempFileName();
                try
                {
                    Presenter(page, connection).SaveLogDataIntoCsv(csv);
                    string[] lines = File.ReadAllLines(csv);
                    Assert.Equal(3, lines.Length);
                    // The CSV line for a log joins its cleaning row and its maximum-condition row
                    // with commas, in the same order as the print.
                    Assert.Equal("Log 1,02:01:05,2023-11-14 22:13:20,85,12,310,620,540,18", lines[1]);
                }
                finally
                {
                    File.Delete(csv);
                }

                // A third cleaning the ECM has logged since shows in the text print.
                device.DataManager.SetParameterValue(0x00960011, "3600", null);
                // Splitting with StringSplitOptions.None keeps empty entries, so the length check
                // counts every line break.
                string[] text = Presenter(page, connection).PopulateDataForTextPrint(((ECMPropertyPage)page).Kernel,
                    connection.ConnectionId.ToString(CultureInfo.InvariantCulture), connection.Systems[0].PrimaryECUId).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal(4, text.Length);
                // The value 3600 set on the device appears as 01:00:00 in hours:minutes:seconds,
                // on the line for the new third log.
                Assert.StartsWith("Log 3\t01:00:00", text[3]);
            });
        }

        [Fact]
        public void ALogThatCannotBeReadIsReportedOnceAndTurnsTheControlsOff()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                string cbf = Path.GetTempFileName();
                try
                {
                    // Copies the sample CBF from the repository, dropping every line that starts
                    // with "0x0096" (ordinal comparison), so the page's log parameters are missing
                    // from the device.
                    File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"))
                        .Where(line => !line.StartsWith("0x0096", StringComparison.Ordinal)));
                    // Loading the reduced file replaces the device's data. Refresh then makes the
                    // page read the log again and fail.
                    device.DataManager.LoadCbfFile(cbf);
                    ((Button)page.Controls.Find("btnRefresh", true).Single()).PerformClick();
                }
                finally
                {
                    File.Delete(cbf);
                }
                // Waits while pumping messages until the dialog appears, instead of checking right
                // after the click.
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<ErrorDialog>().Any()));
                ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
                // Exactly one message is expected, so the failure is reported once and not once
                // per grid.
                Assert.Equal(new[] { "The system cleaning log could not be read from the ECM (error 48000)." }, errors.Select(error => error.Controls["lblMessage"].Text));
                // The dialogs are closed because other tests assert that no ErrorDialog is left
                // open.
                errors.ToList().ForEach(error => error.Close());
                Assert.Empty(Rows(page, "gridSystemCleaning"));
                Assert.False(page.Controls.Find("btnPrint", true).Single().Enabled);
            });
        }
    }
}
