using System.Linq;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.VGTHysteresisTest;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 132, the VGT hysteresis test page: it shows the status the simulated ECM reports, the host's
    /// Start runs the test operation (75) on it and Stop stops it; a prohibiting status the ECM
    /// reports ends the test and refuses the next start, a result ends it, and the shell's
    /// engine-stopped event stops it and disables the page.
    /// </summary>
    public class VgtHysteresisTestTests
    {
        private const string ViewProgId = "Torlalor.VGTHysteresisTestPage";
        private const string ModelProgId = "Torlalor.VGTHysteresisTestModel.1";
        private const string Operation = "VGT_HYSTERESIS_TEST";
        private const string Inactive = "Inactive: press Start to run the VGT hysteresis test.";
        private const string Active = "Active: the VGT hysteresis test is running.";
        private const string NotEnabled = "The ECM does not enable the VGT hysteresis test: it cannot be run.";
        private const uint TestStatus = 16824380;
        private const uint EngineSpeed = 16782467;

        private static string Status(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => (control as RichTextBox)?.Text ?? Status(control)).FirstOrDefault(found => found != null);
        }

        private static void Press(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(300);
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        [Fact]
        public void PageShowsTheEcmStatusAndTheHostsStartAndStopRunTheTestOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(Inactive, Status(page));
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);

                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("1", device.DataManager.GetStringParameterValue(TestStatus));
                Assert.Equal(Active, Status(page));
                Assert.True(IsTestActive(page));

                // A running test is not started again.
                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));

                Press(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(TestStatus));
                Assert.Equal(Inactive, Status(page));
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void TheEcmsStatusEndsOrRefusesTheTestAndTheEngineStoppingDisablesThePage()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the engine running the ECM reports engine speed detected, which ends the
                // test and refuses the next start.
                Press(page, "Start");
                Assert.True(PumpUntil(() => Status(page).StartsWith("Prohibited: engine speed detected.")));
                Assert.False(IsTestActive(page));
                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));

                // A result the ECM reports ends a running test.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                device.DataManager.SetParameterValue(TestStatus, "0", null);
                Press(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(TestStatus, "2", null);
                Assert.True(PumpUntil(() => Status(page) == "Test passed."));
                Assert.False(IsTestActive(page));

                // The engine stopping stops a running test; the page takes no more starts.
                Press(page, "Start");
                Assert.Equal(3, ControlRequests(device, Operation));
                new EventPublisher().Publish(new TestEventArgs(EventIDs.EngineStopped), EventIDs.EngineStopped);
                Assert.True(PumpUntil(() => Status(page) == NotEnabled));
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(TestStatus));
                Press(page, "Start");
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.Equal(NotEnabled, Status(page));
            });
        }
    }
}
