/*
 * Each test opens the external throttle actuator page through OnPage on a simulated ECM, plays the
 * ECM by setting parameters on the simulated device, and presses the host's Start and Stop. It
 * then checks three things: the status label text, IsTestActive, and how many control requests of
 * the operation reached the device. Start picks the mode in the page's Inputs combo before
 * clicking, so the chosen mode travels with the operation. Pumping after each start gives the page
 * time to show the result before anything is checked.
 */
using System.Linq;
using System.Windows.Forms;
using ECMTESTAPILib;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 072, the external throttle actuator install/calibrate test (the part held the presenter:
    /// its model and view are written here), opened by the host example on a simulated ECM: the
    /// page shows the status the ECM reports, and the host's Start and Stop run the test's
    /// operation in the mode chosen on the page.
    /// </summary>
    public class ExtThrottleActuatorTestTests
    {
        private const string ViewProgId = "Torlalor.ExtThrottleActuatorInstallCalibrateTestView.1";
        private const string ModelProgId = "Torlalor.ExtThrottleActuatorInstallCalibrateTestModel.1";
        private const string Operation = "EXT_THROTTLE_ACTUATOR_INSTALL_CALIBRATE_TEST";
        /// <summary>
        /// Left as the device gives it, engine speed makes the ECM prohibit the test (second test),
        /// so a start meant to run first sets it to "0".
        /// </summary>
        private const uint EngineSpeed = 16782467;
        private const uint TestMode = 16827833;
        /// <summary>
        /// Writing "1" to Complete ends the running step as complete. Writing "1" to Fault ends it
        /// as failed.
        /// </summary>
        private const uint Complete = 0x00720003;
        private const uint Fault = 0x00720004;
        private const string NotRunning = "The test is not running.";

        /// <summary>
        /// No "\r" is stripped, so the expected statuses here are single lines.
        /// </summary>
        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>
        /// Chooses the mode (-1: none) and presses the host's Start.
        /// </summary>
        private static void Start(Form page, int mode)
        {
            ((ComboBox)Find(page, "Inputs").Controls[1]).SelectedIndex = mode;
            ((Button)Find(page, "Start")).PerformClick();
            // The pump follows the click so that statuses and requests the start causes are in
            // place before the caller asserts.
            Pump(300);
        }

        [Fact]
        public void HostOpensThePageWhichInstallsThenCalibratesTheActuatorOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(NotRunning, Status(page));
                // Install is item 0 and Calibrate item 1, which is why Start(page, 0) installs and
                // Start(page, 1) calibrates.
                Assert.Equal(new object[] { "Install", "Calibrate" }, ((ComboBox)Find(page, "Inputs").Controls[1]).Items.Cast<object>());
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);

                Start(page, 0);
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => Status(page) == "The actuator is being installed."));
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(Complete, "1", null);
                Assert.True(PumpUntil(() => Status(page) == "Install complete."));
                Assert.False(IsTestActive(page));

                Start(page, 1);
                Assert.True(PumpUntil(() => Status(page) == "The actuator is being calibrated."));
                // The chosen mode reaches the ECM as the TestMode parameter: index 1 reads back as
                // "1".
                Assert.Equal("1", device.DataManager.GetStringParameterValue(TestMode));
                device.DataManager.SetParameterValue(Complete, "1", null);
                Assert.True(PumpUntil(() => Status(page) == "Calibration complete."));

                // Started again, a second Start sends nothing; Stop stops it.
                Start(page, 1);
                // Count trace: install 1, calibrate 2, the restart 3. This Start comes while the
                // test is active and sends nothing, so the count stays 3. Stop then makes 4.
                Start(page, 1);
                Assert.Equal(3, ControlRequests(device, Operation));
                ((Button)Find(page, "Stop")).PerformClick();
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void NoModeACalibrationBeforeAnInstallTheRunningEngineOrAFaultEndTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // No mode chosen: nothing is sent.
                Start(page, -1);
                // Index -1 leaves no mode selected, so the page sends no request at all.
                Assert.Equal(0, ControlRequests(device, Operation));

                // With the engine running the ECM prohibits the test.
                Start(page, 0);
                Assert.True(PumpUntil(() => Status(page).StartsWith("The ECM prohibits the test")));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Answer("OK");
                Start(page, 1);
                // The calibration before any install was sent, and the ECM answered that an
                // install is required.
                Assert.True(PumpUntil(() => Status(page).StartsWith("Install required")));
                Assert.False(IsTestActive(page));

                Start(page, 0);
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(Fault, "1", null);
                Assert.True(PumpUntil(() => Status(page) == "The test failed."));
                Assert.False(IsTestActive(page));
                // Three requests: the prohibited install, the calibration that needed an install,
                // and the install the fault ended.
                Assert.Equal(3, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void AnOperationTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Disconnected before the start: nothing reaches the device, and the page reports
                // this in its status label.
                connection.Disconnect(false);
                Start(page, 0);
                Assert.Equal("The ECM did not take the test's operation.", Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }
    }
}
