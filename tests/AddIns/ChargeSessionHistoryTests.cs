/*
 * Checks the charge session history page, opened by OnPage on the simulated ECM. The grid is read
 * row by row as strings, and the page's IPrintImageEx print is written into a VSPrinter whose text
 * is split into lines. New FeaturesPresenter objects, given the page's kernel, the connection id
 * and the primary ECU, produce tool and text print data that read the ECM again on each call. When
 * the log cannot be read, a page opened then comes up disabled and tool print data is null; after
 * a lost connection, text print data is null.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using C1.Win.C1FlexGrid;
using PRINTEDIMAGESAPILib;
using Torlalor.INSITE.ChargeSessionHistory;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using VSPrinter8Lib;
using Xunit;
using static Torlalor.Tests.AddInHostTests;
using Host = Torlalor.AddInHost.AddInHost;

namespace Torlalor.Tests
{
    /// <summary>
    /// 025, the charge session history: the page shows the simulated ECM's charge session log in
    /// its grid and prints it; the presenter gives the log as text and tool print data.
    /// </summary>
    public class ChargeSessionHistoryTests
    {
        private const string ViewProgId = "Torlalor.ChargeSessionHistoryView.1";

        private const string ModelProgId = "Torlalor.ChargeSessionHistoryModel.1";

        private static string[] Row(C1FlexGrid grid, int row)
        {
            return Enumerable.Range(0, grid.Cols.Count).Select(col => Convert.ToString(grid[row, col])).ToArray();
        }

        /// <summary>
        /// Invariant culture keeps the id string the same under any current culture, which matters
        /// because the id is passed to the kernel as text.
        /// </summary>
        private static string Id(IConnection connection)
        {
            return connection.ConnectionId.ToString(CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ThePageShowsTheEcmsChargeSessionLogAndPrintsIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new[] { "Charge Session", "Session Date (UTC)", "Start SOC (%)", "End SOC (%)", "Energy (kWh)" }, Row(grid, 0));
                Assert.Equal(new[] { "101", "2026-11-02 07:30", "22", "80", "46" }, Row(grid, 1));
                Assert.Equal(new[] { "103", "2026-11-09 06:10", "18", "64", "39" }, Row(grid, 3));
                // The header row plus three session rows, so the data rows are 1 to 3.
                Assert.Equal(4, grid.Rows.Count);
                Assert.NotNull(Find(page, "Charge Session History"));

                var printer = new VSPrinter();
                // StartDoc is called before the page prints into the printer; the printer's text
                // is then split on new lines.
                printer.StartDoc();
                ((IPrintImageEx)page).Print(((ECMPropertyPage)page).Kernel, Id(connection), connection.Systems[0].PrimaryECUId, printer, 0);
                string[] lines = printer.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal("^1500;Charge Session History", lines[0]);
                Assert.Contains("102;^1350;<600;2026-11-04 18:45359551", lines);
            });
        }

        [Fact]
        public void TheLogIsGivenAsToolAndTextPrintData()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                object kernel = ((ECMPropertyPage)page).Kernel;
                int ecu = connection.Systems[0].PrimaryECUId;
                var lines = new FeaturesPresenter().PopulateDataForToolPrint(kernel, Id(connection), ecu);
                // Four lines, as in the grid; the session 102 record is at index 2, with
                // tab-separated fields.
                Assert.Equal(4, lines.Count);
                Assert.Equal("102\t2026-11-04 18:45\t35\t95\t51", lines[2]);

                // A record the ECM changes is printed as it is now.
                device.DataManager.SetParameterValue(0x0025000A, "60", null);
                // A new presenter's text print shows 60 where the tool print had 51, because the
                // record is read from the ECM again.
                string text = new FeaturesPresenter().PopulateDataForTextPrint(kernel, Id(connection), ecu);
                Assert.StartsWith("Charge Session History" + Environment.NewLine + "Charge Session\tSession Date (UTC)", text);
                Assert.Contains("102\t2026-11-04 18:45\t35\t95\t60", text);
            });
        }

        [Fact]
        public void ALogThatCannotBeReadDisablesThePageAndGivesNoPrintData()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                object kernel = ((ECMPropertyPage)page).Kernel;
                int ecu = connection.Systems[0].PrimaryECUId;
                Assert.True(page.Enabled);

                // An ECM that keeps no log.
                string sample = Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf");
                string cbf = Path.GetTempFileName();
                try
                {
                    // Drops every CBF line that starts with 0x0025, so the ECM holds no charge
                    // session log.
                    File.WriteAllLines(cbf, File.ReadAllLines(sample).Where(line => !line.StartsWith("0x0025", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                    // A second page, opened after the trimmed CBF is loaded, comes up disabled;
                    // the first page opened with the full sample and is not checked again here.
                    var second = Host.Open((IECMServices)kernel, connection, ViewProgId, ModelProgId, new ErrorDisplay());
                    try
                    {
                        Assert.False(second.Enabled);
                    }
                    finally
                    {
                        second.Close();
                    }
                    // Tool print data is null, not an empty list, when the log cannot be read.
                    Assert.Null(new FeaturesPresenter().PopulateDataForToolPrint(kernel, Id(connection), ecu));
                }
                finally
                {
                    File.Delete(cbf);
                }

                // A lost connection.
                device.DataManager.LoadCbfFile(sample);
                Assert.NotNull(new FeaturesPresenter().PopulateDataForTextPrint(kernel, Id(connection), ecu));
                connection.Disconnect(true);
                // After Disconnect(true), text print data is null.
                Assert.Null(new FeaturesPresenter().PopulateDataForTextPrint(kernel, Id(connection), ecu));
            });
        }
    }
}
