using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Nemesis;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 149, the aftertreatment particulate-matter sensor regeneration II, opened by the host
    /// example on a simulated ECM: the page shows the status and the idle warm-up time the ECM
    /// holds; OK, once the user confirms, runs the regeneration when the ECM reports no
    /// precondition blocking it, and the page follows the status the ECM reports until it ends.
    /// </summary>
    public class AftParticulateMatterSensorRegen2Tests
    {
        private const string ViewProgId = "Torlalor.AFTParticulateMatterSensorRegenIIView.1";
        private const string ModelProgId = "Torlalor.AFTParticulateMatterSensorRegenIIModel.1";
        private const string Operation = "AFT_PM_SENSOR_REGEN_II";

        /// <summary>The sample ECM's own state of the regeneration (1 active, 21 passed).</summary>
        private const uint State = 0x01490002;
        private const uint WarmupTime = 0x01490003;
        private const uint EngineSpeed = 16782467;
        private const uint ExhaustTemperature = 16796087;

        private static string StatusText(Control parent)
        {
            return FindStatus(parent).Text;
        }

        private static RichTextBox FindStatus(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// Presses OK, answering the confirmation as given; with no answer the page must not ask.
        /// </summary>
        private static void Ok(Form page, string answer = null)
        {
            if (answer != null)
            {
                Answer(answer);
            }
            ((Button)Find(page, "OK")).PerformClick();
            Pump(500);
        }

        /// <summary>The ECM's value changes; a running page follows it within a monitor period.</summary>
        private static void Set(ProtocolSimDevice device, uint id, string value)
        {
            device.DataManager.SetParameterValue(id, value, null);
            Pump(1800);
        }

        /// <summary>
        /// The ECM's value changes while the page runs; gives how many messages the page showed
        /// meanwhile (each closed with OK, as a user would).
        /// </summary>
        private static int SetAndCountMessages(ProtocolSimDevice device, uint id, string value)
        {
            int shown = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                if (message != null)
                {
                    shown++;
                    ((Button)Find(message, "OK")).PerformClick();
                }
            };
            timer.Start();
            Set(device, id, value);
            timer.Stop();
            return shown;
        }

        [Fact]
        public void PageShowsTheEcmValuesAndOkRunsTheRegenerationUntilTheEcmReportsItComplete()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal("Aftertreatment Particulate Matter Sensor Regeneration", page.Text);
                Assert.Equal(new object[] { "ECM Idle Warmup Time 2", "120", "s" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal("The regeneration is not running. Press OK to start it.", StatusText(page));

                Ok(page, "No");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.True(Find(page, "OK").Enabled);

                Ok(page, "Yes");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The regeneration is active.", StatusText(page));
                Assert.False(Find(page, "OK").Enabled);

                // The monitored value follows the ECM while the regeneration runs.
                Set(device, WarmupTime, "95");
                Assert.Equal("95", Convert.ToString(grid[1, 1]));

                // The ECM completes it: the user is asked to turn the key off and on.
                Assert.Equal(1, SetAndCountMessages(device, State, "21"));
                Assert.Equal("The regeneration is complete.", StatusText(page));
                Assert.True(Find(page, "OK").Enabled);
                Assert.Equal(1, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void APreconditionTheEcmReportsRefusesTheStartAndOneWhileItRunsStopsTheRegeneration()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Ok(page);
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("The regeneration cannot run: the engine is stopped. Start the engine, then press OK.", StatusText(page));
                Assert.True(Find(page, "OK").Enabled);

                device.DataManager.SetParameterValue(EngineSpeed, "800", null);
                device.DataManager.SetParameterValue(ExhaustTemperature, "150", null);
                Ok(page);
                Assert.StartsWith("The regeneration cannot run: the exhaust temperature is too low.", StatusText(page));
                device.DataManager.SetParameterValue(ExhaustTemperature, "700", null);
                Ok(page);
                Assert.StartsWith("The regeneration cannot run: the exhaust temperature is too high.", StatusText(page));
                Assert.Equal(0, ControlRequests(device, Operation));

                // A precondition the ECM reports while the regeneration runs ends it: the page stops
                // it on the ECM.
                device.DataManager.SetParameterValue(ExhaustTemperature, "280", null);
                Ok(page, "Yes");
                Assert.Equal("The regeneration is active.", StatusText(page));
                Set(device, EngineSpeed, "0");
                Assert.StartsWith("The regeneration cannot run: the engine is stopped.", StatusText(page));
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(State));
                Assert.True(Find(page, "OK").Enabled);

                // Started again, it is stopped when the page closes.
                device.DataManager.SetParameterValue(EngineSpeed, "800", null);
                Ok(page, "Yes");
                Assert.Equal("1", device.DataManager.GetStringParameterValue(State));
                page.Close();
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(State));
            });
        }

        [Fact]
        public void ALostConnectionEndsTheRunAndAStatusThatCannotBeReadRefusesTheStart()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Ok(page, "Yes");
                Assert.Equal("The regeneration is active.", StatusText(page));

                connection.Disconnect(true);
                Pump(500);
                Assert.Equal("The connection to the ECM was lost; the regeneration is no longer followed.", StatusText(page));
                Assert.True(Find(page, "OK").Enabled);

                Ok(page);
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.StartsWith("The ECM reports an unknown status", StatusText(page));
                Form error = Application.OpenForms.Cast<Form>().Single(form => form.GetType().Name == "ErrorDialog");
                Assert.Equal("The regeneration's status could not be read from the ECM (error 48001).", error.Controls[0].Text);
                error.Close();
            });
        }
    }
}
