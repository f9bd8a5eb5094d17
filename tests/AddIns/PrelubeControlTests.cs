/*
 * Exercises the prelube page on a simulated ECM by reading the monitor grid row by name and
 * pressing Start and Stop, then checks what the grid shows and how many requests the operation
 * received. The first test walks the normal cycle: the values at load, a warning change followed
 * by the grid, then Start with the engine speed set to 0, and Stop. The second test covers an ECM
 * refusal while the engine speed is left as loaded, and an ECM whose CBF has no line for the
 * operation, loaded from a temporary copy of the repository's sample file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 036, the engine prelube control (the part held its model and presenter; the page is written
    /// here), opened by the host example on a simulated ECM: the monitor grid shows the lubrication
    /// status, the oil warning and the oil operational status the ECM reports, and Start/Stop run
    /// the prelube operation on it.
    /// </summary>
    public class PrelubeControlTests
    {
        private const string ViewProgId = "Torlalor.PrelubeControlView.1";
        private const string ModelProgId = "Torlalor.PrelubeControlModel.1";
        private const string Operation = "ENGINE_PRELUBE_CONTROL";
        private const uint OilWarning = 0x00360004;
        private const uint EngineSpeed = 0x00120001;

        private static string Monitor(Form page, string name)
        {
            C1FlexGrid grid = FindGrid(page);
            // The range starts at row 1, so row 0 (the header) is never matched; FirstOrDefault's
            // 0 therefore means no row has this name, and null is returned.
            int row = Enumerable.Range(1, grid.Rows.Count - 1).FirstOrDefault(r => Convert.ToString(grid[r, 0]) == name);
            return row == 0 ? null : Convert.ToString(grid[row, 1]);
        }

        private static string Status(Form page)
        {
            return Find(page, "Status").Controls[0].Text;
        }

        /// <summary>
        /// Presses without pumping messages, so checks on anything that changes later use
        /// PumpUntil.
        /// </summary>
        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        [Fact]
        public void PageShowsTheLubricationOfTheEcmAndStartsAndStopsThePrelube()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.True(PumpUntil(() => Monitor(page, "Lubrication Status") == "Not Sufficiently Lubricated"));
                Assert.Equal("Oil Level Low", Monitor(page, "Oil Warning"));
                Assert.Equal("0", Monitor(page, "Oil Operational Status"));
                Assert.NotNull(Find(page, "Oil Level Low"));

                device.DataManager.SetParameterValue(OilWarning, "2", null);
                Assert.True(PumpUntil(() => Monitor(page, "Oil Warning") == "Oil Change Required"));

                // The engine speed is set to 0 before Start; the refusal test shows that with the
                // speed as loaded the ECM refuses the prelube.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => Monitor(page, "Lubrication Status") == "Sufficiently Lubricated"));
                Assert.True(PumpUntil(() => Monitor(page, "Oil Operational Status") == "1" && Monitor(page, "Prelube Status") == "Active"));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.NotNull(Find(page, "Start"));
                Assert.Equal("Inactive", Monitor(page, "Prelube Status"));
            });
        }

        [Fact]
        public void PrelubeRefusedByTheEcmOrNotTakenIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The engine runs: the ECM refuses the prelube, and Start is offered again.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => Status(page).Contains("Engine speed detected")));
                Assert.NotNull(Find(page, "Start"));

                // An ECM that does not know the operation does not take it.
                string cbf = Path.GetTempFileName();
                try
                {
                    // Copies Sample.cbf without this operation's OPERATION line (matched with an
                    // ordinal prefix) so the reloaded ECM does not know the operation; the engine
                    // speed is then zeroed so that a running engine is not what stops the prelube.
                    File.WriteAllLines(cbf, File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf")).Where(line => !line.StartsWith("OPERATION;" + Operation + ";", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                    device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                    Click(page, "Start");
                    Assert.True(PumpUntil(() => Status(page).Contains("The ECM did not start the prelube.")));
                    Assert.Equal("Not Sufficiently Lubricated", Monitor(page, "Lubrication Status"));
                }
                finally
                {
                    // The temporary file is deleted even when an assertion inside the try fails.
                    File.Delete(cbf);
                }
            });
        }
    }
}
