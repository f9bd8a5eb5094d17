using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Nemesis;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 056, the factory acceptance test (contract only: its model, view, presenter and the JSON
    /// configuration's executer are written here), opened by the host example on a simulated ECM:
    /// the page shows the product, ECM code and engine serial number read from the ECM, and Start
    /// runs the sample configuration's two stages: their setpoints are written to the ECM, the
    /// values read are judged against the product's limits, and what was written is written back.
    /// </summary>
    public class FactoryTestTests
    {
        private const string ViewProgId = "Torlalor.FATView.1";
        private const string ModelProgId = "Torlalor.FATModel.1";
        private const uint KeySwitch = 0x00560005;
        private const uint SpeedSetpoint = 0x00560006;
        private const uint ActiveFault = 0x00560011;

        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        /// <summary>Starts the test, the start confirmed.</summary>
        private static void Start(Form page)
        {
            Answer("Yes");
            ((Button)Find(page, "Start")).PerformClick();
        }

        private static int Writes(ProtocolSimDevice device, uint token)
        {
            return device.IncomingRequestTable.Rows.Cast<DataRow>()
                .Where(row => Convert.ToString(row["RqstType"]) == "Write" && Convert.ToString(row["Name"]).Contains(device.DataManager.GetParameterName(token)))
                .Sum(row => Convert.ToInt32(row["Count"]));
        }

        [Fact]
        public void HostOpensThePageWhichRunsTheConfiguredStagesOnTheEcmToTheirPass()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal("Product ID: 4021\nECM Code: 1047\nEngine Serial Number: 79012345", Status(page));

                Start(page);
                Assert.True(PumpUntil(() => Status(page) == "The test passed."), Status(page));
                Assert.Equal("100 %", Find(page, "Test Status").Controls[2].Text);
                Assert.True(Find(page, "Back").Enabled);

                // Both stages' setpoints (1200 and 1800 rpm) and the original written back.
                Assert.Equal(3, Writes(device, SpeedSetpoint));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(SpeedSetpoint));
            });
        }

        [Fact]
        public void AStageConditionNotMetOrAListedActiveFaultFailsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(KeySwitch, "0", null);
                Start(page);
                Assert.True(PumpUntil(() => Status(page).StartsWith("The test failed.")), Status(page));
                Assert.Equal("The test failed.\nA stage's condition was not met when it began.", Status(page));
                Assert.Equal(0, Writes(device, SpeedSetpoint));

                device.DataManager.SetParameterValue(KeySwitch, "1", null);
                device.DataManager.SetParameterValue(ActiveFault, "3714", null);
                Start(page);
                Assert.True(PumpUntil(() => Status(page).StartsWith("The test failed.")), Status(page));
                Assert.Equal("The test failed.\nA fault the product's configuration lists is active.", Status(page));
            });
        }
    }
}
