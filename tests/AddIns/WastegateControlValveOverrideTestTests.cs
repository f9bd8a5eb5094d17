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
    /// 158, the JALNOTEC wastegate control valve override test (contract only: its model, view
    /// and presenter are written here), opened by the host example on a simulated ECM: the page
    /// shows the status the ECM reports, the monitor parameters and the ECM's fault list, the
    /// host's Start and Stop run the test operation, and the end of a test writes its results to
    /// the external file.
    /// </summary>
    public class WastegateControlValveOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.WastegateControlValveOverrideTestView.1";
        private const string ModelProgId = "Torlalor.WastegateControlValveOverrideTestModel.1";
        private const string Operation = "WASTEGATE_CONTROL_VALVE_OVERRIDE_TEST";
        private const uint TestStatus = 0x01580001;
        private const uint ValvePosition = 0x01580003;
        private const uint FaultActive = 0x01580006;
        private const uint EngineSpeed = 0x00120001;
        private const string Monitors = "\nEngine Speed: 800.000 rpm\nWastegate Control Valve Position: 35 %";
        private const string Faults = "\nFault Code: 2963, Count: 3, Status: Inactive";

        private static readonly string ExportFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Torlalor_Inc", "CIC", "Export");

        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text.Replace("\r", "");
        }

        // The host's Start and Stop run the page's calls on the page's thread: what they send and
        // show is there when the click returns.
        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        /// <summary>
        /// The external files the tests wrote: read, then deleted.
        /// </summary>
        private static string[] TakeExternalFiles()
        {
            if (!Directory.Exists(ExportFolder))
            {
                return new string[0];
            }
            string[] files = Directory.GetFiles(ExportFolder, "DT-WGCVO-*.csv");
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
                Assert.Equal("The test is not running." + Monitors + Faults, Status(page));

                // The engine runs: the ECM prohibits the test, which ends at once.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.StartsWith("The test cannot run: engine speed was detected.", Status(page));
                Assert.False(IsTestActive(page));
                Assert.Contains("engine speed was detected", TakeExternalFiles().Single());

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.StartsWith("Test running\n", Status(page));
                Assert.True(IsTestActive(page));
                bool canExit;
                ((IECMTestPageOperation2)page).CanExitTest(out canExit);
                Assert.False(canExit);

                // The page follows the valve; a second Start sends nothing.
                device.DataManager.SetParameterValue(ValvePosition, "80", null);
                Assert.True(PumpUntil(() => Status(page).Contains("Wastegate Control Valve Position: 80 %")), Status(page));
                Click(page, "Start");
                Assert.Equal(2, ControlRequests(device, Operation));

                Click(page, "Stop");
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.StartsWith("The test is not running.\n", Status(page));
                Assert.False(IsTestActive(page));
                string results = TakeExternalFiles().Single().Replace("\r", "");
                Assert.Contains("\"Tool Version\",\"" + typeof(Torlalor.JALNOTEC.WastegateControlValveOverrideTest.TestModel).Assembly.GetName().Version + "\"\n", results);
                Assert.Contains("\"Test Status\",\"The test is not running.\"\n", results);
                Assert.Contains("\"Wastegate Control Valve Position\",\"80\",\"%\"\n", results);
                Assert.EndsWith("\"Fault Code\",\"Count\",\"Status\"\n\"2963\",\"3\",\"Inactive\"\n", results);
            });
        }

        [Fact]
        public void AnActiveFaultProhibitsTheTestAndTheEcmsResultEndsIt()
        {
            TakeExternalFiles();
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                device.DataManager.SetParameterValue(FaultActive, "1", null);
                Click(page, "Start");
                Assert.Equal("The test cannot run: an active fault code is present." + Monitors + Faults.Replace("Inactive", "Active"), Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(FaultActive, "0", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                device.DataManager.SetParameterValue(TestStatus, "21", null);
                Assert.True(PumpUntil(() => Status(page).StartsWith("Test passed")), Status(page));
                Assert.False(IsTestActive(page));

                // The ended test follows the ECM no more; Stop sends nothing.
                device.DataManager.SetParameterValue(TestStatus, "23", null);
                Click(page, "Stop");
                Pump(1500);
                Assert.StartsWith("Test passed", Status(page));
                Assert.Equal(2, ControlRequests(device, Operation));
            });
            // The file of the second test (named by the second it ended in) holds its result.
            Assert.Contains(TakeExternalFiles(), results => results.Contains("\"Test Status\",\"Test passed"));
        }

        [Fact]
        public void WithoutTheEcmAStartIsRefusedAndAStopLeavesTheTestRunningBothReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.False(IsTestActive(page));
                Assert.Equal(new[] { "StartOperationFailed (0)" }, CloseErrors());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(IsTestActive(page));
                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.True(IsTestActive(page));
                Assert.Contains("StopOperationFailed (15047)", CloseErrors());
            });
            Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
            TakeExternalFiles();
        }

        /// <summary>
        /// The messages of the errors the page shows; they are closed.
        /// </summary>
        private static string[] CloseErrors()
        {
            ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
            string[] messages = errors.Select(error => error.Controls["lblMessage"].Text).ToArray();
            foreach (ErrorDialog error in errors)
            {
                error.Close();
            }
            return messages;
        }
    }
}
