/*
 * Exercises the doser pump page through the host's OnPage helper. Tests pick a mode radio button,
 * click Start or Stop, and then check several things: the control requests the simulated ECM
 * counted, the test mode value the page wrote to it, the status label, the status strip text and
 * IsTestActive from IECMTestPageOperation2. Between clicks, the ECM's Enable and Status parameters
 * are set straight through the simulator. Pumping lets the page's monitors react: they update the
 * grid and open or close the page's Warning pop-ups.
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
    /// 097, the AFT DEF doser pump manual override test, opened by the host example on a simulated
    /// ECM.
    /// </summary>
    public class AftDefDoserPumpManualOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.AftDEFDoserPumpManualOverrideTestView.1";
        private const string ModelProgId = "Torlalor.AftDEFDoserPumpManualOverrideTestModel.1";
        private const string Operation = "AFT_DEF_DOSER_PUMP_MANUAL_OVERRIDE_TEST";
        /// <summary>
        /// These are simulated ECM parameter tokens. TestMode is read back to see which mode the
        /// page sent, while Enable and Status are written to steer the page.
        /// </summary>
        private const uint Enable = 16831860;
        private const uint TestMode = 16831863;
        private const uint Status = 16831864;

        /// <summary>
        /// The status text is the first child of the control whose text is Test Status, found
        /// through the recursive Find.
        /// </summary>
        private static string StatusText(Form page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static string StatusLog(Form page)
        {
            // Single fails if the page has no StatusStrip or more than one; the tests read the
            // page's messages from its first item.
            return page.Controls.OfType<StatusStrip>().Single().Items[0].Text;
        }

        /// <summary>
        /// Every click is followed by half a second of pumping, so requests and labels have settled
        /// before the next assert.
        /// </summary>
        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(500);
        }

        /// <summary>
        /// Setting Checked raises the radio button's change event at once; any request it leads to
        /// needs pumping afterwards.
        /// </summary>
        private static void ChooseMode(Form page, string mode)
        {
            ((RadioButton)Find(page, mode)).Checked = true;
        }

        /// <summary>
        /// Returns the first open form with that caption, or null; the tests take null to mean the
        /// pop-up has closed.
        /// </summary>
        private static Form Popup(string title)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == title);
        }

        private static void SetEcmValue(ProtocolSimDevice device, uint token, string value)
        {
            device.DataManager.SetParameterValue(token, value, null);
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmsValuesAndRunsTheTestInTheChosenMode()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Rows 5 and 6 already show the ECM's values before any start, each with name,
                // value and unit columns.
                Assert.Equal(new object[] { "AFT DEF Pressure Peak Value", "935", "kPa" }, new[] { grid[6, 0], grid[6, 1], grid[6, 2] });
                Assert.Equal(new object[] { "AFT DEF Pressure Sensor Voltage", "2450", "mV" }, new[] { grid[5, 0], grid[5, 1], grid[5, 2] });
                Assert.Equal("The test is inactive.", StatusText(page));

                ChooseMode(page, "Mode 2 (PD)");
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // Mode 2 reaches the ECM as the value 2 on the TestMode parameter.
                Assert.Equal("2", device.DataManager.GetStringParameterValue(TestMode));
                Assert.Equal("The test is active.", StatusText(page));
                Assert.True(((IECMTestPageOperation2)page).IsTestActive());

                // The monitors follow the ECM: the pump runs at the frequency of the mode.
                Pump(2500);
                // Row 3 follows the ECM while the test runs; its value is checked after a pump
                // long enough for the monitors to refresh.
                Assert.Equal(new object[] { "AFT DEF Doser Pump Frequency", "30", "Hz" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal("2", Convert.ToString(grid[2, 1]));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("The test is inactive.", StatusText(page));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
            });
        }
        [Fact]
        public void StartIsRefusedWithoutATestModeOrWhenTheEcmDoesNotEnableTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With no mode chosen, Start sends nothing and the status strip asks for a mode.
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Contains("choose a test mode", StatusLog(page));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());

                // With Enable at 0, a chosen mode is still refused, and no request is sent.
                SetEcmValue(device, Enable, "0");
                ChooseMode(page, "Mode 1 (ND)");
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Contains("must enable the test", StatusLog(page));
            });
        }

        [Fact]
        public void AModeChosenWhileTheTestRunsIsSentAtOnceAndASecondStartIsRefused()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                ChooseMode(page, "Mode 1 (ND)");
                Click(page, "Start");
                Assert.Equal("1", device.DataManager.GetStringParameterValue(TestMode));

                // Changing the mode during a run sends another control request and rewrites
                // TestMode without any click, bringing the count to two.
                ChooseMode(page, "Mode 3 (MD)");
                Pump(500);
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("3", device.DataManager.GetStringParameterValue(TestMode));

                // A second Start while the test runs is refused, and the count stays at two.
                Click(page, "Start");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Contains("already running", StatusLog(page));
            });
        }

        [Fact]
        public void TheEcmsStatusesShowTheirPopupsAndACompletedTestEnds()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                ChooseMode(page, "Mode 1 (ND)");
                Click(page, "Start");

                // Status 15 opens a Warning asking to start the engine; the fixed pump plus
                // PumpUntil allow for the monitor's polling delay.
                SetEcmValue(device, Status, "15");
                Pump(2500);
                PumpUntil(() => StatusText(page) == "Waiting for the engine to run.");
                Assert.Equal("Waiting for the engine to run.", StatusText(page));
                Form waiting = Popup("Warning");
                Assert.Contains("Start the engine", waiting.Controls[0].Text);

                // The purge after the test: its pop-up can be closed, and no mode can be chosen.
                SetEcmValue(device, Status, "6");
                Pump(2500);
                // Status 6 replaces the first pop-up, so the earlier form is disposed and a new
                // Warning with an OK button takes its place.
                Assert.True(waiting.IsDisposed);
                Form purge = Popup("Warning");
                Assert.Contains("post-SCR DSR", purge.Controls[0].Text);
                Assert.NotNull(Find(purge, "OK"));
                Assert.False(Find(page, "Test Mode").Enabled);
                Assert.True(((IECMTestPageOperation2)page).IsTestActive());

                // Status 14 ends the run: no Warning remains, the mode choice is enabled again and
                // IsTestActive turns false.
                SetEcmValue(device, Status, "14");
                Pump(2500);
                Assert.Null(Popup("Warning"));
                Assert.Equal("The test is complete.", StatusText(page));
                Assert.True(Find(page, "Test Mode").Enabled);
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());

                // Nothing runs any more: Stop sends nothing.
                Click(page, "Stop");
                Assert.Equal(1, ControlRequests(device, Operation));
            });
        }
    }
}
