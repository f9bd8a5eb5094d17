/*
 * Runs the cold soak override page through OnPage on the simulated device. One button on the page
 * switches between Start and Stop, so Running checks for a Stop caption and Press clicks whichever
 * is shown and pumps briefly. The tests steer the override by setting the device's inlet, outlet,
 * engine speed, fault, complete and result parameters, then read the grid and the status label.
 * Errors gathers and closes every error dialog, so none carries into the next page. Request counts
 * show which presses reached the ECM, refused starts included.
 */
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 074, the ASCR catalyst cold soak override (contract only: its model, view and presenter are
    /// written here), opened by the host example on a simulated ECM: the page shows the monitors
    /// and the status the ECM reports, and its Start/Stop button runs the override operation on it.
    /// </summary>
    public class AscrCatalystColdSoakOverrideTests
    {
        private const string ViewProgId = "Torlalor.ASCRCatalystColdSoakOverrideView.1";
        private const string ModelProgId = "Torlalor.ASCRCatalystColdSoakOverrideModel.1";
        private const string Operation = "ASCR_CATALYST_COLD_SOAK_OVERRIDE";
        private const uint State = 0x00740010;
        private const uint Fault = 0x00740011;
        private const uint Complete = 0x00740012;
        private const uint Result = 0x00740013;
        private const uint Inlet = 0x00740003;
        private const uint Outlet = 0x00740004;
        private const uint EngineSpeed = 16782467;
        private const string Active = "The override is active.";

        private static string Status(Control page)
        {
            // The status caption's first child holds the text.
            return Find(page, "Status").Controls[0].Text;
        }

        /// <summary>
        /// Presses the page's Start/Stop button, which shows Start or Stop.
        /// </summary>
        private static void Press(Form page)
        {
            // With neither caption present, the cast gives null and PerformClick throws.
            Control button = Find(page, "Start") ?? Find(page, "Stop");
            ((Button)button).PerformClick();
            // Lets the page handle the press and its updates before the caller asserts.
            Pump(300);
        }

        private static bool Running(Form page)
        {
            return Find(page, "Stop") != null;
        }

        /// <summary>
        /// The messages of the errors the page shows; the errors are closed.
        /// </summary>
        private static string[] Errors()
        {
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            // ToList copies the dialogs first, because closing a form changes
            // Application.OpenForms.
            errors.ToList().ForEach(error => error.Close());
            return messages;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmMonitorsAndStatusAndRunsTheOverrideToItsEnd()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                // Inlet and outlet both start at 20.
                Assert.Equal(new object[] { "SCR Catalyst Inlet Temperature", "20" }, new[] { grid[2, 0], grid[2, 1] });
                Assert.Equal(new object[] { "SCR Catalyst Outlet Temperature", "20" }, new[] { grid[3, 0], grid[3, 1] });
                // The delta row is inlet minus outlet: 20 - 20 = 0.
                Assert.Equal(new object[] { "SCR Catalyst Delta Temperature", "0" }, new[] { grid[4, 0], grid[4, 1] });
                Assert.Equal("The override is not running.", Status(page));

                Press(page);
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal(Active, Status(page));
                Assert.True(Running(page));
                device.DataManager.SetParameterValue(Inlet, "45", null);
                // After the inlet rises to 45, the delta reads 45 - 20 = 25.
                Assert.True(PumpUntil(() => "45".Equals(grid[2, 1]) && "25".Equals(grid[4, 1])));

                // Complete ends the running override, and the button returns to Start.
                device.DataManager.SetParameterValue(Complete, "1", null);
                Assert.True(PumpUntil(() => !Running(page)));
                Assert.Equal("The override is complete.", Status(page));

                // Started again, it is stopped by Stop, and once more when the page closes.
                Press(page);
                Press(page);
                // Three requests: both Starts and the Stop.
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal("The override is not running.", Status(page));
                Assert.False(Running(page));
                Press(page);
                page.Close();
                // Five requests: the third Start, and the stop sent as the page closes with the
                // override running.
                Assert.Equal(5, ControlRequests(device, Operation));
                // After the close, the state parameter reads 0.
                Assert.Equal("0", device.DataManager.GetStringParameterValue(State));
            });
        }

        [Fact]
        public void TheEcmProhibitsTheOverrideWithHighTemperaturesTheEngineStoppedOrFaults()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Each tuple holds the parameter, the value that blocks the override, the value
                // that restores it and the reason shown. Restoring after each pass leaves only one
                // blocking condition in place at a time.
                foreach (var condition in new[]
                {
                    (Inlet, "60", "20", "the SCR catalyst inlet temperature is too high."),
                    (Outlet, "60", "20", "the SCR catalyst outlet temperature is too high."),
                    (EngineSpeed, "0", "800", "the engine is stopped. Start the engine and try again."),
                    (Fault, "1", "0", "faults are active. Repair the faults and try again."),
                })
                {
                    device.DataManager.SetParameterValue(condition.Item1, condition.Item2, null);
                    Press(page);
                    Assert.Equal("The override cannot run: " + condition.Item4, Status(page));
                    Assert.False(Running(page));
                    device.DataManager.SetParameterValue(condition.Item1, condition.Item3, null);
                }

                // Each refused start still sent one request: four conditions, four requests.
                Assert.Equal(4, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void TheCatalystDeltaTheEngineStoppingFaultsOrAFailureEndTheRunningOverride()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Each tuple holds the parameter, the value set while running, the value restored
                // afterwards and the full status expected. An inlet of 150 against the outlet's 20
                // gives a delta of 130.
                foreach (var condition in new[]
                {
                    (Inlet, "150", "20", "The override was aborted: the SCR catalyst delta temperature is too high."),
                    (EngineSpeed, "0", "800", "The override was aborted: the engine stopped."),
                    (Fault, "1", "0", "The override was aborted: faults became active."),
                    (Result, "2", "3", "The override failed to complete."),
                })
                {
                    Press(page);
                    Assert.True(Running(page));
                    device.DataManager.SetParameterValue(condition.Item1, condition.Item2, null);
                    // The condition is set before Complete, so it is in place when the page sees
                    // the end.
                    device.DataManager.SetParameterValue(Complete, "1", null);
                    Assert.True(PumpUntil(() => !Running(page)));
                    Assert.Equal(condition.Item4, Status(page));
                    device.DataManager.SetParameterValue(condition.Item1, condition.Item3, null);
                }

                // Four starts and no stop, since the ECM ended each override.
                Assert.Equal(4, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void AStartOrStopTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The start goes through while connected.
                Press(page);
                connection.Disconnect(false);

                // The stop not taken leaves the override running.
                Press(page);
                Assert.True(Running(page));
                // The refused Stop reports the failure's name with a code in brackets.
                Assert.Contains("StopOperationFailed (1)", Errors());
                // Only the start reached the device.
                Assert.Equal(1, ControlRequests(device, Operation));
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Press(page);
                // A start with no connection reports its failure and sends nothing.
                Assert.Contains("StartOperationFailed (0)", Errors());
                Assert.False(Running(page));
                Assert.Equal(0, ControlRequests(device, Operation));
            });
        }
    }
}
