/*
 * Drives the SCR performance test page on a simulated ECM. The tests write ECM parameters by token
 * through the device's data manager and press Start or Stop, each followed by a fixed pump. They
 * then read the monitor grid, the Test Status text and the count of control requests for the test
 * operation. An answer is queued before Start whenever its warning prompt is expected.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ECMTESTAPILib;
using Nemesis;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 118, the aftertreatment SCR performance test, opened by the host example on a simulated ECM.
    /// </summary>
    public class AftScrPerformanceTestTests
    {
        private const string ViewProgId = "Torlalor.AftertreatmentSCRPerformanceTestView.1";
        private const string ModelProgId = "Torlalor.AftertreatmentSCRPerformanceTestModel.1";
        private const string Operation = "AFT_SCR_PERFORMANCE_TEST";

        private static string Status(Form page)
        {
            // The status text is held by the first child of the control found by the Test Status
            // caption; the Contains checks below pick single lines out of it.
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // Pumping 500 ms after each click lets the page finish its request and refresh its
            // status before the status is read.
            Pump(500);
        }

        private static void SetEcmValue(ProtocolSimDevice device, uint token, string value)
        {
            // Writes the value, as a string, into the simulated ECM; the page then reads it back
            // as the ECM's own value.
            device.DataManager.SetParameterValue(token, value, null);
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmsValuesAndStartsAndStopsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Row 6 holds the intake temperature, with its name in column 0, value in column 1
                // and unit in column 2; row 4 shows a value in ppm.
                Assert.Equal("Aftertreatment SCR Intake Temperature", Convert.ToString(grid[6, 0]));
                Assert.Equal("252", Convert.ToString(grid[6, 1]));
                Assert.Equal("°C", Convert.ToString(grid[6, 2]));
                Assert.Equal("ppm", Convert.ToString(grid[4, 2]));
                Assert.Contains("SCR performance test: not running", Status(page));
                Assert.Contains("Intake NOx sensor: no result", Status(page));

                // The answer is queued before Start because the confirmation opens during
                // PerformClick.
                Answer("OK");
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Contains("SCR performance test: active", Status(page));
                Assert.Contains("Outlet NOx sensor: test active", Status(page));
                Assert.True(((IECMTestPageOperation2)page).IsTestActive());

                // The monitors follow the ECM: its injector doses while the test runs.
                Pump(1500);
                // The fixed pump lets the monitors refresh at least once; PumpUntil then waits for
                // the value in row 1 to become 1.
                PumpUntil(() => Convert.ToString(grid[1, 1]) == "1");
                Assert.Equal("1", Convert.ToString(grid[1, 1]));

                Click(page, "Stop");
                // Start and Stop use the same operation, so Stop raises the count from 1 to 2.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Contains("SCR performance test: stopped", Status(page));
                Assert.Contains("SCR catalyst: test aborted", Status(page));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
            });
        }

        [Fact]
        public void StartIsRefusedWhenTheUserCancelsTheEcmProhibitsOrDoesNotSupportTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Answer("Cancel");
                Click(page, "Start");
                // Cancelling the warning sends nothing, so the count stays 0.
                Assert.Equal(0, ControlRequests(device, Operation));

                // The ECM does not let the user select the test; its status says why.
                SetEcmValue(device, 16824877, "0");
                SetEcmValue(device, 16824878, "6");
                Answer("OK");
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                // With those two values set, the page refuses the start without sending a request
                // and shows a reason in its status.
                Assert.Contains("set the parking brake", Status(page));

                // The ECM has the test disabled: it is not supported, and no warning is asked.
                SetEcmValue(device, 16824865, "0");
                // No answer is queued here, since no warning is expected.
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Contains("not supported", Status(page));
            });
        }

        [Fact]
        public void WhenTheEcmEndsTheTestThePageShowsItsResultsAndStopsFollowingIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Answer("OK");
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));

                // Four ECM values change together; after 2500 ms of pumping, the page shows the
                // ECM's results and treats the test as ended.
                SetEcmValue(device, 16825215, "1");
                SetEcmValue(device, 16796308, "1");
                SetEcmValue(device, 16824879, "0");
                SetEcmValue(device, 16824878, "2");
                Pump(2500);
                Assert.Contains("SCR performance test: complete", Status(page));
                Assert.Contains("Intake NOx sensor: pass", Status(page));
                Assert.Contains("Outlet NOx sensor: good", Status(page));
                Assert.Contains("SCR catalyst: bad", Status(page));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());

                // Nothing runs any more: Stop sends nothing and the results stay.
                Click(page, "Stop");
                // The count stays at 1, so Stop sends no request once the ECM has ended the test.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Contains("SCR performance test: complete", Status(page));
            });
        }
    }
}
