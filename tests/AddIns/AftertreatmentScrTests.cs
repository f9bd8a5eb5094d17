using System;
using System.Linq;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 006, AFT SCR maintenance: the page resets through the ConMan worker (187) on the simulated
    /// ECM and shows what the ECM reports.
    /// </summary>
    public class AftScrMaintenanceTests
    {
        private const string ViewProgId = "Torlalor.AFTSCRMaintenanceView.1";

        private const string ModelProgId = "Torlalor.AFTSCRMaintenanceModel.1";

        private static Control Named(Form page, string name)
        {
            return page.Controls.Find(name, true).Single();
        }

        /// <summary>Chooses a replacement option with the status check, and resets.</summary>
        private static void Reset(Form page, int option)
        {
            ((ComboBox)Named(page, "cboReplacementOptions")).SelectedIndex = option;
            ((CheckBox)Named(page, "chkPerformInducementCheck")).Checked = true;
            ((Button)Named(page, "btnPerformReset")).PerformClick();
            Pump(300);
        }

        [Fact]
        public void HostOpensThePageWhoseResetReachesTheEcmWhichRefusesTheSameComponentTwice()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                ComboBox options = (ComboBox)Named(page, "cboReplacementOptions");
                Assert.Equal(new[] { "Replace All", "Replace Never Attained", "Replace Generic Name" }, options.Items.Cast<string>());
                Assert.NotNull(Find(page, "System Reset"));
                Assert.False(Named(page, "chkPerformInducementCheck").Enabled);

                Reset(page, 1);
                Assert.Equal("Reset", Named(page, "btnPerformReset").Text);
                Assert.Equal(1, ControlRequests(device, "AFT SCR Maintenance"));
                Assert.Equal("The reset was sent to the ECM." + Environment.NewLine + "Status: inactive", Named(page, "txtStatus").Text);

                Reset(page, 1);
                Assert.Equal(2, ControlRequests(device, "AFT SCR Maintenance"));
                Assert.Equal("The reset was sent to the ECM." + Environment.NewLine + "Status: not allowed, the same component was reset last time", Named(page, "txtStatus").Text);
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
                Reset(page, 2);
                ((ComboBox)Named(page, "cboReplacementOptions")).SelectedIndex = 0;
                Assert.False(((CheckBox)Named(page, "chkPerformInducementCheck")).Checked);
                ((Button)Find(page, "System Reset")).PerformClick();
                Assert.Equal("The reset was sent to the ECM.", Named(page, "txtStatus").Text);
                Assert.True(connection.IsConnected);

                Reset(page, 2);
                Assert.Equal("The reset was sent to the ECM." + Environment.NewLine + "Status: inactive", Named(page, "txtStatus").Text);
            });
        }

        [Fact]
        public void ALostConnectionIsReportedAndTheResetRefused()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(true);
                Pump(300);
                ErrorDialog error = Application.OpenForms.OfType<ErrorDialog>().Single();
                Assert.Equal("Communication Error", error.Text);
                error.Close();

                Reset(page, 1);
                Assert.Equal(0, ControlRequests(device, "AFT SCR Maintenance"));
                Assert.Equal("The reset was not performed (code 0)." + Environment.NewLine + "Status: the ECM gave no status", Named(page, "txtStatus").Text);
            });
        }
    }
}
