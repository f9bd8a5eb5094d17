/*
 * Each test runs inside OnPage, which supplies the opened page, the simulated device and the
 * connection. The tests check the page's status text against what the device reports. The helpers
 * find controls by caption through the shared Find, click buttons and read the status with
 * carriage returns removed, so expectations use \n alone. They also ask the page through
 * IECMTestPageOperation2 whether the test is active. ControlRequests counts the operation requests
 * the device received, and result files in the export folder are drained before and after the
 * tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 026, the JALNOTEC aftertreatment temperature sensor test (contract only: its model, view and
    /// presenter are written here), opened by the host example on a simulated ECM: the page shows
    /// the status the ECM reports and the aftertreatment temperatures, the host's Start and Stop run
    /// the test operation, and the end of a test writes its results to the external file.
    /// </summary>
    public class AftertreatmentTemperatureSensorTestTests
    {
        private const string ViewProgId = "Torlalor.AftertreatmentTemperatureSensorTestView.1";
        private const string ModelProgId = "Torlalor.AftertreatmentTemperatureSensorTestModel.1";
        private const string Operation = "AFT_TEMPERATURE_SENSOR_TEST";
        private const uint TestStatus = 0x00260001;
        private const uint DocIntakeTemperature = 16796087;
        private const uint EngineSpeed = 0x00120001;

        /// <summary>
        /// Where the page writes its result files; TakeExternalFiles matches DT-ATTS-*.csv here.
        /// </summary>
        private static readonly string ExportFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Torlalor_Inc", "CIC", "Export");

        private static string Status(Control page)
        {
            // The status caption's first child holds the text.
            return Find(page, "Test Status").Controls[0].Text.Replace("\r", "");
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static bool IsTestActive(Form page)
        {
            // The cast throws InvalidCastException if the page does not implement
            // IECMTestPageOperation2.
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>
        /// The external files the tests wrote: read, then deleted.
        /// </summary>
        private static string[] TakeExternalFiles()
        {
            // A missing folder yields no files, so the helper can run before anything has been
            // exported.
            string[] files = Directory.Exists(ExportFolder) ? Directory.GetFiles(ExportFolder, "DT-ATTS-*.csv") : new string[0];
            // Read before deleting; the texts keep the order of the files.
            string[] texts = files.Select(File.ReadAllText).ToArray();
            foreach (string file in files)
            {
                File.Delete(file);
            }
            return texts;
        }

        [Fact]
        public void HostOpensThePageWhichRunsTheTestOnTheEcmAndStopsIt()
        {
            TakeExternalFiles();
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Before any Start, the page already shows the sample ECM's DOC intake
                // temperature.
                Assert.StartsWith("The test is not running.\nAftertreatment DOC Intake Temperature: 280", Status(page));

                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.StartsWith("Test running\n", Status(page));
                Assert.True(IsTestActive(page));

                // The page follows the temperatures; a second Start sends nothing.
                device.DataManager.SetParameterValue(DocIntakeTemperature, "450", null);
                Assert.True(PumpUntil(() => Status(page).Contains("Aftertreatment DOC Intake Temperature: 450")), Status(page));
                Click(page, "Start");
                // Still one: a Start while the test is active sends no request.
                Assert.Equal(1, ControlRequests(device, Operation));

                Click(page, "Stop");
                // Stop is the second request; it ends the test and writes the result file.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.StartsWith("The test is not running.\n", Status(page));
                Assert.False(IsTestActive(page));
                // Single fails unless exactly one result file exists, which the drain at the start
                // of the test makes possible.
                string results = TakeExternalFiles().Single().Replace("\r", "");
                Assert.StartsWith("\"Aftertreatment Temperature Sensor Test\"\n\"Job ID\",\"N/A\"\n", results);
                Assert.Contains("\"Test Status\",\"The test is not running.\"\n\"Aftertreatment DOC Intake Temperature\",\"450\"", results);
            });
        }

        [Fact]
        public void TheEcmsReasonsProhibitOrEndTheTest()
        {
            TakeExternalFiles();
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The engine does not run: the ECM prohibits the test, which ends at once.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                // The refused start ends the test at once and still writes a result file naming
                // the reason.
                Assert.StartsWith("The test cannot run: the engine is not running.", Status(page));
                Assert.False(IsTestActive(page));
                Assert.Contains("the engine is not running", TakeExternalFiles().Single());

                // Running, the ECM reports a lost exhaust flow: the test ends and follows no more.
                device.DataManager.SetParameterValue(EngineSpeed, "800", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                // While the test is active, this reported status ends it; the later value 22 must
                // no longer reach the status.
                device.DataManager.SetParameterValue(TestStatus, "21", null);
                Assert.True(PumpUntil(() => Status(page).StartsWith("The test cannot run: no exhaust flow")), Status(page));
                Assert.False(IsTestActive(page));
                device.DataManager.SetParameterValue(TestStatus, "22", null);
                Click(page, "Stop");
                // Gives any late update time to show before the status is checked.
                Pump(1500);
                Assert.StartsWith("The test cannot run: no exhaust flow", Status(page));
                // Two requests, from the two Starts; the Stop after the test has ended sends
                // nothing.
                Assert.Equal(2, ControlRequests(device, Operation));
            });
            // Contains rather than Single, since both runs wrote a file.
            Assert.Contains(TakeExternalFiles(), results => results.Contains("no exhaust flow"));
        }

        [Fact]
        public void WithoutTheEcmAStartFailsAndAStopLeavesTheTestRunningBothReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                // With the connection gone, no request reaches the device.
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
                // The error shows the failure's name with a code in brackets; CloseErrors also
                // closes it, so the next page opens without it.
                Assert.Contains("StartOperationFailed (0)", CloseErrors());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                connection.Disconnect(false);
                Click(page, "Stop");
                // A failed Stop leaves the test active.
                Assert.True(IsTestActive(page));
                Assert.Contains("StopOperationFailed (15047)", CloseErrors());
            });
            // No error dialog outlives the tests, since CloseErrors closed each one.
            Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
            // Drains the files the second run left.
            TakeExternalFiles();
        }

        /// <summary>
        /// The messages of the errors the page shows; they are closed.
        /// </summary>
        private static string[] CloseErrors()
        {
            // Copied to an array first, because closing a form changes Application.OpenForms while
            // it would be enumerated.
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            // The messages are read before the dialogs close.
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }
            return messages;
        }
    }
}
