using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 061, the aftertreatment SCR air supply valve click test (right bank), opened by the host on
    /// the simulated ECM.
    /// </summary>
    public class AirSupplyValveClickTestTests
    {
        private const string ViewProgId = "Torlalor.AftertreatmentSCRAirSupplyValveClickTestRightBankView.1";
        private const string ModelProgId = "Torlalor.AftertreatmentSCRAirSupplyValveClickTestRightBankModel.1";
        private const string Operation = "AFTERTREATMENT_SCR_AIR_SUPPLY_VALVE_CLICK_TEST_RIGHT_BANK";
        private const uint EngineSpeed = 0x00120001;
        private const uint ClickTime = 0x003D0002;

        private static DateTimePicker Picker(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as DateTimePicker ?? Picker(control)).FirstOrDefault(found => found != null);
        }

        private static void PickClickTime(Form page, int seconds)
        {
            DateTimePicker picker = Picker(page);
            picker.Value = picker.Value.Date.AddSeconds(seconds);
        }

        /// <summary>Pumps until the condition holds (or the time is up).</summary>
        private static bool Until(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end)
            {
                Pump(100);
            }
            return condition();
        }

        [Fact]
        public void HostOpensTheClickTestWhichRunsAndStopsItOnTheEcmWithTheClickTimePicked()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal("Aftertreatment SCR Air Supply Valve Click Time (Right Bank)", Convert.ToString(grid[1, 0]));
                Assert.Equal("5", Convert.ToString(grid[1, 1]));
                Assert.Equal("s", Convert.ToString(grid[1, 2]));
                Assert.Equal("Engine Speed", Convert.ToString(grid[2, 0]));
                Assert.Equal("rpm", Convert.ToString(grid[2, 2]));
                Assert.Equal("05", Picker(page).Value.ToString("ss"));
                Assert.NotNull(Find(page, "Test not running"));

                // The engine is stopped; the user picks 20 s and starts the test.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                PickClickTime(page, 20);
                ((Button)Find(page, "Start")).PerformClick();
                Assert.Equal("20", device.DataManager.GetStringParameterValue(ClickTime));
                Assert.False(Find(page, "Start").Enabled);
                Assert.True(Until(() => Find(page, "Dosing: the air supply valve is clicking") != null, 5000));
                Assert.True(Until(() => Convert.ToString(grid[1, 1]) == "20" && Convert.ToString(grid[2, 1]) == "0.000", 3000));

                ((Button)Find(page, "Stop")).PerformClick();
                Pump(300);
                // Counted once the monitors, whose reads the ECM also notes, have stopped.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.NotNull(Find(page, "Test not running"));
                Assert.True(Find(page, "Start").Enabled);
                Assert.False(Find(page, "Stop").Enabled);
            });
        }

        [Fact]
        public void ClickTestRefusesAClickTimeOutOfRangeAndEndsWhenTheEcmReportsTheEngineRunning()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // 00:00 is no click time: nothing is sent, and the picker shows the last one again.
                PickClickTime(page, 0);
                ((Button)Find(page, "Start")).PerformClick();
                Assert.NotNull(Find(page, "The click time is not valid: choose from 1 second to 1 minute."));
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("05", Picker(page).Value.ToString("ss"));

                // The sample ECM's engine runs: the ECM does not run the test, and the page is
                // ready for another start.
                PickClickTime(page, 3);
                ((Button)Find(page, "Start")).PerformClick();
                Assert.True(Until(() => Find(page, "The test cannot run while the engine is running. Stop the engine, leave the key on and start the test again.") != null, 3000));
                Pump(200);
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(Find(page, "Start").Enabled);
                Assert.False(Find(page, "Stop").Enabled);
            });
        }
    }
}
