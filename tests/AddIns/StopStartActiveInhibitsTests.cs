/*
 * Checks the stop/start active inhibits page on the simulated ECM: the first test compares the
 * three grids with the sample values and waits for a monitored value to follow a parameter change.
 * The second test changes the external device log so the ECM cannot answer it, then opens another
 * page on a new kernel and simulator connection through Host.Open, outside OnPage. It expects one
 * error dialog and the part's sample log in place of the ECM's. That page and connection are
 * released in a finally block so a failed assertion does not leave them open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Torlalor.INSITE.Kernel.ECMServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using static Torlalor.Tests.AddInHostTests;
using ConnectionType = Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionType;
using Host = Torlalor.AddInHost.AddInHost;

namespace Torlalor.Tests
{
    /// <summary>
    /// 153, the stop/start active inhibits monitor: the page shows the monitored parameters, the
    /// active inhibit reasons and the external devices' inhibit log of the simulated ECM, and the
    /// monitored values follow the ECM.
    /// </summary>
    public class StopStartActiveInhibitsTests
    {
        private const string ViewProgId = "Torlalor.StopStartActiveInhibitsView.1";
        /// <summary>
        /// The model is the shared feature model, not one written for this page.
        /// </summary>
        private const string ModelProgId = "Torlalor.FeatureModel.1";

        private static string[][] Rows(Form page, string grid)
        {
            // Find searches all child controls; Single fails the test when the grid is missing or
            // found twice. Cells are trimmed so padded values compare equal.
            return ((DataGridView)page.Controls.Find(grid, true).Single()).Rows.Cast<DataGridViewRow>()
                .Select(row => row.Cells.Cast<DataGridViewCell>().Select(cell => Convert.ToString(cell.Value).Trim()).ToArray()).ToArray();
        }

        [Fact]
        public void PageShowsTheEcmsMonitorsInhibitsAndExternalDeviceLogAndFollowsTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(new[] { "Battery State of Charge", "64 %" }, Rows(page, "monitorGrid")[1]);
                Assert.Equal(new[] { "Engine Temperature Inhibit", "1" }, Rows(page, "inhibitsGrid")[0]);
                // The whole external device grid: two rows of two cells each.
                Assert.Equal(new[] { new[] { "4", "7" }, new[] { "9", "2" } }, Rows(page, "externalGrid"));

                device.DataManager.SetParameterValue(0x01530101, "37", null);
                // StartsWith accepts the value with whatever unit or format follows it, such as
                // "37 %".
                Assert.True(PumpUntil(() => Rows(page, "monitorGrid")[0][1].StartsWith("37", StringComparison.Ordinal)), string.Join("|", Rows(page, "monitorGrid")[0]));
            });
        }

        [Fact]
        public void ALogTheEcmDoesNotGiveIsReportedAndThePartsSampleLogShown()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The log's first element refers to itself: the ECM cannot answer it.
                device.DataManager.SetParameterValue(0x01530001, "4", "SSAIM_EXTERNAL_DEVICE_1");
                ECMServices kernel = Host.CreateKernel(UpdateManagerTests.RepositoryRoot());
                // The second page is opened directly through Host.Open on its own kernel and
                // connection, so it loads after the log change above.
                IConnection second = kernel.Connections.Add(ConnectionType.Simulator, true);
                ((ISystemConnector)second).Connect(new SimulatorConnectionConfiguration());
                Form secondPage = Host.Open(kernel, second, ViewProgId, ModelProgId, new ErrorDisplay());
                try
                {
                    // The error dialog opens asynchronously, so the test waits for it before
                    // reading its message.
                    Assert.True(PumpUntil(() => Application.OpenForms.OfType<ErrorDialog>().Any()));
                    Assert.Equal("FailedToReadParameterData (48000)", Application.OpenForms.OfType<ErrorDialog>().Single().Controls["lblMessage"].Text);
                    // In place of the ECM's log, the grid shows the sample log, whose cells carry
                    // the trailing commas seen here.
                    Assert.Equal(new[] { "Active Inhibit,", "Yes," }, Rows(secondPage, "externalGrid")[0]);
                }
                finally
                {
                    secondPage.Close();
                    // Runs even when an assertion fails, so neither the page nor the extra
                    // connection outlives the test.
                    second.Disconnect(false);
                }
            });
        }
    }
}
