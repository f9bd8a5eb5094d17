/*
 * Opens the fuel injector reset page through the host on a simulated ECM and follows each reset
 * from the page's status lines and the simulator's request table. Reset takes the ticked injector
 * check boxes and arms the reset on the ECM. It then writes each injector's position to the enable
 * parameter along with the reset command. Writes counts those writes per parameter. The last two
 * tests call the logic's support check directly, once with no ECM behind it and once against
 * capability values set on the simulator.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Nemesis;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.FuelInjectorReset;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 058, the fuel injector reset logic (its page written here), opened by the host example on a
    /// simulated ECM: the page shows the ECM's injectors, and Reset arms the reset on the ECM and
    /// resets each selected injector there.
    /// </summary>
    public class FuelInjectorResetLogicTests
    {
        private const string ViewProgId = "Torlalor.FuelInjectorResetView.1";
        private const string ModelProgId = "Torlalor.FuelInjectorResetLogic.1";
        private const uint Capability = 0x00580001;
        private const uint Enable = 16824632;
        private const uint StartStop = 1040441;
        private const uint Cylinders = 16788878;

        private static string Status(Control page)
        {
            // The Status control's first child holds the text; each step of a reset adds a line to
            // it.
            return Find(page, "Status").Controls[0].Text;
        }

        private static bool Completed(Control page)
        {
            // The logic waits 10 s after it starts before it arms the reset.
            return PumpUntil(() => Find(page, "Reset").Enabled) || PumpUntil(() => Find(page, "Reset").Enabled);
        }

        private static CheckBox[] Injectors(Control page)
        {
            // The check boxes sit inside the Injectors control's first child, in page order, so
            // index 0 is Injector 1.
            return Find(page, "Injectors").Controls[0].Controls.OfType<CheckBox>().ToArray();
        }

        /// <summary>How many values were written to the ECM's parameter.</summary>
        private static int Writes(ProtocolSimDevice device, uint token)
        {
            // Sums the Count column of every Write row in the simulator's request table whose name
            // contains the parameter's name.
            return device.IncomingRequestTable.Rows.Cast<DataRow>()
                .Where(row => Convert.ToString(row["RqstType"]) == "Write" && Convert.ToString(row["Name"]).Contains(device.DataManager.GetParameterName(token)))
                .Sum(row => Convert.ToInt32(row["Count"]));
        }

        [Fact]
        public void PageShowsTheEcmsInjectorsAndResetsTheSelectedOnesOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.NotNull(Find(page, "Number of injectors: 6"));
                CheckBox[] injectors = Injectors(page);
                Assert.Equal(Enumerable.Range(1, 6).Select(i => "Injector " + i), injectors.Select(injector => injector.Text));

                // Indexes 1 and 4 tick Injector 2 and Injector 5.
                injectors[1].Checked = true;
                injectors[4].Checked = true;
                // The OK answer is set before the click that brings up the confirmation.
                Answer("OK");
                ((Button)Find(page, "Reset")).PerformClick();
                // Reset stays disabled while the reset runs; Completed waits for it to be enabled
                // again.
                Assert.False(Find(page, "Reset").Enabled);
                // The status text is passed as the failure message, so a failed wait shows how far
                // the reset got.
                Assert.True(Completed(page), Status(page));

                Assert.Equal(new[] { "Reset started: the ECM is being prepared.", "Resetting injector 2.", "Resetting injector 5.", "The reset is complete." }, Status(page).Split('\n'));
                // Armed once (1), then each injector's position went to the enable with the reset command (3).
                Assert.Equal(3, Writes(device, Enable));
                Assert.Equal(3, Writes(device, StartStop));
                // The last values written stay on the ECM: the enable holds 5 and the start/stop
                // holds 3.
                Assert.Equal("5", device.DataManager.GetStringParameterValue(Enable));
                Assert.Equal("3", device.DataManager.GetStringParameterValue(StartStop));
            });
        }

        [Fact]
        public void InjectorTheEcmHasNoChannelForIsRefusedAndTheFailureReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The ECM now gives four cylinders: injector 5 has no position, and the ECM refuses
                // the position 0 it gets.
                device.DataManager.SetParameterValue(Cylinders, "4", null);
                CheckBox[] injectors = Injectors(page);
                injectors[1].Checked = true;
                injectors[4].Checked = true;
                ((Button)Find(page, "Reset")).PerformClick();
                Assert.True(Completed(page), Status(page));

                // The fourth status line carries the numeric code of
                // ECMServicesErrorCodes.ErrorFromECU, which is the code reported when the ECM
                // refuses the position.
                Assert.Equal(new[] { "Reset started: the ECM is being prepared.", "Resetting injector 2.", "Resetting injector 5.", "The reset failed (error " + (int)ECMServicesErrorCodes.ErrorFromECU + ")." }, Status(page).Split('\n'));
                // After the refused write for injector 5, the enable still holds the value written
                // for injector 2.
                Assert.Equal("2", device.DataManager.GetStringParameterValue(Enable));
            });
        }

        [Fact]
        public void ResetWithNoInjectorSelectedSendsNothingToTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                ((Button)Find(page, "Reset")).PerformClick();
                // With nothing ticked the page reports this line instead of starting the reset.
                Assert.True(PumpUntil(() => Status(page) == "No injector was selected: nothing was reset."), Status(page));
                Assert.True(Find(page, "Reset").Enabled);
                // The enable and start/stop parameters were not written at all.
                Assert.Equal(0, Writes(device, Enable) + Writes(device, StartStop));
            });
        }

        [Fact]
        public void WithoutItsEcmTheCheckAnswersInvalidApplicationState()
        {
            // The logic is made on its own, with no page or ECM behind it, so the check has
            // nothing to read.
            FeatureSupportedStatus supported = ((IFuelInjectorResetHelper)new FuelInjectorResetLogic()).IsFeatureSupported();
            Assert.False(supported.IsSupported);
            Assert.Equal(FuelInjectorResetConstants.InvalidApplicationState, supported.StatusCode);
        }

        [Fact]
        public void EcmSupportsTheResetWhenBit12OfItsCapabilityIsSet()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                var logic = (IFuelInjectorResetHelper)((ECMPropertyPage)page).Helper;

                // 8191 sets bits 0 through 12, so bit 12 is among them.
                device.DataManager.SetParameterValue(Capability, "8191", null);
                FeatureSupportedStatus supported = logic.IsFeatureSupported();
                Assert.True(supported.IsSupported);
                Assert.Equal(FuelInjectorResetConstants.FeatureIsEnabled, supported.StatusCode);

                // 4095 sets only bits 0 through 11, and 8192 sets only bit 13, so neither has bit
                // 12 set.
                foreach (string capability in new[] { "4095", "8192" })
                {
                    device.DataManager.SetParameterValue(Capability, capability, null);
                    supported = logic.IsFeatureSupported();
                    Assert.False(supported.IsSupported);
                    // A capability without bit 12 is reported as not supported, but the status
                    // code is OperationSuccess, so a successful read is kept apart from a failure.
                    Assert.Equal(FuelInjectorResetConstants.OperationSuccess, supported.StatusCode);
                }
            });
        }
    }
}
