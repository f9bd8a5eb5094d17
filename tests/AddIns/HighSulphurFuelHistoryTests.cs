using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Nemesis;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.HighSulphurFuelHistory;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 087, the high sulphur fuel history (contract only: its model, view and presenter are
    /// written here), opened by the host example on a simulated ECM: the totals grid follows the
    /// ECM's engine-lifetime totals, the events grid shows its AFT high-sulphur-fuel event log,
    /// and the tool and text print data read both.
    /// </summary>
    public class HighSulphurFuelHistoryTests
    {
        private const string ViewProgId = "Torlalor.HighSulphurFuelHistoryView.1";
        private const string ModelProgId = "Torlalor.HighSulphurFuelHistoryModel.1";

        private static string[][] Rows(Form page, string grid)
        {
            C1FlexGrid flexGrid = (C1FlexGrid)page.Controls.Find(grid, true).Single();
            return Enumerable.Range(1, flexGrid.Rows.Count - 1)
                .Select(row => Enumerable.Range(0, 3).Select(col => Convert.ToString(flexGrid[row, col])).ToArray()).ToArray();
        }

        /// <summary>
        /// The text print data of the ECM on the page's connection, read by a presenter of its own.
        /// </summary>
        private static string TextPrint(Form page, IConnection connection)
        {
            FeaturesPresenter presenter = new FeaturesPresenter();
            presenter.Init(null, new ErrorDisplay(), ((ECMPropertyPage)page).Kernel);
            return presenter.PopulateDataForTextPrint(((ECMPropertyPage)page).Kernel,
                connection.ConnectionId.ToString(CultureInfo.InvariantCulture), connection.Systems[0].PrimaryECUId);
        }

        /// <summary>
        /// The sample ECM without the lines that start with the prefix, loaded into the device.
        /// </summary>
        private static void LoadSampleWithout(ProtocolSimDevice device, string prefix)
        {
            string cbf = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"))
                    .Where(line => !line.StartsWith(prefix, StringComparison.Ordinal)));
                device.DataManager.LoadCbfFile(cbf);
            }
            finally
            {
                File.Delete(cbf);
            }
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheTotalsAndEventsAndPrintsThem()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(new[]
                {
                    new[] { "Occurrence 1", "2023-11-14 22:13:20", "1250.0" },
                    new[] { "Occurrence 2", "2024-03-09 16:00:00", "1300.0" },
                }, Rows(page, "gridEventInfo"));

                // The totals follow the ECM through the monitors.
                Assert.True(PumpUntil(() => Rows(page, "gridEngineLifetime").Length == 2 && Rows(page, "gridEngineLifetime")[0][1] == "42"));
                device.DataManager.SetParameterValue(0x00870101, "43", null);
                Assert.True(PumpUntil(() => Rows(page, "gridEngineLifetime")[0][1] == "43"));
                Assert.Equal(new[] { "Total Engine Hours on High Sulphur Fuel", "43", "h" }, Rows(page, "gridEngineLifetime")[0]);
                Assert.Equal("Total High Sulphur Fuel Events", Rows(page, "gridEngineLifetime")[1][0]);

                // The text print reads the ECM again: an event logged since shows.
                device.DataManager.SetParameterValue(0x00870005, "1720000000", null);
                device.DataManager.SetParameterValue(0x00870006, "4860000", null);
                string[] text = TextPrint(page, connection).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal("Total Engine Hours on High Sulphur Fuel\t43\th", text[2]);
                Assert.Equal(new[]
                {
                    "AFT High Sulphur Fuel Events",
                    "Occurrence\tECM Real Time (UTC)\tEngine Hours (h)",
                    "Occurrence 1\t2023-11-14 22:13:20\t1250.0",
                    "Occurrence 2\t2024-03-09 16:00:00\t1300.0",
                    "Occurrence 3\t2024-07-03 09:46:40\t1350.0",
                }, text.Skip(4));
                Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
            });
        }

        [Fact]
        public void ACalibrationWithoutTheTotalsOrALogThatCannotBeReadIsTold()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Without the event log: no events, the failure reported once.
                LoadSampleWithout(device, "0x0087000");
                string[] text = TextPrint(page, connection).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal("No events", text.Last());
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<ErrorDialog>().Any()));
                ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
                Assert.Equal(new[] { "The high sulphur fuel history could not be read from the ECM (error 48000)." }, errors.Select(error => error.Controls["lblMessage"].Text));
                errors.ToList().ForEach(error => error.Close());

                // Without the totals: the calibration does not hold the history.
                LoadSampleWithout(device, "0x00870");
                Assert.Equal("The ECM's calibration does not hold the high sulphur fuel history.", TextPrint(page, connection));
            });
        }
    }
}
