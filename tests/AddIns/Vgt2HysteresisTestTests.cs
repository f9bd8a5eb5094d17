using System.Linq;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 019, the VGT2 hysteresis test (JALNOTEC, contract only: its model, view and presenter are
    /// written here), opened by the host example on a simulated ECM: the page shows the status the
    /// ECM reports with the monitored parameters, and the host's Start and Stop run the test
    /// operation on it.
    /// </summary>
    public class Vgt2HysteresisTestTests
    {
        private const string ViewProgId = "Torlalor.VGT2HysteresisTestView.1";
        private const string ModelProgId = "Torlalor.VGT2HysteresisTestModel.1";
        private const string Operation = "VGT2_HYSTERESIS_TEST";
        private const uint TestState = 0x00190003;
        private const uint EngineSpeed = 16782467;
        private const string Monitors = "\nEngine Speed: {0} rpm\nVGT2 Actuator Position Commanded: {1} %\nVGT2 Actuator Position Measured: {2} %";

        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text.Replace("\r", "");
        }

        private static string Shown(string status, int engineSpeed, int commanded, int measured)
        {
            return status + string.Format(Monitors, engineSpeed, commanded, measured);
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

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmStatusAndMonitorsAndStartsAndStopsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(Shown("Inactive", 800, 0, 0), Status(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
                Assert.True(PumpUntil(() => Status(page) == Shown("Active", 0, 60, 58)), Status(page));
                bool canExit;
                ((IECMTestPageOperation2)page).CanExitTest(out canExit);
                Assert.False(canExit);

                // A second Start sends nothing to the running test.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => Status(page) == Shown("Inactive", 0, 0, 0)), Status(page));
                Assert.False(IsTestActive(page));

                // Started again, the test is stopped when the page closes.
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                page.Close();
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(TestState));
            });
        }

        [Fact]
        public void AStatusOtherThanActiveEndsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the engine running the ECM refuses the test.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => Status(page).StartsWith("Test prohibited: engine speed detected.")), Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(TestState, "2", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.True(PumpUntil(() => Status(page).StartsWith("Test Passed\n")), Status(page));

                // A status the test does not name reads as an error.
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(TestState, "12", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.True(PumpUntil(() => Status(page).StartsWith("Test Error\n")), Status(page));
            });
        }

        [Fact]
        public void AStartOrStopTheEcmDoesNotTakeIsReported()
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

                // Closing the page tries the stop once more.
                page.Close();
                Assert.Contains("StopOperationFailed (15047)", CloseErrors());
            });
            Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
        }
    }
}
