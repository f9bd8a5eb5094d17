/*
 * Drives the fuel level override page on a simulated ECM, both through its controls and directly
 * through its model, and checks the grid, the status text, the Apply button and how many control
 * requests reach the test operation. Each test runs inside OnPage, which hands it the page form,
 * the simulated device and the connection. The order of steps matters: Apply is disabled until
 * Start, and the request count is asserted exactly after each click.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.FuelLevelOverrideTest;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 064, the fuel level override test, opened by the host example on a simulated ECM: the
    /// monitor grid shows the manual and the actual fuel level the ECM reports, and the manual
    /// fuel level entered and applied after the host's Start reaches the ECM's test operation.
    /// </summary>
    public class FuelLevelOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.FuelLevelOverrideTestView.1";
        private const string ModelProgId = "Torlalor.FuelLevelOverrideTestModel.1";
        private const string Operation = "FUEL_LEVEL_OVERRIDE_TEST";

        private static string Status(Control page)
        {
            // Carriage returns are stripped so that expected texts can join their lines with "\n"
            // alone, as the applied-level check below does.
            return Find(page, "Status").Controls[0].Text.Replace("\r", "");
        }

        private static string Value(Control page, int row)
        {
            // Column 1 holds the value and column 0 the name. Row 1 is the manual fuel level and
            // row 2 the fuel level the ECM reports.
            return Convert.ToString(FindGrid(page)[row, 1]);
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static void Apply(Form page, int level)
        {
            // Single throws if the control is missing or appears more than once, so a changed
            // layout fails here rather than at a later assert.
            page.Controls.Find("stepValueNumericUpDown", true).OfType<NumericUpDownNullable>().Single().Value = level;
            Click(page, "Apply");
        }

        [Fact]
        public void HostOpensThePageWhichAppliesTheManualFuelLevelOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Before Start the manual level reads 0 and the ECM reports 62. The message
                // argument shows both values if the wait gives up.
                Assert.True(PumpUntil(() => Value(page, 1) == "0" && Value(page, 2) == "62"), Value(page, 1) + "/" + Value(page, 2));
                Assert.Equal(new[] { "Manual Fuel Level", "Fuel Level" }, new[] { FindGrid(page)[1, 0], FindGrid(page)[2, 0] });
                Assert.False(Find(page, "Apply").Enabled);

                Click(page, "Start");
                Apply(page, 35);
                // Start alone sends nothing (the second test sees 0 after Start), so this single
                // request is the applied level of 35.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.EndsWith("Fuel level override active.\nManual fuel level applied.", Status(page));
                Assert.True(PumpUntil(() => Value(page, 1) == "35" && Value(page, 2) == "35"), Value(page, 1) + "/" + Value(page, 2));

                Click(page, "Stop");
                // Stop adds the second request, after which the reported level returns to 62.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.EndsWith("Fuel level override inactive.", Status(page));
                Assert.False(Find(page, "Apply").Enabled);
                Assert.True(PumpUntil(() => Value(page, 2) == "62"), Value(page, 2));
            });
        }

        [Fact]
        public void AManualFuelLevelOutsideZeroToHundredPercentIsRefused()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                // Going through the model bypasses the numeric control, so out-of-range values
                // still reach the model's check.
                ITestModel model = (ITestModel)((ECMPropertyPage)page).Helper;
                // 101 and -1 each lie one step outside the accepted 0 to 100 range.
                foreach (int level in new[] { 101, -1 })
                {
                    model.SetUserInput = level;
                    model.SendOperationForNewValue();
                    Assert.EndsWith("The manual fuel level must be between 0 and 100 %.", Status(page));
                }

                // Neither refused value was sent, while 100, the upper bound, is accepted and sent
                // once.
                Assert.Equal(0, ControlRequests(device, Operation));
                Apply(page, 100);
                Assert.Equal(1, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void WithoutTheEcmTheAppliedLevelAndTheStopFailAndAreReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                // Disconnecting after Start makes the apply send nothing. Apply stays enabled so
                // the level can be tried again.
                connection.Disconnect(false);
                Apply(page, 20);
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.EndsWith("The ECM did not take the manual fuel level.", Status(page));
                Assert.True(Find(page, "Apply").Enabled);

                Click(page, "Stop");
                // The stop was not taken, so the test is still active.
                Assert.True(((ECMTESTAPILib.IECMTestPageOperation2)page).IsTestActive());
                ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
                Assert.Equal(new[] { "StartOperationFailed (0)", "StopOperationFailed (15047)" }, errors.Select(error => error.Controls["lblMessage"].Text));
                // The dialogs are closed because Application.OpenForms is shared, and later
                // lookups would otherwise still find them.
                Array.ForEach(errors, error => error.Close());
            });
        }
    }
}
