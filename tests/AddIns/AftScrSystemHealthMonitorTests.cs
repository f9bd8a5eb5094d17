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
    /// 047, the AFT SCR system health monitor: the page shows the monitor's status and the SCR
    /// values of the simulated ECM, follows them, and its Reset runs the monitor's reset on it.
    /// </summary>
    public class AftScrSystemHealthMonitorTests
    {
        private const string ViewProgId = "Torlalor.AFTSCRSystemHealthMonitorView.1";

        private const string ModelProgId = "Torlalor.AFTSCRSystemHealthMonitorModel.1";

        private const string ResetOperation = "AFT_SCR_SYSTEM_HEALTH_MONITOR_RESET";

        [Fact]
        public void PageShowsTheMonitorOfTheEcmAndResetsIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal("Aftertreatment SCR Conversion Efficiency", Convert.ToString(grid[1, 1]));
                Assert.Equal("97", Convert.ToString(grid[1, 2]));
                Assert.Equal("%", Convert.ToString(grid[1, 3]));
                Assert.Equal("Aftertreatment Outlet NOx Corrected", Convert.ToString(grid[3, 1]));
                Assert.Equal("ppm", Convert.ToString(grid[3, 3]));
                Assert.NotNull(Find(page, "Complete - Pass"));

                // The monitor follows the ECM.
                device.DataManager.SetParameterValue(16820175, "40", null);
                for (int wait = 0; wait < 50 && Convert.ToString(grid[3, 2]) != "40"; wait++)
                {
                    Pump(100);
                }
                Assert.Equal("40", Convert.ToString(grid[3, 2]));

                Answer("Yes");
                ((Button)Find(page, "Reset")).PerformClick();
                Pump(500);
                // The reset takes no input, and the simulator's request table records no control
                // request without one: the ECM's status shows that it ran.
                Assert.Equal("0", device.DataManager.GetStringParameterValue(4702));
                Assert.NotNull(Find(page, "Not Complete"));
                Assert.True(Find(page, "Reset").Enabled);
            });
        }

        [Fact]
        public void ResetIsSentOnlyWhenConfirmedAndARefusalIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Answer("No");
                ((Button)Find(page, "Reset")).PerformClick();
                Pump(500);
                Assert.Equal("1", device.DataManager.GetStringParameterValue(4702));
                Assert.NotNull(Find(page, "Complete - Pass"));

                // An ECM that does not know the reset refuses it: the page says so.
                string cbf = Path.GetTempFileName();
                try
                {
                    File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf")).Where(line => !line.StartsWith("OPERATION;" + ResetOperation + ";", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                    Answer("Yes");
                    ((Button)Find(page, "Reset")).PerformClick();
                    Pump(500);
                    Form error = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "ErrorDialog");
                    Assert.NotNull(error);
                    Assert.Contains(error.Controls.Cast<Control>(), control => control.Text.StartsWith("The ECM did not reset the SCR system health monitor", StringComparison.Ordinal));
                    error.Close();
                    Assert.NotNull(Find(page, "The monitor was not reset."));
                    Assert.True(Find(page, "Reset").Enabled);
                }
                finally
                {
                    File.Delete(cbf);
                }
            });
        }
    }
}
