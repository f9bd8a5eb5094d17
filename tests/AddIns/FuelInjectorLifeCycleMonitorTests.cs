/*
 * Opens the fuel injector life cycle monitor page through the host and checks what it shows and
 * does against the simulated ECM. The first test reads the page's grid, where column 0 holds a
 * value, column 1 its unit and column 2 its description, and checks how the page's check box and
 * the ECM's data acquisition rate interact. The second test loads cut-down calibration files into
 * the simulator and reopens the page on a new kernel each time. It expects each calibration
 * problem to appear in exactly one error dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using static Torlalor.Tests.AddInHostTests;
using ConnectionType = Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionType;
using Host = Torlalor.AddInHost.AddInHost;

namespace Torlalor.Tests
{
    /// <summary>
    /// 082, the fuel injector life cycle monitor: the page shows module 30's information read from
    /// the simulated ECM as one group, sets the ECM's data acquisition rate, and reports a
    /// calibration that lacks parameters or gives none.
    /// </summary>
    public class FuelInjectorLifeCycleMonitorTests
    {
        private const string ViewProgId = "Torlalor.FuelInjectorLifeCycleMonitorView.1";

        private const string ModelProgId = "Torlalor.FuelInjectorLifeCycleMonitorModel.1";

        /// <summary>
        /// Parameter of the simulated ECM that the page writes its data acquisition rate to; the
        /// tests read and set it through the device's data manager.
        /// </summary>
        private const int DAQRate = 0x00820001;

        [Fact]
        public void PageShowsTheInjectorLifeOfTheEcmAndSetsItsDataAcquisitionRate()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // The grid fills only after the ECM has been read, so messages are pumped until
                // the first value row shows its runtime rather than read at once.
                Assert.True(PumpUntil(() => Convert.ToString(grid[1, 0]) == "6240"));
                Assert.Equal("h", Convert.ToString(grid[1, 1]));
                Assert.Equal("Engine Hours Since Fuel Injectors Fitted", Convert.ToString(grid[1, 2]));
                // Row 4 holds a percentage, and the row after it has an empty unit, which shows
                // that units are read row by row.
                Assert.Equal("69", Convert.ToString(grid[4, 0]));
                Assert.Equal("%", Convert.ToString(grid[4, 1]));
                // Row 4 of the page separates the sections; the injectors' cycles have no unit.
                Assert.Equal("", Convert.ToString(grid[5, 0]));
                Assert.Equal("398", Convert.ToString(grid[9, 0]));
                Assert.Equal("Fuel Injector 4 Life Cycles (millions)", Convert.ToString(grid[9, 2]));
                Assert.Equal("1300", Convert.ToString(grid[11, 0]));
                Assert.True(page.Controls[0].Enabled);
                // The page's first control is its panel; one of its children carries the help
                // text, which starts with the title and a newline.
                Assert.Contains(page.Controls[0].Controls.Cast<Control>(), control => control.Text.StartsWith("Fuel Injector Life Cycle Monitor\nThe ECM counts", StringComparison.Ordinal));

                // Opening the page set the ECM's rate to 200 Hz and holds it since.
                Assert.Equal("200", device.DataManager.GetStringParameterValue(DAQRate));
                // The panel holds exactly one check box, which Single enforces; the asserts below
                // set the simulator's rate to 50 before each click.
                var hold = (CheckBox)page.Controls[0].Controls.Cast<Control>().Single(control => control is CheckBox);
                device.DataManager.SetParameterValue(DAQRate, "50", null);
                hold.Checked = false;
                // Clearing the check box brings the ECM back to 200 even though it was just set to
                // 50.
                Assert.Equal("200", device.DataManager.GetStringParameterValue(DAQRate));
                device.DataManager.SetParameterValue(DAQRate, "50", null);
                hold.Checked = true;
                // Ticking the check box leaves the 50 set beforehand in place on the ECM.
                Assert.Equal("50", device.DataManager.GetStringParameterValue(DAQRate));
            });
        }

        [Fact]
        public void ACalibrationLackingParametersOrGivingNoneIsReportedOnce()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // GetTempFileName creates an empty file, which is filled below with the edited
                // calibration and deleted in the finally block.
                string cbf = Path.GetTempFileName();
                try
                {
                    string[] sample = File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"));
                    // Drops the one calibration line for this parameter, so the limit row at row
                    // 11 is left without a value.
                    File.WriteAllLines(cbf, sample.Where(line => !line.StartsWith("0x00821E09;", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                    // The page already open was read from the full calibration, so the cut-down
                    // file is checked on a freshly opened page.
                    OpenAgain(lacking =>
                    {
                        C1FlexGrid grid = FindGrid(lacking);
                        Assert.True(PumpUntil(() => Convert.ToString(grid[1, 0]) == "6240"));
                        Assert.Equal("", Convert.ToString(grid[11, 0]));
                        Assert.Equal("Fuel Injector Life Cycle Limit (millions)", Convert.ToString(grid[11, 2]));
                        // One dialog naming the missing parameter is expected; ErrorTexts closes
                        // it, so the next check sees only new dialogs.
                        Assert.Equal(new[] { "Calibration Lacking Parameters: The calibration lacks these parameters: Fuel Injector Life Cycle Limit (millions)." }, ErrorTexts());
                    });

                    // Drops every line with this wider prefix, which leaves the ECM with none of
                    // the values the page reads.
                    File.WriteAllLines(cbf, sample.Where(line => !line.StartsWith("0x00821E", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                    OpenAgain(none =>
                    {
                        // The panel is enabled only once loading has ended, so the empty grid is
                        // checked after that point and not before the read.
                        Assert.True(PumpUntil(() => none.Controls[0].Enabled));
                        Assert.Equal("", Convert.ToString(FindGrid(none)[1, 0]));
                        Assert.Equal(new[] { "No Data: The ECM gave none of the information of module 30." }, ErrorTexts());
                    });
                }
                finally
                {
                    File.Delete(cbf);
                }
            });
        }

        /// <summary>
        /// Opens the page once more, on a new kernel's connection to the ECM as it is now; the
        /// page is closed and the connection dropped afterwards.
        /// </summary>
        private static void OpenAgain(Action<Form> test)
        {
            ECMServices kernel = Host.CreateKernel(UpdateManagerTests.RepositoryRoot());
            IConnection connection = kernel.Connections.Add(ConnectionType.Simulator, true);
            ((ISystemConnector)connection).Connect(new SimulatorConnectionConfiguration());
            Form page = Host.Open(kernel, connection, ViewProgId, ModelProgId, new ErrorDisplay());
            try
            {
                test(page);
            }
            finally
            {
                page.Close();
                // The page is closed before the connection is dropped, and both happen even when
                // an assert inside the test throws.
                connection.Disconnect(true);
            }
        }

        /// <summary>
        /// The texts of the error dialogs open, which are closed.
        /// </summary>
        private static string[] ErrorTexts()
        {
            // Dialogs are matched by type name rather than by type.
            Form[] dialogs = Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name == "ErrorDialog").ToArray();
            // Only the controls whose text contains ": " are kept, which picks out the
            // title-and-message line from the dialog's buttons and labels.
            string[] texts = dialogs.Select(dialog => string.Join("", dialog.Controls.Cast<Control>().Select(control => control.Text).Where(text => text.Contains(": ")))).ToArray();
            // Closing the dialogs after reading them keeps a later call from counting them again.
            foreach (Form dialog in dialogs)
            {
                dialog.Close();
            }
            return texts;
        }
    }
}
