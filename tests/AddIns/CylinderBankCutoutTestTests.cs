/*
 * Drives the cylinder bank cutout page through the host on a simulated ECM. Each test acts as a
 * user would: it checks boxes, clicks buttons and radio buttons, and answers prompts. It then
 * asserts on the page's labels and grid, on the ECM's parameter values, and on how many control
 * requests the ECM logged. A prompt's answer is given with Answer before the click that raises it.
 * Caution and idle boxes are checked before the clicks that need them, since the page refuses
 * those clicks otherwise.
 */
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 042, the JALNOTEC cylinder bank cutout test (the part holds its presenter: its model, view
    /// and contracts are written here), opened by the host example on a simulated ECM: the bank's
    /// deactivate cutout and mask override sub-tests run on the ECM, and the summary closes the run.
    /// </summary>
    public class CylinderBankCutoutTestTests
    {
        /// <summary>
        /// The view and model ProgIDs that OnPage receives to build the page under test.
        /// </summary>
        private const string ViewProgId = "Torlalor.CylinderBankCutoutTestView.1";
        private const string ModelProgId = "Torlalor.CylinderBankCutoutTestModel.1";
        private const string Deactivate = "CYLINDER_CUTOUT_THERMAL_MANAGEMENT_DEACTIVATE";
        private const string MaskOverride = "CYLINDER_CUTOUT_MASK_OVERRIDE";
        /// <summary>
        /// Parameter tokens on the simulated ECM, read and written through the device's data
        /// manager to set up or check the ECM's side.
        /// </summary>
        private const uint EngineSpeed = 0x00120001;
        private const uint CutoutEnable = 16826928;
        private const uint DeactivateStatus = 16826977;
        private const uint MaskOverrideStatus = 16826978;

        /// <summary>
        /// Controls.Find searches all nested children, and Single throws when no control or more
        /// than one carries the name. A renamed or duplicated label fails the test here rather than
        /// at the assertion.
        /// </summary>
        private static string Shown(Control page, string name)
        {
            return page.Controls.Find(name, true).Single().Text;
        }

        /// <summary>
        /// Any control that is not a radio button is cast to Button, so text that matches some
        /// other control type throws InvalidCastException.
        /// </summary>
        private static void Click(Form page, string text)
        {
            Control control = Find(page, text);
            if (control is RadioButton bank)
            {
                bank.PerformClick();
            }
            else
            {
                ((Button)control).PerformClick();
            }
            // Pumping after the click lets the page handle the click's events before the caller
            // asserts on the result.
            Pump(200);
        }

        /// <summary>
        /// Sets Checked without pumping, so the effect is seen on the next click that pumps.
        /// </summary>
        private static void Check(Form page, string text)
        {
            ((CheckBox)Find(page, text)).Checked = true;
        }

        /// <summary>
        /// How often the ECM was asked to start or stop a cutout: both operations take the same
        /// inputs, so the ECM's request table counts them in one row under the last one's name.
        /// </summary>
        private static int CutoutRequests(Nemesis.ProtocolSimDevice device)
        {
            return ControlRequests(device, Deactivate) + ControlRequests(device, MaskOverride);
        }

        private static bool IsTestActive(Form page)
        {
            // The cast throws if the page does not implement IECMTestPageOperation2.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>The messages of the errors shown; the errors are closed.</summary>
        private static string[] ShownErrors()
        {
            // ToArray takes a snapshot before any dialog is closed, because closing a form removes
            // it from Application.OpenForms while it is being enumerated.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            // Each message is read before its dialog closes; a dialog with no lblMessage control
            // throws NullReferenceException here.
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }
            return messages;
        }

        /// <summary>Takes in the caution and starts the test from the host's bar.</summary>
        private static void Start(Form page)
        {
            // The caution box is checked before Start because a Start with it unchecked shows an
            // error instead of running the test.
            Check(page, "I have read the caution");
            Click(page, "Start");
        }

        [Fact]
        public void HostOpensThePageWhichRunsBothCutoutsOnTheBankChosenAndEndsWithTheSummary()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Before Start the deactivate result reads N/A and Mask Override is disabled.
                Assert.Equal("Cylinder Bank Cutout Test", page.Text);
                Assert.Equal("N/A", Shown(page, "lblDeactivateResult"));
                Assert.False(Find(page, "Mask Override").Enabled);

                // The bank the ECM has selected is offered; the user chooses the other.
                Start(page);
                Assert.True(IsTestActive(page));
                Assert.Equal("Choose the cylinder bank, then run the deactivate cutout and the mask override.", Shown(page, "rtbMessage"));
                // After Start, Cylinder Bank 1 is preselected and the first data cell of the grid
                // reads "0".
                Assert.True(((RadioButton)Find(page, "Cylinder Bank 1")).Checked);
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal("0", grid[1, 1]);
                Click(page, "Cylinder Bank 2");

                // Deactivating without confirming the idle sends nothing.
                Answer("OK");
                // The OK answer is consumed, but with the idle box unchecked the ECM logs no
                // cutout request.
                Click(page, "Deactivate Cutout");
                Assert.Equal(0, CutoutRequests(device));

                Check(page, "The engine runs at idle");
                Answer("OK");
                Click(page, "Deactivate Cutout");
                // With idle confirmed, one request reaches the ECM and its deactivate status
                // becomes "1".
                Assert.Equal(1, CutoutRequests(device));
                Assert.Equal("1", device.DataManager.GetStringParameterValue(DeactivateStatus));
                Assert.Equal("Cutout active", Shown(page, "lblDeactivateResult"));
                Assert.Equal("Cutout active", Shown(page, "lblTestStatus"));
                // One cutout alone leaves the pass mark at "Not run"; it turns to Passed only
                // after the mask override runs too.
                Assert.Equal("Not run", Shown(page, "lblPassMark"));

                Click(page, "Mask Override");
                // The mask override adds a second request, and the grid cell that read "0" now
                // reads "42".
                Assert.Equal(2, CutoutRequests(device));
                Assert.Equal("1", device.DataManager.GetStringParameterValue(MaskOverrideStatus));
                Assert.Equal("Cutout active", Shown(page, "lblMaskOverrideResult"));
                Assert.Equal("42", grid[1, 1]);
                // After the run with Bank 2 chosen, the ECM's cutout-enable parameter reads "2".
                Assert.Equal("2", device.DataManager.GetStringParameterValue(CutoutEnable));
                Assert.Equal("\u2714 Passed", Shown(page, "lblPassMark"));

                // The ECM ends its cutouts: the summary is shown, and closed the run ends.
                Answer("OK");
                // Both statuses are reset to "0" to stand for the ECM ending its cutouts. The OK
                // answer is given first, ahead of the summary that follows, and PumpUntil waits
                // for the completion message.
                device.DataManager.SetParameterValue(DeactivateStatus, "0", null);
                device.DataManager.SetParameterValue(MaskOverrideStatus, "0", null);
                Assert.True(PumpUntil(() => Shown(page, "rtbMessage") == "The test is complete."));
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void AStartWithoutTheCutoutOrTheCautionRunsNothingAndQuitShowsTheSummary()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the cutout-enable parameter at "0", Start shows the configuration error and
                // the page reports the test as stopped.
                device.DataManager.SetParameterValue(CutoutEnable, "0", null);
                Start(page);
                Assert.Equal(new[] { "The ECM is not configured with the cylinder cutout." }, ShownErrors());
                Assert.False(IsTestActive(page));
                Assert.Equal("The test was stopped.", Shown(page, "rtbMessage"));

                // With the caution not taken in, no cutout is started.
                device.DataManager.SetParameterValue(CutoutEnable, "1", null);
                ((CheckBox)Find(page, "I have read the caution")).Checked = false;
                // Start and Mask Override each raise the caution error, so two identical messages
                // are collected and nothing is sent.
                Click(page, "Start");
                Click(page, "Mask Override");
                Assert.Equal(new[] { "Read the caution and check it, then press Start.", "Read the caution and check it, then press Start." }, ShownErrors());
                Assert.Equal(0, CutoutRequests(device));
                Click(page, "Stop");

                ((ComboBox)page.Controls.Find("cboQuestion", true).Single()).SelectedIndex = 1;
                Answer("OK");
                Start(page);
                Assert.Equal("The test is complete.", Shown(page, "rtbMessage"));
                Assert.Equal(0, CutoutRequests(device));
            });
        }

        [Fact]
        public void ACutoutTheEcmRefusesFailsTheTestAndStopOrClosingEndsTheCutoutsStarted()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // An engine speed of "0" makes Mask Override report it was not run, which marks
                // the test failed.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Start(page);
                Click(page, "Mask Override");
                Assert.Equal("Not run: no engine speed, start the engine", Shown(page, "lblMaskOverrideResult"));
                Assert.Equal("\u2718 Failed", Shown(page, "lblPassMark"));

                Check(page, "The engine runs at idle");
                Answer("OK");
                Click(page, "Deactivate Cutout");
                Assert.Equal("1", device.DataManager.GetStringParameterValue(DeactivateStatus));

                Click(page, "Stop");
                // After Stop the combined count stands at 4, and the deactivate status is back at
                // "0".
                Assert.Equal(4, CutoutRequests(device));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(DeactivateStatus));
                Assert.Equal("The test was stopped.", Shown(page, "rtbMessage"));
                Assert.False(IsTestActive(page));

                // A cutout left running is stopped when the page closes.
                Click(page, "Start");
                Answer("OK");
                Click(page, "Deactivate Cutout");
                Assert.Equal("1", device.DataManager.GetStringParameterValue(DeactivateStatus));
                // Closing the page with the deactivate cutout running raises the count to 6 and
                // resets its status to "0".
                page.Close();
                Assert.Equal(6, CutoutRequests(device));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(DeactivateStatus));
            });
        }

        [Fact]
        public void ACutoutTheEcmCannotBeAskedForIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Start(page);
                // The connection drops after Start, so Mask Override shows the start error. No
                // request is logged and its result stays N/A.
                connection.Disconnect(false);
                Click(page, "Mask Override");
                Assert.Equal(new[] { "The ECM did not start the cutout." }, ShownErrors());
                Assert.Equal(0, CutoutRequests(device));
                Assert.Equal("N/A", Shown(page, "lblMaskOverrideResult"));
            });
        }
    }
}
