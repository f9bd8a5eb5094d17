using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 130, the vehicle range (its view and presenter written here, the model's members filled),
    /// opened by the host example on a simulated ECM: the grids show what the ECM holds, the method
    /// chosen and an input applied are written to it, and an input that is not a number that is not negative is not.
    /// </summary>
    public class VehicleRangeTests
    {
        private const string ViewProgId = "Torlalor.INSITE.VehicleRangeView.1";
        private const string ModelProgId = "Torlalor.INSITE.VehicleRangeModel.1";

        private static DataGridView Grid(Form page, string name)
        {
            return (DataGridView)page.Controls.Find(name, true).Single();
        }

        private static void Apply(Form page, string value)
        {
            Grid(page, "gridInput").Rows[1].Cells[1].Value = value;
            ((Button)page.Controls.Find("btnApply", true).Single()).PerformClick();
        }

        [Fact]
        public void HostOpensThePageWhichWritesTheMethodAndInputAndRefusesANegativeValue()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.True(PumpUntil(() => Grid(page, "gridOutput").Rows.Count == 3));
                Assert.Equal("650", Grid(page, "gridOutput").Rows[0].Cells[1].Value);
                Assert.Equal("80", Grid(page, "gridInput").Rows[1].Cells[1].Value);
                Assert.Equal(new[] { "Distance Input km", "Fuel Input L", "Time Input h", "Vehicle Range km", "Instantaneous Fuel Economy km/L", "Total Average Fuel Economy km/L" },
                    new[] { "gridInput", "gridOutput" }.SelectMany(grid => Grid(page, grid).Rows.Cast<DataGridViewRow>()).Select(row => row.Cells[0].Value + " " + row.Cells[2].Value));

                ((RadioButton)page.Controls.Find("rbFuel", true).Single()).Checked = true;
                Assert.Equal("2", device.DataManager.GetStringParameterValue(0x01300001));

                Apply(page, "120");
                Assert.Equal("120", Grid(page, "gridInput").Rows[1].Cells[1].Value);
                Assert.Equal("120", device.DataManager.GetStringParameterValue(0x01300003));

                // Not a number that is not negative: refused by the page, not written.
                Apply(page, "-5");
                Assert.Equal("120", device.DataManager.GetStringParameterValue(0x01300003));
                Assert.NotNull(Find(page, "Choose a method with an input and enter a number."));
            });
        }
    }
}
