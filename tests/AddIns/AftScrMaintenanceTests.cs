using System;
using System.Linq;
using System.Windows.Forms;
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
        private const string ResetOperation = "AFT_SCR_MAINTENANCE_RESET";

        private static ComboBox Components(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as ComboBox ?? Components(control)).FirstOrDefault(found => found != null);
        }

        private static string Status(Control page)
        {
            return FindStatus(page).Text;
        }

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
            timer.Start();
            Components(page).SelectedItem = component;
            ((Button)Find(page, "Reset")).PerformClick();
            Pump(300);
            timer.Stop();
            return shown;
        }

        [Fact]
        public void PageShowsTheEcmStatusAndResetsTheChosenComponentOnIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal("No replacement reset is active.", Status(page));
                Assert.False(Find(page, "Reset").Enabled);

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

                Assert.Equal(0, Reset(page, "Aftertreatment Dosing Unit Replacement"));
                Assert.Equal("This component was the last one reset; the same reset cannot be repeated.", Status(page));

                Assert.Equal(1, Reset(page, "Aftertreatment Outlet NOx Sensor Replacement"));
                Assert.Equal("Aftertreatment outlet NOx sensor replacement reset complete.", Status(page));
                Assert.Equal(3, ControlRequests(device, ResetOperation));
                Assert.True(Find(page, "Reset").Enabled);
            });
        }

        [Fact]
        public void AResetThatCannotReachTheEcmIsReportedAsFailed()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Assert.Equal(0, Reset(page, "Aftertreatment Intake NOx Sensor Replacement"));
                Assert.Equal("The reset could not be performed. Check the connection to the ECM and try again.", Status(page));
                Assert.Equal(0, ControlRequests(device, ResetOperation));
            });
        }
    }
}
