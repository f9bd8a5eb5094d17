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
    /// 103, the DEF doser system heater test (the line and pump heater relays), opened by the host
    /// example on a simulated ECM: each heater's row shows the ECM's values, Start and Stop run the
    /// selected heaters' operations, and the ECM's statuses end a heater's test.
    /// </summary>
    public class DefDoserSystemHeaterTestTests
    {
        private const string ViewProgId = "Torlalor.DEFDoserSystemHeaterTestView.1";
        private const string ModelProgId = "Torlalor.DEFDoserSystemHeaterTestModel.1";
        private const string LineOperation = "DEF_LINE_HEATER_RELAY_TEST";
        private const string PumpOperation = "DEF_PUMP_HEATER_RELAY_TEST";
        private const string Line = "Aftertreatment 1 Line Heater Relay";
        private const string Pump = "Aftertreatment 1 Pump Heater Relay";
        private const uint LineEnable = 0x01030002;
        private const uint LineStatus = 0x01030003;
        private const uint LineTimer = 0x01030004;
        private const uint LineAttempts = 0x01030005;
        private const uint PumpStatus = 0x01030013;
        private const string NotRunning = "The test is not running.";
        private const string Running = "The test is running.";

        private static string StatusArea(Form page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static string[] Row(C1FlexGrid grid, int row)
        {
            return Enumerable.Range(0, 6).Select(col => Convert.ToString(grid[row, col])).ToArray();
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(500);
        }

        /// <summary>
        /// How often the ECM was asked to run either heater's operation: the simulated ECM logs
        /// both in one row, as they take the same input (the test state), under the last one's name.
        /// </summary>
        private static int HeaterRequests(ProtocolSimDevice device)
        {
            return ControlRequests(device, LineOperation) + ControlRequests(device, PumpOperation);
        }

        /// <summary>
        /// Pumps the page until the condition holds (the monitors read the ECM once a second), at
        /// most five seconds.
        /// </summary>
        private static void Until(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end)
            {
                Pump(100);
            }
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        [Fact]
        public void HostOpensThePageWhichShowsBothHeatersOnTheEcmAndStartsAndStopsThem()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new[] { "Relay", "Selection", "Timer (s)", "Number of Attempts", "Maximum Retries", "Status" }, Row(grid, 0));
                Assert.Equal(new[] { Line, "\u2713", "300", "0", "3", NotRunning }, Row(grid, 1));
                Assert.Equal(new[] { Pump, "\u2713", "300", "0", "3", NotRunning }, Row(grid, 2));

                Click(page, "Start");
                Assert.Equal(2, HeaterRequests(device));
                Assert.Equal(Pump + ": " + Running, StatusArea(page));
                Assert.True(IsTestActive(page));
                Assert.False(Find(page, Line).Enabled);

                // While they run, each heater's timer and attempts (one more, as each was started)
                // follow the ECM.
                device.DataManager.SetParameterValue(LineTimer, "120", null);
                Until(() => Convert.ToString(grid[1, 2]) == "120" && Convert.ToString(grid[2, 3]) == "1");
                Assert.Equal(new[] { Line, "\u2713", "120", "1", "3", Running }, Row(grid, 1));
                Assert.Equal(new[] { Pump, "\u2713", "300", "1", "3", Running }, Row(grid, 2));
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form.GetType().Name == "ErrorDialog");

                Click(page, "Stop");
                Assert.Equal(4, HeaterRequests(device));
                Assert.Equal(NotRunning, Convert.ToString(grid[1, 5]));
                Assert.Equal(NotRunning, Convert.ToString(grid[2, 5]));
                Assert.False(IsTestActive(page));
                Assert.True(Find(page, Line).Enabled);
            });
        }

        [Fact]
        public void StartIsRefusedWithNoHeaterSelectedAndRunsOnlyTheSelectedOnesTheEcmLetsRun()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                ((CheckBox)Find(page, Line)).Checked = false;
                ((CheckBox)Find(page, Pump)).Checked = false;
                Assert.Equal("No test is selected: select a heater relay to test.", StatusArea(page));
                Assert.Equal("\u2717", Convert.ToString(grid[1, 1]));
                Click(page, "Start");
                Assert.Equal("No test is selected: select a heater relay to test.", StatusArea(page));

                // The ECM does not let the line heater run: with it alone selected, nothing starts.
                device.DataManager.SetParameterValue(LineEnable, "0", null);
                ((CheckBox)Find(page, Line)).Checked = true;
                Assert.Equal("\u2717", Convert.ToString(grid[1, 1]));
                Click(page, "Start");
                Assert.Equal("The test conditions are not met, so the test was not started.", StatusArea(page));
                Assert.Equal(0, ControlRequests(device, LineOperation));

                // With the pump heater selected too, only the pump heater starts.
                ((CheckBox)Find(page, Pump)).Checked = true;
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, LineOperation));
                Assert.Equal(1, ControlRequests(device, PumpOperation));
                Assert.Equal(Running, Convert.ToString(grid[2, 5]));
                Assert.True(IsTestActive(page));
            });
        }

        [Fact]
        public void TheEcmEndsAHeatersTestAndRefusesOneAtItsRetryLimit()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Click(page, "Start");

                // The line heater's time expires: its test ends, the pump heater's goes on.
                device.DataManager.SetParameterValue(LineStatus, "6", null);
                Until(() => Convert.ToString(grid[1, 5]) != Running);
                Assert.Equal("The test stopped: its time expired.", Convert.ToString(grid[1, 5]));
                Assert.True(IsTestActive(page));

                // A high temperature at the pump heater ends the test.
                device.DataManager.SetParameterValue(PumpStatus, "19", null);
                Until(() => !IsTestActive(page));
                Assert.Equal(Pump + ": The test stopped: a high temperature is detected.", StatusArea(page));
                Assert.False(IsTestActive(page));
                Assert.True(Find(page, Line).Enabled);
                Assert.Equal(2, HeaterRequests(device));

                // The line heater made all its attempts: the ECM answers its start with the retry limit.
                ((CheckBox)Find(page, Pump)).Checked = false;
                device.DataManager.SetParameterValue(LineAttempts, "3", null);
                Click(page, "Start");
                Assert.Equal(3, ControlRequests(device, LineOperation));
                Assert.Equal(Line + ": The test stopped: the retry limit is reached.", StatusArea(page));
                Assert.False(IsTestActive(page));
            });
        }
    }
}
