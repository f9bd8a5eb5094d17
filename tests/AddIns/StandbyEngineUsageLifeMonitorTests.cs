using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.StandbyEngineUsageLifeMonitor;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 048, the standby engine usage life monitor (presenter only: its model and view are written
    /// here), opened by the host example on a simulated ECM: the grid shows the monitoring state,
    /// the fault source snapshot, the total faults and the incidents of the ECM's log.
    /// </summary>
    public class StandbyEngineUsageLifeMonitorTests
    {
        private const string ViewProgId = "Torlalor.StandbyEngineUsageLifeMonitorView.1";
        private const string ModelProgId = "Torlalor.StandbyEngineUsageLifeMonitorModel.1";

        private static string Value(Form page, int row)
        {
            return Convert.ToString(((C1FlexGrid)page.Controls.Find("grid", true).Single())[row, 1]);
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmsStandbyEngineUsage()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.True(PumpUntil(() => Value(page, 3) == "1"));
                Assert.Equal("17", Value(page, 5));
                Assert.Equal("2", Value(page, 14));
                Assert.Equal("2023-11-14 22:13:20", Value(page, 10));
                Assert.Equal("2024-03-09 16:00:00", Value(page, 11));
                Assert.Equal("1050.0", Value(page, 6));
                Assert.Equal("--", Value(page, 12));
                Assert.Contains("read from the ECM", page.Controls.Find("lblStatus", true).Single().Text);
                // The print lines name the values as the metadata does.
                var presenter = (ISpecial_FeaturesPresenter)page.GetType().GetField("presenter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                Assert.Contains("Total Faults: 2", presenter.GetSpecialFeatureDataForTextPrint(null, null, 0));
            });
        }
    }
}
