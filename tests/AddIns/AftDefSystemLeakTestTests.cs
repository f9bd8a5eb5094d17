/*
 * Drives the AFT DEF system leak test page on a simulated ECM and checks its grid row, its status
 * area and its active flag as the ECM's parameters change. Each test opens the page with OnPage,
 * then alternates between setting device parameters through the data manager, pressing buttons
 * with Click, and waiting with Pump or PumpUntil before it asserts. The tests alter the ECM
 * through the Enable, Status, Time and DefPressure keys. ControlRequests for the operation is
 * expected to rise by one for each Start or Stop that reaches the ECM.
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
    /// 008, the AFT DEF system leak test (TIS 5831), opened by the host example on a simulated
    /// ECM: the TIS's row shows the ECM's values, Start and Stop run the TIS's operation, and the
    /// time remaining counts down once the doser is primed.
    /// </summary>
    public class AftDefSystemLeakTestTests
    {
        /// <summary>
        /// The view and model ProgIds go to OnPage as a pair, so both must name the same test page.
        /// </summary>
        private const string ViewProgId = "Torlalor.AFTDEFSystemLeakTestView.1";
        private const string ModelProgId = "Torlalor.AFTDEFSystemLeakTestModel.1";
        private const string Operation = "AFT_DEF_SYSTEM_LEAK_TEST";
        private const string Tis = "Aftertreatment 1 Dosing Valve 1";
        /// <summary>
        /// Setting this key to 0 makes Start refused and turns the Precondition cell to a cross;
        /// setting it to 1 restores the tick after Show.
        /// </summary>
        private const uint Enable = 0x00080001;
        private const uint Status = 0x00080002;
        /// <summary>
        /// Row 1 starts with a time remaining of 1200, and the timeout test lowers this key to 2 so
        /// that a run ends in about two seconds.
        /// </summary>
        private const uint Time = 0x00080003;
        private const uint DefPressure = 16808328;

        private static string StatusArea(Form page)
        {
            // Reads the first child of the control found as "Test Status", so that control must
            // have at least one child or the indexer throws.
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static string[] Row(C1FlexGrid grid, int row)
        {
            // Reads columns 0 to 5 of one grid row as text; Convert.ToString turns an empty (null)
            // cell into an empty string, so whole rows compare with Assert.Equal.
            return Enumerable.Range(0, 6).Select(col => Convert.ToString(grid[row, col])).ToArray();
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // Each click is followed by a 500 ms pump, so the assertions that follow see the
            // page's response to the button.
            Pump(500);
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheTisOnTheEcmAndStartsAndStopsIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new[] { "Test", "Supported", "Precondition", "DEF Pressure (kPa)", "Time Remaining (s)", "Status" }, Row(grid, 0));
                // Before any Start, row 1 shows both ticks, a pressure of 900 and the full 1200
                // seconds.
                Assert.Equal(new[] { Tis, "\u2713", "\u2713", "900", "1200", "The test is not running." }, Row(grid, 1));

                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The DEF doser is primed: check the DEF system for leaks.", StatusArea(page));
                Assert.True(((IECMTestPageOperation2)page).IsTestActive());
                // While the test runs, the dosing valve's check box is disabled so that the
                // selection cannot change mid-run.
                Assert.False(Find(page, Tis).Enabled);

                // The time remaining counts down while the system is held under pressure, and the
                // DEF pressure follows the ECM.
                device.DataManager.SetParameterValue(DefPressure, "850", null);
                // Waits for the grid to take up the new pressure rather than asserting at once,
                // because the page reads the ECM periodically.
                Assert.True(PumpUntil(() => Convert.ToString(grid[1, 3]) == "850"));
                Assert.True(PumpUntil(() => Convert.ToString(grid[1, 4]) != "1200"));
                // The countdown started at 1200, and at least one tick has passed, so 1199 is the
                // highest value accepted; 1180 allows up to about 20 seconds of delay.
                Assert.InRange(int.Parse(Convert.ToString(grid[1, 4])), 1180, 1199);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form.GetType().Name == "ErrorDialog");

                Click(page, "Stop");
                // Stop is expected to send the operation a second time, so the count rises from 1
                // to 2.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("The test is not running.", StatusArea(page));
                Assert.Equal("The test is not running.", Convert.ToString(grid[1, 5]));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
                Assert.True(Find(page, Tis).Enabled);
            });
        }

        [Fact]
        public void StartIsRefusedWithNoTisSelectedOrWhileTheEcmDoesNotLetItRun()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                ((CheckBox)Find(page, Tis)).Checked = false;
                Assert.Equal("No test is selected: select a dosing valve to test.", StatusArea(page));
                Click(page, "Show");
                Assert.Equal("\u2717", Convert.ToString(grid[1, 2]));
                Click(page, "Start");
                Assert.Equal("No test is selected: select a dosing valve to test.", StatusArea(page));

                ((CheckBox)Find(page, Tis)).Checked = true;
                device.DataManager.SetParameterValue(Enable, "0", null);
                Click(page, "Start");
                Assert.Equal("The test conditions are not met, so the test was not started.", StatusArea(page));
                Assert.Equal("\u2717", Convert.ToString(grid[1, 2]));
                Assert.Equal(0, ControlRequests(device, Operation));

                device.DataManager.SetParameterValue(Enable, "1", null);
                Click(page, "Show");
                Assert.Equal("\u2713", Convert.ToString(grid[1, 2]));
            });
        }

        [Fact]
        public void TheTimeRunningOutOrTheEcmEndsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);

                // The ECM holds the primed system for two seconds: then the test is stopped.
                device.DataManager.SetParameterValue(Time, "2", null);
                Click(page, "Start");
                // Two seconds of test time plus a margin; PumpUntil then waits for the cell to
                // reach 0 if the page is still behind.
                Pump(2500);
                PumpUntil(() => Convert.ToString(grid[1, 4]) == "0");
                Assert.Equal("0", Convert.ToString(grid[1, 4]));
                // The count reaches 2 because running out of time is expected to send a stop to
                // the ECM.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("The test is not running.", StatusArea(page));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());

                // The doser loses pressure: the ECM ends the test, which the page follows.
                device.DataManager.SetParameterValue(Time, "1200", null);
                Click(page, "Start");
                // The ECM ends the run itself: after Status is set to 12, the page is expected to
                // show the lost-pressure message.
                device.DataManager.SetParameterValue(Status, "12", null);
                Pump(1500);
                PumpUntil(() => StatusArea(page) == "The test stopped: the DEF doser lost pressure. Check the DEF system for leaks.");
                Assert.Equal("The test stopped: the DEF doser lost pressure. Check the DEF system for leaks.", StatusArea(page));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
                Assert.True(Find(page, Tis).Enabled);
                // Three requests: the first run's start and its timeout stop, plus this start; the
                // ECM ending the run adds no further request.
                Assert.Equal(3, ControlRequests(device, Operation));
                string left = Convert.ToString(grid[1, 4]);
                Pump(1200);
                // After the stop the countdown freezes: a second 1.2 s wait leaves the cell
                // unchanged.
                Assert.Equal(left, Convert.ToString(grid[1, 4]));
            });
        }
    }
}
