using System.Windows.Forms;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 046, the open loop mode lock-in (GTIS 4.5; the part holds its logic, the page is written
    /// here), opened by the host example on a simulated ECM: the page shows the engine operating
    /// mode the ECM reports, and Start and Stop run runLambdaOpenLoopMode (64) on it.
    /// </summary>
    public class OlmLockInTests
    {
        private const string ViewProgId = "Torlalor.OlmLockInView.1";
        private const string ModelProgId = "Torlalor.INSITE.OlmLockInGtis45Logic.1";
        private const string Operation = "RUN_LAMBDA_OPEN_LOOP_MODE";

        private static string Shown(Control page, string name)
        {
            return page.Controls.Find(name, true)[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(300);
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheOperatingModeAndLocksItInOpenLoopAndLetsItGo()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.True(PumpUntil(() => Shown(page, "lblOperatingModeValue") == "ClosedLoop"));

                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("1", device.DataManager.GetStringParameterValue(16804887));
                Assert.True(PumpUntil(() => Shown(page, "lblOperatingModeValue") == "OpenLoopLockedIn"));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("Open loop mode lock-in stopped.", Shown(page, "rtbStatus"));
                Assert.True(PumpUntil(() => Shown(page, "lblOperatingModeValue") == "ClosedLoop"));
            });
        }

        [Fact]
        public void AStopTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("Error: StopTestFailed", Shown(page, "rtbStatus"));
            });
        }
    }
}
