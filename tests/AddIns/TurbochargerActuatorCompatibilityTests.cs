/*
 * Tests the turbocharger actuator compatibility page on a simulated device. The tests read the
 * page's two C1FlexGrids, the monitors first and the calibration list second, in row-then-column
 * order. Values are changed through the device's DataManager, and PumpUntil waits for the page to
 * follow them. OpenAgain opens a second copy of the page on a fresh kernel and connection against
 * the same device state, and records the caption of any message box shown while it opens.
 * CloseErrors collects and closes the error dialogs, so each test can check how many errors were
 * reported.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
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
    /// 067, turbocharger actuator compatibility: the page shows the actuator's monitored parameters
    /// and the calibration list read from the simulated ECM, follows the monitors, tells the user
    /// when the ECM blocks the actuator's rotation and reports a value it cannot read.
    /// </summary>
    public class TurbochargerActuatorCompatibilityTests
    {
        private const string ViewProgId = "Torlalor.TurbochargerActuatorCompatibilityView.1";
        private const string ModelProgId = "Torlalor.TurbochargerActuatorCompatibilityModel.1";
        /// <summary>
        /// ActuatorTypeDetected and ActuatorPosition are the ids the tests change on the simulated
        /// device to move the monitors.
        /// </summary>
        private const uint ActuatorTypeDetected = 0x00670002;
        private const uint ActuatorPosition = 0x00670003;

        private static C1FlexGrid[] Grids(Control parent)
        {
            // The search is depth-first in Controls order and does not descend into a grid, so
            // index 0 is the first grid met and index 1 the second.
            return parent.Controls.Cast<Control>().SelectMany(control => control is C1FlexGrid grid ? new[] { grid } : Grids(control)).ToArray();
        }

        private static string[] Row(C1FlexGrid grid, int row)
        {
            // C1FlexGrid indexers take the row first, and Convert.ToString turns an empty null
            // cell into an empty string.
            return new[] { Convert.ToString(grid[row, 0]), Convert.ToString(grid[row, 1]) };
        }

        /// <summary>
        /// Opens the page once more, on a new kernel's connection to the ECM as it is now, and
        /// gives the captions of the messages it showed on opening (each closed with OK).
        /// </summary>
        private static string[] OpenAgain(Action<Form> test)
        {
            var shown = new System.Collections.Generic.List<string>();
            // The timer is started before Host.Open, so its ticks can run while a modal message
            // shown during opening waits. Each tick records the message's caption and presses OK.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                if (message != null)
                {
                    shown.Add(message.Text);
                    ((Button)Find(message, "OK")).PerformClick();
                }
            };
            timer.Start();
            ECMServices kernel = Host.CreateKernel(UpdateManagerTests.RepositoryRoot());
            IConnection connection = kernel.Connections.Add(ConnectionType.Simulator, true);
            ((ISystemConnector)connection).Connect(new SimulatorConnectionConfiguration());
            Form page = Host.Open(kernel, connection, ViewProgId, ModelProgId, new ErrorDisplay());
            // Stopping the timer right after Open limits the result to messages shown while
            // opening.
            timer.Stop();
            try
            {
                test(page);
            }
            finally
            {
                page.Close();
                connection.Disconnect(true);
            }
            return shown.ToArray();
        }

        /// <summary>
        /// The messages of the errors the page shows; the errors are closed.
        /// </summary>
        private static string[] CloseErrors()
        {
            // The open dialogs are copied to an array and their texts read first, because closing
            // a dialog removes it from Application.OpenForms.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }
            return messages;
        }

        [Fact]
        public void PageShowsTheActuatorAndTheCalibrationListOfTheEcmAndFollowsTheMonitors()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid monitors = Grids(page)[0];
                C1FlexGrid calibration = Grids(page)[1];
                Assert.Equal("Turbocharger Actuator Compatibility", page.Text);
                // The position cell is awaited at 42 before the other rows are checked, so the
                // first monitor values have arrived.
                Assert.True(PumpUntil(() => Convert.ToString(monitors[2, 1]) == "42"));
                Assert.Equal(new[] { "TCA Rotation Blocked", "Not Blocked" }, Row(monitors, 0));
                Assert.Equal(new[] { "Turbocharger Actuator Type Detected", "3" }, Row(monitors, 1));
                Assert.Equal("Turbocharger Actuator Position", Row(monitors, 2)[0]);
                Assert.Equal(new[] { "Turbocharger Actuator Type Calibrated", "3" }, Row(calibration, 0));
                Assert.Equal(new[] { "TCA Compatibility Check Enable", "1" }, Row(calibration, 1));

                device.DataManager.SetParameterValue(ActuatorPosition, "55", null);
                device.DataManager.SetParameterValue(ActuatorTypeDetected, "5", null);
                // A detected type of 5 against a calibrated type of 3 turns the blocked row to
                // "Blocked", and this is not reported as an error.
                Assert.True(PumpUntil(() => Convert.ToString(monitors[2, 1]) == "55" && Convert.ToString(monitors[0, 1]) == "Blocked"));
                Assert.Empty(CloseErrors());
            });
        }

        [Fact]
        public void AnActuatorTheCalibrationDoesNotNameIsReportedAsBlockedOnOpening()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(ActuatorTypeDetected, "5", null);
                // Only the second page, opened after the detected type is changed to 5, is
                // checked. It shows the blocked state and one message captioned with the page
                // title.
                string[] shown = OpenAgain(blocked => Assert.True(PumpUntil(() => Convert.ToString(Grids(blocked)[0][0, 1]) == "Blocked")));
                Assert.Equal(new[] { "Turbocharger Actuator Compatibility" }, shown);
            });
        }

        [Fact]
        public void AMonitoredValueTheEcmStopsGivingIsShownAsMissingAndReportedOnce()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(ActuatorPosition, "42", "NO_SUCH_PARAMETER");
                // After this set, the position cell shows "-" in place of a value.
                Assert.True(PumpUntil(() => Convert.ToString(Grids(page)[0][2, 1]) == "-"));
                // Pumping for 3000 ms lets further reads happen, so a repeated report would appear
                // as a second dialog and fail Assert.Single.
                Pump(3000);
                Assert.Single(CloseErrors());
            });
        }

        [Fact]
        public void ACalibrationValueTheEcmDoesNotGiveIsShownAsMissingAndReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                string cbf = Path.GetTempFileName();
                try
                {
                    string[] sample = File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"));
                    // GetTempFileName creates the file, and the lines starting with the
                    // calibrated-type id are dropped with an ordinal comparison. The reopened page
                    // then lacks that value, shows "-" and reports error 48000.
                    File.WriteAllLines(cbf, sample.Where(line => !line.StartsWith("0x00670004;", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                    OpenAgain(lacking =>
                    {
                        Assert.Equal(new[] { "Turbocharger Actuator Type Calibrated", "-" }, Row(Grids(lacking)[1], 0));
                        Assert.Contains("The feature's data could not be read from the ECM (error 48000).", CloseErrors());
                    });
                }
                finally
                {
                    // The temporary copy is deleted even when an assertion fails.
                    File.Delete(cbf);
                }
            });
        }
    }
}
