/*
 * Tests that open the SCD test page through its host on a simulated ECM. Each click is followed by
 * a longer pause of 1500 ms, so the page's status monitor has run before assertions read the
 * status text, the progress bar and IsTestActive. Request counts show when the page sends the test
 * operation: on Start, on Stop, and on its own when the ECM reports the end of the recording.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ECMTESTAPILib;
using Nemesis;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 122, the aftertreatment SCD test, opened by the host example on a simulated ECM: Start runs
    /// the test operation and the page follows the ECM's status while it records; the ECM's end of
    /// the recording stops the record; Stop and lost access to the ECM end the test.
    /// </summary>
    public class AftertreatmentScdTestTests
    {
        private const string ViewProgId = "Torlalor.AftertreatmentSCDTestPage.1";
        private const string ModelProgId = "Torlalor.AftertreatmentSCDTestLogic.1";
        private const string Operation = "AFT_SCD_TEST";
        /// <summary>
        /// The ECM's status parameter for the test. Writing "2" here reports the end of the
        /// recording.
        /// </summary>
        private const uint Status = 0x01220001;

        private static T Child<T>(Control parent) where T : Control
        {
            // Depth-first: each child is tested itself before its own children. The result is null
            // when no control of type T exists.
            return parent.Controls.Cast<Control>().Select(control => control as T ?? Child<T>(control)).FirstOrDefault(found => found != null);
        }

        private static string StatusText(Form page)
        {
            // This throws if the page has no RichTextBox.
            return Child<RichTextBox>(page).Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(1500);
        }

        private static bool IsActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        [Fact]
        public void HostOpensThePageWhichStartsTheTestOnTheEcmFollowsItsStatusAndStopsIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The progress bar is shown only while the test runs.
                Assert.False(Child<ProgressBar>(page).Visible);

                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("Test status on the ECM: Recording", StatusText(page));
                Assert.True(IsActive(page));
                Assert.True(Child<ProgressBar>(page).Visible);

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("Test status on the ECM: Inactive", StatusText(page));
                Assert.False(IsActive(page));
                Assert.False(Child<ProgressBar>(page).Visible);
            });
        }

        [Fact]
        public void WhenTheEcmEndsTheRecordingTheRecordIsStoppedAndTheTestEnds()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                // A second Start while the test runs does not start it again.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));

                device.DataManager.SetParameterValue(Status, "2", null);
                Pump(1800);
                // The page answers status 2 by sending the operation again, which makes the count
                // 2.
                PumpUntil(() => ControlRequests(device, Operation) == 2);
                Assert.Equal(2, ControlRequests(device, Operation));
                // After the second operation the ECM's status reads "0".
                Assert.Equal("0", device.DataManager.GetStringParameterValue(Status));
                Assert.Equal("The test is not running.", StatusText(page));
                Assert.False(IsActive(page));

                // Nothing runs any more: Stop sends nothing.
                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void LostAccessToTheEcmStopsTheTestAndAStartThatCannotReadTheEcmIsRefused()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                connection.Disconnect(false);
                Pump(1800);
                PumpUntil(() => StatusText(page) == "The test lost its access to the ECM and has stopped.");
                Assert.Equal("The test lost its access to the ECM and has stopped.", StatusText(page));
                Assert.False(IsActive(page));
                C1FlexGrid errors = FindGrid(page);
                // The header row plus one row for the read that failed.
                Assert.Equal(2, errors.Rows.Count);
                Assert.Equal("Parameter 19005441 could not be read from the ECM.", Convert.ToString(errors[1, 0]));

                // The errors of the last run are cleared; the check of the monitors reports its own.
                Click(page, "Start");
                // The refused start sends nothing, so the count stays at the first run's 1.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The test's monitors could not be initialized.", StatusText(page));
                // The row count is still 2: the header plus the monitor check's own error.
                Assert.Equal(2, errors.Rows.Count);
                Assert.False(Child<ProgressBar>(page).Visible);
            });
        }
    }
}
