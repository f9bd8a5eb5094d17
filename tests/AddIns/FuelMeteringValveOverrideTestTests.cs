/*
 * Exercises the injector override page on a simulated ECM: six injector check boxes, Select and
 * Restore buttons, a status text, and the ECM parameters that the device's DataManager reads and
 * writes. Where the override must succeed, the tests first set the engine speed to "0". Left as
 * loaded, the ECM aborts the override at once, as the abort test shows. Each Click pumps messages
 * for 300 ms so the page can handle the ECM's reply before the asserts run. The count of control
 * requests on the operation checks each Select, Restore and close.
 */
using System.Linq;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 117, the JALNOTEC fuel metering valve injector override (contracts only: its model, view and
    /// presenter are written here), opened by the host example on a simulated ECM: the page lists
    /// the ECM's injectors, Select overrides those chosen and Restore gives them back.
    /// </summary>
    public class FuelMeteringValveOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.FuelMeteringValveInjectorOverrideView.1";
        private const string ModelProgId = "Torlalor.FuelMeteringValveInjectorOverrideModel.1";
        private const string Operation = "FUEL_METERING_VALVE_INJECTOR_OVERRIDE_TEST";
        private const uint EngineSpeed = 0x00120001;
        private const uint OverrideState = 0x01170004;
        /// <summary>
        /// This is the first of six consecutive injector state parameters, one per injector.
        /// </summary>
        private const uint FirstInjectorState = 0x01170011;
        private const string Active = "The override is active.";
        private const string Inactive = "The override is inactive.";

        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static CheckBox[] Injectors(Control page)
        {
            return Find(page, "Injectors").Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<CheckBox>().ToArray();
        }

        private static string[] EcmInjectorStates(Nemesis.ProtocolSimDevice device)
        {
            // Injector n is read from FirstInjectorState + (n - 1); for example, injector 5 is
            // FirstInjectorState + 4.
            return Enumerable.Range(0, 6).Select(i => device.DataManager.GetStringParameterValue(FirstInjectorState + (uint)i)).ToArray();
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // The pump lets the click's request and the page's resulting updates be processed
            // before the caller asserts.
            Pump(300);
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>The messages of the errors shown; the errors are closed.</summary>
        private static string[] ShownErrors()
        {
            // ToArray takes a snapshot, because closing a form changes Application.OpenForms while
            // it would still be enumerated.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            // The messages are read before Close disposes the dialogs.
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }
            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichOverridesTheInjectorsSelectedAndRestoresThem()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, Injectors(page).Select(box => box.Text));
                Assert.Equal(Inactive, Status(page));
                // Both buttons stay disabled until an injector is chosen and an override is
                // running.
                Assert.False(Find(page, "Select").Enabled);
                Assert.False(Find(page, "Restore").Enabled);

                // The shell's Start with no injector chosen sends nothing and tells what to do.
                Click(page, "Start");
                Assert.Equal("Choose the injectors to override, then press Select. Restore gives them back to the ECM.", Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));

                // With the engine speed at "0" the ECM accepts the override. Boxes 1 and 4 are
                // injectors 2 and 5.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Injectors(page)[1].Checked = true;
                Injectors(page)[4].Checked = true;
                Assert.True(Find(page, "Select").Enabled);
                Click(page, "Select");
                Assert.Equal(1, ControlRequests(device, Operation));
                // Injectors 2 and 5 read "2", the other four "1", matching the boxes checked at
                // indices 1 and 4.
                Assert.Equal(new[] { "1", "2", "1", "1", "2", "1" }, EcmInjectorStates(device));
                Assert.Equal(Active, Status(page));
                Assert.True(IsTestActive(page));
                // The injector panel is locked while the override runs, so the selection cannot
                // change under it.
                Assert.False(Find(page, "Injectors").Controls.OfType<FlowLayoutPanel>().Single().Enabled);
                Assert.False(Find(page, "Select").Enabled);

                Click(page, "Restore");
                Assert.Equal(2, ControlRequests(device, Operation));
                // The restore sets all six injectors back to "1".
                Assert.Equal(new[] { "1", "1", "1", "1", "1", "1" }, EcmInjectorStates(device));
                Assert.Equal(Inactive, Status(page));
                Assert.False(IsTestActive(page));
                Assert.True(Find(page, "Select").Enabled);
                Assert.False(Find(page, "Restore").Enabled);

                // Selected again, the override is restored when the page closes.
                Click(page, "Select");
                page.Close();
                // The second Select is the third request and the restore on close is the fourth.
                Assert.Equal(4, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(OverrideState));
            });
        }

        [Fact]
        public void AnAbortTheEcmReportsEndsTheOverride()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the engine running the ECM aborts the override at once.
                Injectors(page)[0].Checked = true;
                Click(page, "Select");
                Assert.Equal(1, ControlRequests(device, Operation));
                // The engine speed is left as loaded here, so the ECM aborts. The request still
                // counts, and Select stays enabled for another try.
                Assert.Equal("The override was aborted: the engine is running. Stop the engine and select the injectors again.", Status(page));
                Assert.False(IsTestActive(page));
                Assert.True(Find(page, "Select").Enabled);

                // An abort the ECM reports while it runs ends it.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Select");
                Assert.True(IsTestActive(page));
                // The override state is set to the value this test ties to the fuel-system abort
                // status asserted below.
                device.DataManager.SetParameterValue(OverrideState, "32", null);
                // The page only learns of the abort while messages are pumped, so the test waits
                // rather than checking at once.
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The override was aborted by the fuel system.", Status(page));
                // After the abort the panel is editable again and there is nothing left to
                // restore.
                Assert.True(Find(page, "Injectors").Controls.OfType<FlowLayoutPanel>().Single().Enabled);
                Assert.False(Find(page, "Restore").Enabled);
            });
        }

        [Fact]
        public void AStartWithoutTheEcmIsReportedAndSendsNothing()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Injectors(page)[2].Checked = true;
                // The connection drops after the injector is chosen but before Select, so only the
                // start can fail.
                connection.Disconnect(false);
                Click(page, "Select");
                Assert.Equal(new[] { "StartOperationFailed (0)" }, ShownErrors());
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void ARestoreTheEcmDoesNotTakeIsReportedAndLeavesTheOverrideRunning()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Injectors(page)[2].Checked = true;
                Click(page, "Select");
                connection.Disconnect(false);
                Click(page, "Restore");
                // The count stays at 1, the Select; the restore never reached the ECM.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(IsTestActive(page));
                // Restore stays enabled so the user can try again.
                Assert.True(Find(page, "Restore").Enabled);
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, ShownErrors());

                // Closing the page tries the restore once more.
                page.Close();
                // Closing retries the restore, which fails again with the same error.
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, ShownErrors());
            });
        }
    }
}
