using System.Linq;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 152, the ether injection test (the part's presenter is left out; its model, page and
    /// presenter are written here), opened by the host example on a simulated ECM: the status area
    /// shows the status the ECM reports and the parameters the test follows, the host's Start and
    /// Stop run the test operation, and the ECM's conditions refuse or end the test.
    /// </summary>
    public class EtherInjectionTestTests
    {
        private const string ViewProgId = "Torlalor.EtherInjectionTestView.1";
        private const string ModelProgId = "Torlalor.EtherInjectionTestModel.1";
        private const string Operation = "ETHER_INJECTION_TEST";
        private const uint EngineSpeed = 16782467;
        private const string NotRunning = "The ether injection test is not running.";
        private const string Running = "The ether injection test is running.";

        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text.Replace("\r", "");
        }

        // The host's Start and Stop run the page's calls on the page's thread.
        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>The messages of the errors the page shows; the errors are closed.</summary>
        private static string[] CloseErrors()
        {
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichStartsAndStopsTheTestOnTheEcmAndFollowsIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(NotRunning + "\nECM Code: 2350101\nEngine Serial Number: 10123456\nEngine Run Time: 3600000 s\nEngine Distance: 152340 km", Status(page));

                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.StartsWith(Running + "\n", Status(page));
                Assert.True(IsTestActive(page));
                bool canExit;
                ((IECMTestPageOperation2)page).CanExitTest(out canExit);
                Assert.False(canExit);

                // The page follows the ECM while the test runs; a second Start sends nothing.
                device.DataManager.SetParameterValue(16789270, "152345", null);
                Assert.True(PumpUntil(() => Status(page).EndsWith("Engine Distance: 152345 km")), Status(page));
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.StartsWith(NotRunning + "\n", Status(page));
                Assert.False(IsTestActive(page));
            });
        }

        [Theory]
        [InlineData(EngineSpeed, "0", "The test stopped: the engine is not running. Start the engine, then start the test again.")]
        [InlineData(0x00120002u, "110", "The test stopped: the system temperature is too high for ether injection.")]
        [InlineData(0x01520002u, "1", "The test stopped: an active fault was detected. Repair the fault, then start the test again.")]
        [InlineData(EngineSpeed, "1800", "The test stopped: the engine speed is too high. Bring the engine to idle, then start the test again.")]
        public void TheEcmsConditionsEndTheRunningTestAndRefuseANewStart(uint condition, string value, string message)
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(condition, value, null);
                Assert.True(PumpUntil(() => !IsTestActive(page) && Status(page).StartsWith(message + "\n")), Status(page));

                Click(page, "Start");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
                Assert.StartsWith(message + "\n", Status(page));
            });
        }

        [Fact]
        public void WithoutTheEcmTheStartIsRefusedAndAStopLeavesTheTestRunningBothReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
                Assert.Equal(new[] { "FailedToReadTestStatusEnum (48001)" }, CloseErrors());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.True(IsTestActive(page));
                Assert.Contains("StopOperationFailed (15047)", CloseErrors());

                // Closing the page tries the stop once more.
                page.Close();
                Assert.Contains("StopOperationFailed (15047)", CloseErrors());
            });
        }
    }
}
