using System.Windows.Forms;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 077, the SNAPLDR host-menu add-in (contract only: its model, view and presenter are written
    /// here), opened by the host example on a simulated ECM: on the ECM's connection it asks, then
    /// shows the display values read from the ECM.
    /// </summary>
    public class SnapLdrTests
    {
        private const string ViewProgId = "Torlalor.SNAPLDRView.1";
        private const string ModelProgId = "Torlalor.SNAPLDRModel.1";
        private const string Waiting = "Waiting for an ECM connection.";

        // The host opens its connection before the page: the page follows the next one.
        private static void Reconnect(IConnection connection, string answer)
        {
            connection.Disconnect(true);
            Answer(answer);
            ((ISystemConnector)connection).Connect(new SimulatorConnectionConfiguration());
        }

        [Fact]
        public void OnAnEcmConnectionThePageAsksThenShowsTheValuesReadFromTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.True(Find(page, Waiting).Visible);

                Reconnect(connection, "OK");
                Assert.True(PumpUntil(() => Find(page, Waiting) == null || !Find(page, Waiting).Visible));
                Control values = page.Controls["lblValues"];
                Assert.Equal("Engine Speed: 800.000 rpm\nCoolant Temperature: 85 °C\n", values.Text.Replace("\r", ""));
                // The sample ECM's detect type is not 135: the add-in keeps the connection.
                Assert.True(connection.IsConnected);

                connection.Disconnect(true);
                Assert.False(values.Enabled);
            });
        }

        [Fact]
        public void ALaterConnectionIsReadOnThatConnection()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Reconnect(connection, "OK");
                device.DataManager.SetParameterValue(0x00120001, "1200", null);
                Reconnect(connection, "OK");
                Assert.StartsWith("Engine Speed: 1200.000 rpm", page.Controls["lblValues"].Text);
            });
        }

        [Fact]
        public void APopUpTurnedDownShowsNoPage()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Reconnect(connection, "Cancel");
                Pump(500);
                Assert.True(Find(page, Waiting).Visible);
                Assert.False(page.Controls["lblValues"].Visible);
            });
        }
    }
}
