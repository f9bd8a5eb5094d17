/*
 * Tests the DPF deep clean regeneration page against a simulated ECM and reads its state from the
 * last line of its records text box, its active flag and the visibility of its Progress control.
 * Each Start is answered in advance with Answer; Click then presses the button and pauses. Report
 * sets the ECM's status parameter and then pauses 1800 ms, so the page can pick the new status up
 * before the assertions run. ControlRequests for the operation tells a refused Start, which leaves
 * the count unchanged, from one that reached the ECM.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ECMTESTAPILib;
using Nemesis;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 119, the AFT DPF deep clean regeneration test, opened by the host example on a simulated
    /// ECM: its records show the status the ECM reports, Start and Stop run the test operation,
    /// and the page follows the ECM while the regeneration runs.
    /// </summary>
    public class AftDpfDeepCleanRegenerationTestTests
    {
        private const string ViewProgId = "Torlalor.AFTDPFDeepCleanRegenerationTestView.1";
        private const string ModelProgId = "Torlalor.AFTDPFDeepCleanRegenerationTestModel.1";
        private const string Operation = "AFT_DPF_DEEP_CLEAN_REGENERATION_TEST";
        /// <summary>
        /// Setting this key to 0 makes the page report that the ECM does not support the
        /// regeneration, and Start is refused without a warning.
        /// </summary>
        private const uint Enable = 16825933;
        /// <summary>
        /// The tests write statuses here: 2 is followed by the completion record, 6 by the parking
        /// brake refusal and 15 by the engine protection record.
        /// </summary>
        private const uint Status = 16825934;

        private static RichTextBox Records(Control parent)
        {
            // Searches depth first for the first RichTextBox in control order; it returns null
            // when there is none, and then LastRecord throws.
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? Records(control)).FirstOrDefault(found => found != null);
        }

        /// <summary>The last line the records show.</summary>
        private static string LastRecord(Form page)
        {
            // TrimEnd drops trailing newlines so that Last gives the last line with text: "a\nb\n"
            // splits into "a" and "b", giving "b".
            return Records(page).Text.TrimEnd('\n').Split('\n').Last();
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(500);
        }

        /// <summary>The ECM reports a status; the page follows it within a monitor period.</summary>
        private static void Report(ProtocolSimDevice device, string status)
        {
            device.DataManager.SetParameterValue(Status, status, null);
            // The pause of 1800 ms is assumed to cover one monitor period of the page, as the
            // summary above says.
            Pump(1800);
        }

        private static bool IsActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        private static bool Progressing(Form page)
        {
            // Single requires exactly one control named Progress in the page; its Visible flag
            // shows whether the page still follows a running regeneration.
            return page.Controls.Find("Progress", true).Single().Visible;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmsStatusAndStartsAndStopsTheRegeneration()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal("Aftertreatment DPF Deep Clean Regeneration Test", page.Text);
                Assert.StartsWith("Instructions", Records(page).Text);
                Assert.Equal("Deep clean regeneration inactive.", LastRecord(page));

                // The answer is set before the click because the warning is shown while Start is
                // handling the click.
                Answer("OK");
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("Deep clean regeneration active.", LastRecord(page));
                Assert.True(IsActive(page));
                Assert.True(Progressing(page));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("Deep clean regeneration inactive.", LastRecord(page));
                Assert.False(IsActive(page));
                Assert.False(Progressing(page));
            });
        }

        [Fact]
        public void WhenTheEcmCompletesOrAConditionEndsTheRegenerationThePageRecordsItAndStopsFollowingIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Answer("OK");
                Click(page, "Start");
                // Completion from the ECM ends the run on the page side, with no request sent: the
                // count is still 1 when Stop is pressed below.
                Report(device, "2");
                Assert.Equal("Deep clean regeneration complete.", LastRecord(page));
                Assert.False(IsActive(page));
                Assert.False(Progressing(page));

                // Nothing runs any more: Stop sends nothing.
                Click(page, "Stop");
                // With nothing running, Stop sends nothing, so the count stays at the 1 from
                // Start.
                Assert.Equal(1, ControlRequests(device, Operation));

                // A completed regeneration may run again; engine protection ends it.
                Answer("OK");
                Click(page, "Start");
                // A completed regeneration can start again, which is the second request.
                Assert.Equal(2, ControlRequests(device, Operation));
                Report(device, "15");
                Assert.Equal("Not permitted: engine protection is active.", LastRecord(page));
                Assert.False(IsActive(page));
            });
        }

        [Fact]
        public void StartIsRefusedWhenTheUserCancelsAConditionProhibitsOrTheEcmDoesNotSupportIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Answer("Cancel");
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));

                // A prohibiting status is set before Start, so Start checks it and refuses without
                // sending the operation, even after OK is answered.
                device.DataManager.SetParameterValue(Status, "6", null);
                Answer("OK");
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("Not permitted: set the parking brake.", LastRecord(page));

                // Not supported: no warning is asked.
                device.DataManager.SetParameterValue(Enable, "0", null);
                // No Answer is given here because an unsupported ECM is expected to be refused
                // before any warning is shown.
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("The ECM does not support the deep clean regeneration.", LastRecord(page));
                Assert.False(IsActive(page));
            });
        }

        [Fact]
        public void ALostConnectionEndsTheRunningRegenerationAndAStartThatCannotReadTheEcmIsRefused()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Answer("OK");
                Click(page, "Start");
                Assert.True(IsActive(page));

                connection.Disconnect(false);
                // The fixed pause and the PumpUntil give the monitor time to find the lost
                // connection; the Assert.Equal after them checks the outcome.
                Pump(1800);
                PumpUntil(() => LastRecord(page) == "The test's data could not be read from the ECM.");
                Assert.Equal("The test's data could not be read from the ECM.", LastRecord(page));
                Assert.False(IsActive(page));
                Assert.False(Progressing(page));

                // Start cannot read the ECM: it is refused, and the records say so once more.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // The read failure is recorded once when the connection is lost and once more by
                // this refused Start, hence two matching lines.
                Assert.Equal(2, Records(page).Lines.Count(line => line == "The test's data could not be read from the ECM."));
            });
        }
    }
}
