/*
 * Tests two maintenance-reset pages in the add-in host against a simulated ECM. Each test body
 * runs inside OnPage, which passes it the page, the simulated device and the connection. Each
 * class has a private Reset helper that drives the page as a user would: it chooses a component
 * and presses the reset button. Meanwhile a WinForms timer closes each message box with OK and
 * counts it. The assertions compare that count, the number of control requests the device logged
 * for the reset operation, and the status text the page shows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 021, AFT SCR maintenance v2: the page shows the feature status the simulated ECM reports,
    /// and its reset of the chosen component runs the reset operation on the ECM.
    /// </summary>
    public class AftScrMaintenance2Tests
    {
        private const string ViewProgId = "Torlalor.AFTSCRMaintenance2View.1";
        private const string ModelProgId = "Torlalor.AFTSCRMaintenance2Model.1";
        /// <summary>
        /// Passed to ControlRequests to count the reset requests the simulated device received.
        /// </summary>
        private const string ResetOperation = "AFT_SCR_MAINTENANCE_RESET";

        /// <summary>
        /// Depth-first search of the control tree. Each child either is a ComboBox or is searched
        /// in turn, the lazy LINQ chain stops at the first non-null result, and the result is null
        /// when the tree has none.
        /// </summary>
        private static ComboBox Components(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as ComboBox ?? Components(control)).FirstOrDefault(found => found != null);
        }

        private static string Status(Control page)
        {
            // When the page has no RichTextBox, FindStatus returns null and reading Text throws,
            // which fails the test instead of comparing against an empty status.
            return FindStatus(page).Text;
        }

        /// <summary>
        /// Same depth-first search as Components, in child order, for the first RichTextBox.
        /// </summary>
        private static RichTextBox FindStatus(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// Chooses the component and presses Reset; gives how many messages the page showed (each
        /// closed with OK, as a user would).
        /// </summary>
        private static int Reset(Form page, string component)
        {
            // Counts the message boxes the timer closed; it is read only after the timer stops,
            // and every increment runs on this UI thread.
            int shown = 0;
            // A WinForms timer ticks only while this thread pumps messages. A modal message box
            // runs its own message loop, so the tick still fires while that message waits for OK.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Messages are recognised by the type name of their form, found among the
                // application's open forms.
                Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                if (message != null)
                {
                    shown++;
                    ((Button)Find(message, "OK")).PerformClick();
                }
            };
            timer.Start();
            // Choosing a component is what lets Reset run; the first test checks that the button
            // is disabled before any choice.
            Components(page).SelectedItem = component;
            ((Button)Find(page, "Reset")).PerformClick();
            // Pumping 300 ms (three ticks) after the click gives a message that opens after the
            // click returns time to be found and closed before the count is read.
            Pump(300);
            // Stopping the timer here keeps this call's timer from counting or closing a message
            // shown later, outside this helper.
            timer.Stop();
            return shown;
        }

        [Fact]
        public void PageShowsTheEcmStatusAndResetsTheChosenComponentOnIt()
        {
            // The body runs with the opened page, the simulated device and its connection.
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Before any component is chosen, the page shows the idle status and keeps Reset
                // disabled.
                Assert.Equal("No replacement reset is active.", Status(page));
                Assert.False(Find(page, "Reset").Enabled);

                // A successful reset shows exactly one message and sends exactly one control
                // request for the reset operation.
                Assert.Equal(1, Reset(page, "SCR Catalyst Replacement"));
                Assert.Equal(1, ControlRequests(device, ResetOperation));
                Assert.Equal("SCR catalyst replacement reset complete.", Status(page));
            });
        }

        [Fact]
        public void ResettingTheSameComponentAgainIsRefusedWithoutTheKeyOffMessageAndAnotherComponentResets()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(1, Reset(page, "Aftertreatment Dosing Unit Replacement"));
                Assert.Equal("Aftertreatment dosing unit replacement reset complete.", Status(page));

                // The repeat shows no message and the refusal appears as the status; the request
                // count further down shows that the repeat still reached the ECM.
                Assert.Equal(0, Reset(page, "Aftertreatment Dosing Unit Replacement"));
                Assert.Equal("This component was the last one reset; the same reset cannot be repeated.", Status(page));

                Assert.Equal(1, Reset(page, "Aftertreatment Outlet NOx Sensor Replacement"));
                Assert.Equal("Aftertreatment outlet NOx sensor replacement reset complete.", Status(page));
                // Three requests for three resets: 1 + 1 for the refused repeat + 1. The page
                // therefore does not block the repeat itself.
                Assert.Equal(3, ControlRequests(device, ResetOperation));
                // After a refusal and a further reset, Reset stays enabled for the next choice.
                Assert.True(Find(page, "Reset").Enabled);
            });
        }

        [Fact]
        public void AResetThatCannotReachTheEcmIsReportedAsFailed()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // With the connection dropped before the reset, no message opens, no request
                // reaches the device, and the page reports the failure as its status.
                connection.Disconnect(false);
                Assert.Equal(0, Reset(page, "Aftertreatment Intake NOx Sensor Replacement"));
                Assert.Equal("The reset could not be performed. Check the connection to the ECM and try again.", Status(page));
                Assert.Equal(0, ControlRequests(device, ResetOperation));
            });
        }
    }

    /// <summary>
    /// 006, AFT SCR maintenance: the page resets through the ConMan worker (187) on the simulated
    /// ECM and shows what the ECM reports.
    /// </summary>
    public class AftScrMaintenanceTests
    {
        private const string ViewProgId = "Torlalor.AFTSCRMaintenanceView.1";

        private const string ModelProgId = "Torlalor.AFTSCRMaintenanceModel.1";

        private const string ResetOperation = "AFT_SCR_MAINTENANCE_RESET";

        /// <summary>
        /// Line the page writes ahead of the ECM's status once a reset was sent. The system reset
        /// shows this sentence alone, without the line break.
        /// </summary>
        private static readonly string Sent = "The reset was sent to the ECM." + Environment.NewLine;

        private static Control Named(Form page, string name)
        {
            // Searches all descendants by Name; Single throws unless exactly one control has that
            // name, so a renamed or duplicated control fails loudly.
            return page.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Chooses a replacement option with the status check and resets; gives how many (key off)
        /// messages the page showed, each answered OK.
        /// </summary>
        private static int Reset(Form page, int option)
        {
            int shown = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                if (message != null)
                {
                    shown++;
                    ((Button)Find(message, "OK")).PerformClick();
                }
            };
            // The timer starts before the click so that a message opened by the click is answered
            // while PerformClick is still running.
            timer.Start();
            ((ComboBox)Named(page, "cboReplacementOptions")).SelectedIndex = option;
            ((CheckBox)Named(page, "chkPerformInducementCheck")).Checked = true;
            ((Button)Named(page, "btnPerformReset")).PerformClick();
            Pump(300);
            timer.Stop();
            return shown;
        }

        [Fact]
        public void HostOpensThePageWhoseResetReachesTheEcmWhichRefusesTheSameComponentTwice()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                ComboBox options = (ComboBox)Named(page, "cboReplacementOptions");
                // Index 0 is Replace All and indices 1 and 2 are the components, so Reset(page, 1)
                // resets the SCR catalyst and Reset(page, 2) the dosing unit.
                Assert.Equal(new[] { "Replace All", "SCR Catalyst Replacement", "Aftertreatment Dosing Unit Replacement" }, options.Items.Cast<string>());
                Assert.NotNull(Find(page, "System Reset"));
                // Until an option is chosen, the inducement check is disabled.
                Assert.False(Named(page, "chkPerformInducementCheck").Enabled);

                Assert.Equal(1, Reset(page, 1));
                // The button still reads Reset after the reset completes.
                Assert.Equal("Reset", Named(page, "btnPerformReset").Text);
                Assert.Equal(1, ControlRequests(device, ResetOperation));
                Assert.Equal(Sent + "Status: SCR catalyst replacement complete", Named(page, "txtStatus").Text);

                // Resetting the same component twice shows no message, yet the count rises to 2.
                // The refusal therefore comes from the ECM, and its status follows the sent line.
                Assert.Equal(0, Reset(page, 1));
                Assert.Equal(2, ControlRequests(device, ResetOperation));
                Assert.Equal(Sent + "Status: not allowed, the same component was reset last time", Named(page, "txtStatus").Text);
                Assert.True(Named(page, "btnPerformReset").Enabled);
            });
        }

        /// <summary>
        /// The system reset takes no input, so the simulated ECM's request table has no row for it
        /// (its rows are kept by input id): its effect on the ECM shows it arrived.
        /// </summary>
        [Fact]
        public void ReplaceAllSendsTheSystemResetWhichClearsTheLastComponent()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Resetting the dosing unit first makes it the last component reset, ahead of the
                // system reset.
                Reset(page, 2);
                ((ComboBox)Named(page, "cboReplacementOptions")).SelectedIndex = 0;
                // Choosing Replace All leaves the inducement check cleared and disabled.
                Assert.False(((CheckBox)Named(page, "chkPerformInducementCheck")).Checked);
                Assert.False(Named(page, "chkPerformInducementCheck").Enabled);
                ((Button)Find(page, "System Reset")).PerformClick();
                // The system reset shows only the sent sentence, with no line break and no status
                // line from the ECM.
                Assert.Equal("The reset was sent to the ECM.", Named(page, "txtStatus").Text);
                Assert.True(connection.IsConnected);

                // The dosing unit now resets again with one message, although it was the last one
                // reset before the system reset.
                Assert.Equal(1, Reset(page, 2));
                Assert.Equal(Sent + "Status: aftertreatment dosing unit replacement complete", Named(page, "txtStatus").Text);
            });
        }

        [Fact]
        public void ALostConnectionIsReportedAndTheResetRefused()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The pump lets the page react to the loss. Exactly one ErrorDialog titled
                // Communication Error must be open, and it is closed before the reset runs.
                connection.Disconnect(true);
                Pump(300);
                ErrorDialog error = Application.OpenForms.OfType<ErrorDialog>().Single();
                Assert.Equal("Communication Error", error.Text);
                error.Close();

                Assert.Equal(0, Reset(page, 1));
                Assert.Equal(0, ControlRequests(device, ResetOperation));
                // Without a connection the page reports code 0 and no ECM status, and the device
                // logs no request.
                Assert.Equal("The reset was not performed (code 0)." + Environment.NewLine + "Status: the ECM gave no status", Named(page, "txtStatus").Text);
            });
        }
    }
}
