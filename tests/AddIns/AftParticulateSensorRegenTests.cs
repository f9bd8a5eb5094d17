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
    /// 125, the aftertreatment particulate sensor regeneration, opened by the host example on a
    /// simulated ECM: the page shows the status and the monitored values the ECM holds, Start runs
    /// the regeneration when the ECM reports no precondition blocking it, and the status the ECM
    /// reports ends it. The sample ECM derives the status from the engine speed, the exhaust flow
    /// and the exhaust temperature.
    /// </summary>
    public class AftParticulateSensorRegenTests
    {
        private const string ViewProgId = "Torlalor.AFTParticulateSensorRegenView.1";
        private const string ModelProgId = "Torlalor.AFTParticulateSensorRegenModel.1";
        private const string Operation = "AFT_PM_SENSOR_REGEN";
        private const uint Active = 0x01250002;
        private const uint EngineSpeed = 16782467;
        private const uint ExhaustFlow = 16823942;
        private const uint ExhaustTemperature = 16796087;

        private static string StatusText(Control parent)
        {
            return FindStatus(parent).Text;
        }

        private static RichTextBox FindStatus(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        private static void Start(Form page)
        {
            ((Button)Find(page, "Start")).PerformClick();
            Pump(500);
        }

        /// <summary>The ECM's value changes; a running page follows it within a monitor period.</summary>
        private static void Set(ProtocolSimDevice device, uint id, string value)
        {
            device.DataManager.SetParameterValue(id, value, null);
            Pump(1800);
        }

        [Fact]
        public void PageShowsTheEcmValuesAndStartRunsTheRegenerationUntilTheEcmEndsIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "Exhaust Volumetric Flow Rate", "820", "m³/h" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(new object[] { "Aftertreatment DOC Intake Temperature", "280", "°C" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal("The regeneration is not running. Press Start to start it.", StatusText(page));

                Start(page);
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The regeneration is active.", StatusText(page));
                Assert.False(Find(page, "Start").Enabled);

                // The monitors follow the ECM while the regeneration runs.
                Set(device, EngineSpeed, "1200");
                Assert.Equal("1200", Convert.ToString(grid[1, 1]));

                Set(device, Active, "0");
                Assert.Equal("The regeneration is complete.", StatusText(page));
                Assert.True(Find(page, "Start").Enabled);
            });
        }

        [Fact]
        public void APreconditionTheEcmReportsRefusesTheStartOrEndsTheRegeneration()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Start(page);
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.StartsWith("The regeneration cannot run: the engine is stopped.", StatusText(page));
                Assert.Equal("0", Convert.ToString(FindGrid(page)[1, 1]));
                Assert.True(Find(page, "Start").Enabled);

                device.DataManager.SetParameterValue(EngineSpeed, "800", null);
                device.DataManager.SetParameterValue(ExhaustFlow, "50", null);
                Start(page);
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.StartsWith("The regeneration cannot run: the exhaust flow is too low.", StatusText(page));

                // A precondition the ECM reports while the regeneration runs ends it.
                device.DataManager.SetParameterValue(ExhaustFlow, "820", null);
                Start(page);
                Assert.Equal(1, ControlRequests(device, Operation));
                Set(device, ExhaustTemperature, "150");
                Assert.StartsWith("The regeneration cannot run: the exhaust temperature is too low.", StatusText(page));
                Assert.True(Find(page, "Start").Enabled);

                // A status that cannot be read refuses the start.
                device.DataManager.SetParameterValue(ExhaustTemperature, "280", null);
                connection.Disconnect(false);
                Start(page);
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.StartsWith("The ECM reports an unknown status", StatusText(page));
            });
        }
    }
}
