using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 153, the stop/start active inhibits monitor: the page shows the monitored parameters, the
    /// active inhibit reasons and the external devices' inhibit log of the simulated ECM, and the
    /// monitored values follow the ECM.
    /// </summary>
    public class StopStartActiveInhibitsTests
    {
        private const string ViewProgId = "Torlalor.StopStartActiveInhibitsView.1";
        private const string ModelProgId = "Torlalor.FeatureModel.1";

        private static string[][] Rows(Form page, string grid)
        {
            return ((DataGridView)page.Controls.Find(grid, true).Single()).Rows.Cast<DataGridViewRow>()
                .Select(row => row.Cells.Cast<DataGridViewCell>().Select(cell => Convert.ToString(cell.Value).Trim()).ToArray()).ToArray();
        }

        [Fact]
        public void PageShowsTheEcmsMonitorsInhibitsAndExternalDeviceLogAndFollowsTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(new[] { "Battery State of Charge", "64 %" }, Rows(page, "monitorGrid")[1]);
                Assert.Equal(new[] { "Engine Temperature Inhibit", "1" }, Rows(page, "inhibitsGrid")[0]);
                Assert.Equal(new[] { new[] { "4", "7" }, new[] { "9", "2" } }, Rows(page, "externalGrid"));

                device.DataManager.SetParameterValue(0x01530101, "37", null);
                Assert.True(PumpUntil(() => Rows(page, "monitorGrid")[0][1].StartsWith("37", StringComparison.Ordinal)), string.Join("|", Rows(page, "monitorGrid")[0]));
            });
        }
    }
}
