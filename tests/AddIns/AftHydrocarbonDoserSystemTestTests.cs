using System.Linq;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 144, the aftertreatment hydrocarbon doser system test (contract only: its model, view and
    /// presenter are written here), opened by the host example on a simulated ECM: the page shows
    /// the test status the ECM reports, and the host's Start and Stop run the test operation on it.
    /// </summary>
    public class AftHydrocarbonDoserSystemTestTests
    {
        private const string ViewProgId = "Torlalor.AftHydrocarbonDoserSysTestView.1";
        private const string ModelProgId = "Torlalor.AftHydrocarbonDoserSysTestModel.1";
        private const string Operation = "AFT_HYDROCARBON_DOSER_SYSTEM_TEST";
        private const uint TestStatus = 0x01440001;
        private const uint EngineSpeed = 0x00120001;

        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text.Replace("\r", "");
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(300);
        }

        /// <summary>
        /// Pumps the page's messages until the page shows the status (the status is followed once
        /// a second), at most five seconds.
        /// </summary>
        private static string AwaitStatus(Form page, string status)
        {
            for (int waited = 0; waited < 5000 && Status(page) != status; waited += 100)
            {
                Pump(100);
            }

            return Status(page);
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmStatusAndStartsAndStopsTheTestOnIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal("The test is not running.", Status(page));

                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The test is active.", AwaitStatus(page, "The test is active."));
                Assert.True(IsTestActive(page));
                bool canExit;
                ((IECMTestPageOperation2)page).CanExitTest(out canExit);
                Assert.False(canExit);

                // A second Start sends nothing to the running test.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("The test is not running.\nThe test has stopped.", Status(page));
                Assert.False(IsTestActive(page));
                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void AStatusOtherThanActiveEndsTheTestWithTheEcmsResultOrReason()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                AwaitStatus(page, "The test is active.");
                device.DataManager.SetParameterValue(TestStatus, "3", null);
                Assert.Equal("The test passed.\nThe test has stopped.", AwaitStatus(page, "The test passed.\nThe test has stopped."));
                Assert.False(IsTestActive(page));

                // Started with the engine off, the ECM refuses the test.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("The test cannot run: the engine is not running.\nThe test has stopped.",
                    AwaitStatus(page, "The test cannot run: the engine is not running.\nThe test has stopped."));
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void WithoutTheEcmAStartIsRefusedAndAStopLeavesTheTestRunningBothReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("The test status is not known.", Status(page));
                Assert.False(IsTestActive(page));
                Assert.Equal("FailedToReadTestStatusEnum (48001)", CloseError());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                AwaitStatus(page, "The test is active.");
                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.True(IsTestActive(page));
                Assert.Equal("StopOperationFailed (15047)", CloseError());
            });
            Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
        }

        /// <summary>
        /// The message of the one error the page shows; the error is closed.
        /// </summary>
        private static string CloseError()
        {
            ErrorDialog error = Application.OpenForms.OfType<ErrorDialog>().Single();
            string message = error.Controls["lblMessage"].Text;
            error.Close();
            return message;
        }
    }
}
