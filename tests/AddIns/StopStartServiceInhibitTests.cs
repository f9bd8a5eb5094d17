using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 111, stop-start service inhibit (contract only: its model, view and presenter are written
    /// here): the page shows the inhibit's status the simulated ECM reports in its monitor grid,
    /// Start and Stop run the inhibit's operation on the ECM, and an operation the ECM does not
    /// take is reported.
    /// </summary>
    public class StopStartServiceInhibitTests
    {
        private const string ViewProgId = "Torlalor.StopStartServiceInhibitView.1";
        private const string ModelProgId = "Torlalor.StopStartServiceInhibitModel.1";
        private const string Operation = "STOP_START_SERVICE_INHIBIT";
        private const uint Status = 0x01110001;

        private static void Press(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        [Fact]
        public void PageShowsTheEcmStatusAndStartAndStopRunTheInhibitOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal("Stop Start Service Inhibit", page.Text);
                Assert.Equal(new object[] { "Parameter", "Value" }, new[] { grid[0, 0], grid[0, 1] });
                Assert.Equal(new object[] { "Stop Start Service Inhibit Status", "Inactive" }, new[] { grid[1, 0], grid[1, 1] });

                Press(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("Active", grid[1, 1]);
                Press(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("Inactive", grid[1, 1]);

                // The ECM ends a running inhibit: the grid follows it and Start is offered again.
                Press(page, "Start");
                device.DataManager.SetParameterValue(Status, "0", null);
                Assert.True(PumpUntil(() => "Inactive".Equals(grid[1, 1]) && Find(page, "Start") != null));
                Assert.Equal(3, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void AStartTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                string cbf = Path.GetTempFileName();
                try
                {
                    string[] sample = File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"));
                    File.WriteAllLines(cbf, sample.Where(line => !line.StartsWith("OPERATION;" + Operation + ";", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                    Press(page, "Start");
                    ErrorDialog error = Application.OpenForms.OfType<ErrorDialog>().Single();
                    Assert.Equal("The ECM did not start the inhibit.", error.Controls["lblMessage"].Text);
                    error.Close();
                    Assert.Equal("Inactive", FindGrid(page)[1, 1]);
                    Assert.True(Find(page, "Start").Enabled);
                }
                finally
                {
                    File.Delete(cbf);
                }
            });
        }
    }
}
