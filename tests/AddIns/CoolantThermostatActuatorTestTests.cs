/*
 * Drives the coolant thermostat actuator test page through the shared host helpers and also checks
 * the results file the page exports. Each fact opens the page with OnPage, writes device
 * parameters, and presses Start and Stop. It then checks the monitor grid, the status text,
 * IsTestActive and the request count. TakeExternalFiles reads and deletes the exported DT-CTAT CSV
 * files, and it runs before the pass fact and after the failure fact so that the pass fact finds
 * exactly one file. The facts cover a run to its pass, the engine speed, low battery, fault and
 * fail endings, and operations the disconnected ECM does not take.
 */
using System;
using System.IO;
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
    /// 007, the coolant thermostat actuator test (contract only: its model, view and presenter are
    /// written here), opened by the host example on a simulated ECM: the page shows the monitors
    /// and the status the ECM reports, the host's Start and Stop run the test operation on it, and
    /// the end of a test writes its results to the external file.
    /// </summary>
    public class CoolantThermostatActuatorTestTests
    {
        private const string ViewProgId = "Torlalor.CoolantThermostatActuatorTestView.1";
        private const string ModelProgId = "Torlalor.CoolantThermostatActuatorTestModel.1";
        private const string Operation = "COOLANT_THERMOSTAT_ACTUATOR_TEST";
        /// <summary>
        /// Device parameters the facts write to raise a fault, choose a result, complete the run
        /// and set the battery voltage.
        /// </summary>
        private const uint ActuatorFault = 0x00070011;
        private const uint Result = 0x00070012;
        private const uint Complete = 0x00070013;
        private const uint BatteryVoltage = 0x00070004;
        /// <summary>
        /// Nonzero engine speed (800 when the page opens) makes Start end with the engine-speed
        /// status.
        /// </summary>
        private const uint EngineSpeed = 16782467;

        /// <summary>
        /// The export folder sits under the user's roaming application data folder; both the pass
        /// fact and the cleanup read from it.
        /// </summary>
        private static readonly string ExportFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Torlalor_Inc", "INSITE", "Export");

        private static string Status(Control page)
        {
            // Reads the text of the first child of the control Find returns for Test Status.
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            // Pump(300) follows each press, so the asserts that come after a Click run after that
            // pump.
            Pump(300);
        }

        private static bool IsTestActive(Form page)
        {
            // The page's running state comes from its IECMTestPageOperation2 interface.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>
        /// The messages of the errors the page shows; the errors are closed.
        /// </summary>
        private static string[] CloseErrors()
        {
            // The dialogs are snapshotted before any closes, because closing a form changes
            // Application.OpenForms.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }

            return messages;
        }

        /// <summary>
        /// The external files the tests wrote: read, then deleted.
        /// </summary>
        private static string[] TakeExternalFiles()
        {
            // A missing folder means nothing was exported yet, so an empty array is returned
            // instead of letting GetFiles throw.
            if (!Directory.Exists(ExportFolder))
            {
                return new string[0];
            }

            string[] files = Directory.GetFiles(ExportFolder, "DT-CTAT-*.csv");
            // All the files are read before any is deleted, and the texts keep the order GetFiles
            // returned.
            string[] texts = files.Select(File.ReadAllText).ToArray();
            foreach (string file in files)
            {
                File.Delete(file);
            }

            return texts;
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmMonitorsAndRunsTheTestToItsPass()
        {
            // Leftover exports are removed first so that the Single below sees only the file this
            // run writes.
            TakeExternalFiles();
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Row 0 holds the headers, and rows 1 to 3 hold the monitors as name, value and
                // unit.
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(new object[] { "Parameter", "Value", "Unit" }, new[] { grid[0, 0], grid[0, 1], grid[0, 2] });
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[1, 0], grid[1, 1], grid[1, 2] });
                Assert.Equal(new object[] { "Coolant Thermostat Position", "0", "%" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(new object[] { "Battery Voltage", "12600", "mV" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal("The test is not running.", Status(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // This page says running where other test pages say active.
                Assert.Equal("The test is running.", Status(page));
                Assert.True(PumpUntil(() => "75".Equals(grid[2, 1])));

                // A second Start sends nothing; the ECM ends the test with its pass, which is written out.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                device.DataManager.SetParameterValue(Complete, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.Equal("The test passed.", Status(page));
                // Single throws unless exactly one file was exported, and removing carriage
                // returns lets the asserts match on newline alone.
                string results = TakeExternalFiles().Single().Replace("\r", "");
                // The Tool Version row must carry the version of the assembly that holds the
                // test's model.
                Assert.Contains("\"Tool Version\",\"" + typeof(Torlalor.INSITE.CoolantThermostatActuatorTest.TestModel).Assembly.GetName().Version + "\"\n", results);
                Assert.Contains("\"Test Status\",\"The test passed.\"\n", results);
                // The position is the last the monitors read: 75 while running, 0 once the ECM has passed it.
                Assert.Matches("\"Coolant Thermostat Position\",\"(75|0)\",\"%\"\n\"Battery Voltage\",\"12600\",\"mV\"\n$", results);

                // Started again, it is stopped by Stop, and once more when the page closes.
                Click(page, "Start");
                Click(page, "Stop");
                // Three requests: the first Start, the Start after the pass, and this Stop.
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal("The test is not running.", Status(page));
                Click(page, "Start");
                page.Close();
                // The last Start makes 4 and the stop sent on close makes 5.
                Assert.Equal(5, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void EngineSpeedFaultsLowBatteryOrAFailureTheEcmReportsEndTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                Assert.Equal("The test stopped: engine speed was detected. Stop the engine and start the test again.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                // 11000 mV makes Start end with the low-battery status, while the 12600 written
                // next lets the test run.
                device.DataManager.SetParameterValue(BatteryVoltage, "11000", null);
                Click(page, "Start");
                Assert.StartsWith("The test stopped: the battery voltage is low.", Status(page));

                // A fault while it runs ends it.
                device.DataManager.SetParameterValue(BatteryVoltage, "12600", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(ActuatorFault, "1", null);
                Assert.True(PumpUntil(() => !IsTestActive(page)));
                Assert.StartsWith("The test stopped: fault conditions were detected.", Status(page));

                device.DataManager.SetParameterValue(ActuatorFault, "0", null);
                // Each result code is paired with the word its fail status must name: 22 response,
                // 23 overshoot, 24 stability.
                foreach (var failure in new[] { ("22", "response"), ("23", "overshoot"), ("24", "stability") })
                {
                    device.DataManager.SetParameterValue(Result, failure.Item1, null);
                    Click(page, "Start");
                    device.DataManager.SetParameterValue(Complete, "1", null);
                    Assert.True(PumpUntil(() => !IsTestActive(page)));
                    Assert.Equal("The test failed: the coolant thermostat actuator's " + failure.Item2 + " exceeded its limit.", Status(page));
                }

                // Six Starts in this fact, and six requests counted.
                Assert.Equal(6, ControlRequests(device, Operation));
            });
            // Any DT-CTAT exports left after this fact are deleted.
            TakeExternalFiles();
        }

        [Fact]
        public void AStartOrStopTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                connection.Disconnect(false);

                // The stop not taken leaves the test running; closing the page tries it once more.
                Click(page, "Stop");
                Assert.True(IsTestActive(page));
                // This page's stop failure carries code 1, where the other test pages report
                // 15047.
                Assert.Equal(new[] { "StopOperationFailed (1)" }, CloseErrors());
                page.Close();
                Assert.Equal(new[] { "StopOperationFailed (1)" }, CloseErrors());
                // Neither failed stop, nor the retry on close, adds a request to the count of the
                // one Start.
                Assert.Equal(1, ControlRequests(device, Operation));
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Disconnected before any Start, the page reports only the start failure; it has
                // no Battery Conservation read to fail first.
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(new[] { "StartOperationFailed (0)" }, CloseErrors());
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
            });
        }
    }
}
