using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 151, the aftertreatment DPF regeneration analyzer, opened by the host example on a simulated
    /// ECM: the page shows the monitors the ECM holds; Start runs the test operation, and once the
    /// ECM has recorded the regeneration the page checks its logs against the product's limits in
    /// the reference database and shows each check's result.
    /// </summary>
    public class DpfRegenerationAnalyzerTests
    {
        private const string ViewProgId = "Torlalor.AftertreatmentDPFRegenerationAnalyzerView.1";
        private const string ModelProgId = "Torlalor.AftertreatmentDPFRegenerationAnalyzerModel.1";
        private const string Operation = "AFT_REGEN_ANALYZER";
        private const uint CoolantTemperature = 16781707;

        private static C1FlexGrid Grid(Form page, string name)
        {
            return (C1FlexGrid)page.Controls.Find(name, true)[0];
        }

        private static string Status(Form page)
        {
            return page.Controls.Find("richTextBoxStatus", true)[0].Text;
        }

        private static object[] Row(C1FlexGrid grid, int row)
        {
            return Enumerable.Range(0, grid.Cols.Count).Select(col => grid[row, col]).ToArray();
        }

        [Fact]
        public void StartRecordsTheRegenerationAndShowsEachCheckAgainstTheProductsLimits()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid monitors = Grid(page, "c1FlexGridMonitorParameters");
                Assert.Equal(new object[] { "Name", "Value", "Unit" }, Row(monitors, 0));
                Assert.Equal(new object[] { "Aftertreatment DPF Outlet Temperature", "255", "°C" }, Row(monitors, 2));
                Assert.Equal(new object[] { "Engine Coolant Temperature", "85", "°C" }, Row(monitors, 6));
                Assert.Equal("The test is not running.", Status(page));

                // The sample ECM reports the regeneration recorded at once: its logs are checked
                // (product 5: start DOC inlet temperature at least 250, DPF outlet at most 700,
                // delta pressure 2-15 kPa, at least 50 h between regenerations) and the test is
                // stopped on the ECM.
                ((Button)Find(page, "Start")).PerformClick();
                C1FlexGrid results = Grid(page, "c1FlexGridTestResults");
                Assert.True(PumpUntil(() => Status(page) == "The analysis is complete."), Status(page));
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal(new object[] { "Start DOC Inlet Temperature", "240 (>= 250)", "Fail" }, Row(results, 1));
                Assert.Equal(new object[] { "Maximum DPF Outlet Temperature During Regeneration", "655 (<= 700)", "Pass" }, Row(results, 2));
                Assert.Equal(new object[] { "Maximum DPF Delta Pressure During Regeneration", "14 (>= 2 <= 15)", "Pass" }, Row(results, 3));
                Assert.Equal(new object[] { "Aftertreatment History Regeneration Log", "20 (>= 50)", "Fail" }, Row(results, 4));
                // The DOC efficiency log's latest record (68 %) reads through the kernel.
                Assert.Equal(new object[] { "Aftertreatment DOC Efficiency", "68 (>= 60)", "Pass" }, Row(results, 5));
                C1FlexGrid faults = Grid(page, "c1FlexGridFaults");
                Assert.Equal(3, faults.Rows.Count);
                Assert.Equal("Aftertreatment History Regeneration Log", faults[2, 0]);
                Assert.True(Find(page, "Print").Enabled);
            });
        }

        [Fact]
        public void AConditionTheEcmReportsRefusesTheStart()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(CoolantTemperature, "40", null);
                ((Button)Find(page, "Start")).PerformClick();
                Assert.Equal("The engine is not warm: let the coolant warm up, then select Start.", Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal(1, Grid(page, "c1FlexGridTestResults").Rows.Count);
            });
        }
    }
}
