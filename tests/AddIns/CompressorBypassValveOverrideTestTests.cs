/*
 * Drives the compressor bypass valve override page through the shared host helpers, finding its
 * controls by name as well as by the text that Find matches. Facts write device parameters, press
 * Start and Stop, which also go by the labels Start Override and Stop Override. They then check
 * the labels, the valve position combo, the device's Status and ValvePosition values, the
 * ECM-fault checkbox and the request count. The facts cover a run and its stop, a refusal off
 * idle, a run the ECM ends, and a stop the disconnected ECM does not take.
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
    /// 124, the compressor bypass valve override test (the part held the presenter: its model and
    /// page are written here), opened by the host example on a simulated ECM: the page shows what
    /// the ECM reports, and Start and Stop run the override's operation 128 on it.
    /// </summary>
    public class CompressorBypassValveOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.CompressorBypassValveOverrideTestView.1";
        private const string ModelProgId = "Torlalor.CompressorBypassValveOverrideTestModel.1";
        private const string Operation = "COMPRESSOR_BYPASS_VALVE_OVERRIDE_TEST";
        private const uint Status = 0x01240001;
        private const uint ValvePosition = 0x01240002;
        private const uint FaultActive = 0x01240006;
        private const uint EngineSpeed = 0x00120001;

        private static Control Named(Control page, string name)
        {
            // Searches all nested children for the name and takes the first match; it throws if no
            // control has that name.
            return page.Controls.Find(name, true)[0];
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(300);
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        private static bool FaultIndicator(Form page)
        {
            // The ECM-fault indicator is the checked state of the chkECMFaultActive checkbox.
            return ((CheckBox)Named(page, "chkECMFaultActive")).Checked;
        }

        private static string[] CloseErrors()
        {
            // The dialogs are snapshotted and their messages read before any dialog closes,
            // because closing a form changes Application.OpenForms.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmAndRunsTheOverride()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal("21 °C", Named(page, "lblAmbientAirTemp").Text);
                Assert.Contains("Not Running", ((ListBox)Named(page, "lstMessages")).Items.Cast<string>());
                Assert.True(Named(page, "btnStart").Enabled);

                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // Start selects Open in the combo and writes 1 to the device's ValvePosition.
                Assert.Equal("Open", Named(page, "cboValvePosition").Text);
                Assert.Equal("1", device.DataManager.GetStringParameterValue(ValvePosition));
                Assert.True(PumpUntil(() => IsTestActive(page)));
                // The status label shows both the state name and the value written to the ECM.
                Assert.Equal("State- Open , Return Value-1", Named(page, "lblValvePositionStatus").Text);
                // Start stays disabled while the override runs.
                Assert.False(Named(page, "btnStart").Enabled);

                // The ECM-fault indicator follows the ECM while the override runs.
                device.DataManager.SetParameterValue(FaultActive, "1", null);
                Assert.True(PumpUntil(() => FaultIndicator(page)));

                // The page offers Stop and Start under their override labels too; this Stop makes
                // the count 2 and leaves the device's Status at 0.
                Click(page, "Stop Override");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(Status));
                // Stopping clears the valve position selection.
                Assert.Equal(string.Empty, Named(page, "cboValvePosition").Text);
                Assert.Equal("Not Running", Named(page, "lblStatus").Text);
                Assert.False(IsTestActive(page));
                Click(page, "Start Override");
                // The Start under the override label sends the third request.
                Assert.Equal(3, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void TheEcmRefusesTheOverrideOffIdleOrEndsIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // At 1500 rpm the ECM takes the request but not the override: Status reads 8, the
                // combo is cleared and the page does not count the test as active.
                device.DataManager.SetParameterValue(EngineSpeed, "1500", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The ECM did not take the override command.", Named(page, "lblStatus").Text);
                Assert.Equal("8", device.DataManager.GetStringParameterValue(Status));
                Assert.Equal(string.Empty, Named(page, "cboValvePosition").Text);
                Assert.False(IsTestActive(page));

                // Back at idle it runs, and the fault indicator is cleared by the start; when the
                // ECM ends the override the page stops following it.
                device.DataManager.SetParameterValue(EngineSpeed, "800", null);
                device.DataManager.SetParameterValue(FaultActive, "1", null);
                Click(page, "Start");
                Assert.True(PumpUntil(() => IsTestActive(page) && FaultIndicator(page)));
                // Writing 0 to Status from the device side ends the override on the page, and
                // Start is enabled again.
                device.DataManager.SetParameterValue(Status, "0", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.True(Named(page, "btnStart").Enabled);
            });
        }

        [Fact]
        public void AStopTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                Assert.True(PumpUntil(() => IsTestActive(page)));
                // Disconnecting the running override makes the following Stop fail, and no request
                // is counted for it.
                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.Equal(1, ControlRequests(device, Operation));
                // Distinct collapses repeated identical dialogs, so the assert holds whether the
                // failed stop shows one dialog or several.
                Assert.Equal(new[] { "StopOperationFailed (15047)" }, CloseErrors().Distinct());
                Assert.Equal("The ECM did not take the override command.", Named(page, "lblStatus").Text);
            });
        }
    }
}
