using System.Linq;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 011, the JALNOTEC exhaust throttle service hysteresis test (contract only: its model, view
    /// and presenter are written here), opened by the host example on a simulated ECM: the page
    /// shows the status the ECM reports and the exhaust throttle position, and the host's Start
    /// and Stop run the test operation.
    /// </summary>
    public class ExhaustThrottleHysteresisTestTests
    {
        private const string ViewProgId = "Torlalor.ExhaustThrottleHysteresisTestView.1";
        private const string ModelProgId = "Torlalor.ExhaustThrottleHysteresisTestModel.1";
        private const string Operation = "EXHAUST_THROTTLE_SERVICE_HYSTERESIS_TEST";
        private const uint TestStatus = 0x00110001;
        private const uint ThrottlePosition = 0x00110003;
        private const uint EngineSpeed = 0x00120001;
        private const string NotRunning = "The test is not running.";

        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text.Replace("\r", "");
        }

        // The host's Start and Stop run the page's calls on the page's thread: what they send and
        // show is there when the click returns.
        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        [Fact]
        public void HostOpensThePageWhichRunsTheTestOnTheEcmAndStopsIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(NotRunning + "\nExhaust Throttle Position: 12 %", Status(page));

                // The engine runs: the ECM prohibits the test, which ends at once.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.StartsWith("The test cannot run: engine speed was detected.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("Test active\nExhaust Throttle Position: 12 %", Status(page));
                Assert.True(IsTestActive(page));
                bool canExit;
                ((IECMTestPageOperation2)page).CanExitTest(out canExit);
                Assert.False(canExit);

                // The page follows the throttle; a second Start sends nothing.
                device.DataManager.SetParameterValue(ThrottlePosition, "40", null);
                Assert.True(PumpUntil(() => Status(page).EndsWith("Exhaust Throttle Position: 40 %")), Status(page));
                Click(page, "Start");
                Assert.Equal(2, ControlRequests(device, Operation));

                Click(page, "Stop");
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.StartsWith(NotRunning + "\n", Status(page));
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void TheEcmsResultEndsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(TestStatus, "2", null);
                Assert.True(PumpUntil(() => Status(page).StartsWith("Test passed\n")), Status(page));
                Assert.False(IsTestActive(page));

                // The ended test follows the ECM no more; Stop sends nothing.
                device.DataManager.SetParameterValue(TestStatus, "4", null);
                Click(page, "Stop");
                Pump(1500);
                Assert.StartsWith("Test passed\n", Status(page));
                Assert.Equal(1, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void WithoutTheEcmAStartFailsAndAStopLeavesTheTestRunningBothReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
                Assert.Equal(new[] { "StartOperationFailed (0)" }, CloseErrors());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.True(IsTestActive(page));
                Assert.Contains("StopOperationFailed (15047)", CloseErrors());
            });
            Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
        }

        /// <summary>
        /// The messages of the errors the page shows; they are closed.
        /// </summary>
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
    }
}
