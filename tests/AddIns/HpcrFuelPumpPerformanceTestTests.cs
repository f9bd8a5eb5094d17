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
    /// 009, the HPCR fuel pump performance test (JALNOTEC, contract only: its model, view and
    /// presenter are written here), opened by the host example on a simulated ECM: the page shows
    /// the status the ECM reports and the engine speed, the host's Start and Stop run the test
    /// operation with the engine off, and the test's end writes its raw data and CSV log.
    /// </summary>
    public class HpcrFuelPumpPerformanceTestTests : IDisposable
    {
        private const string ViewProgId = "Torlalor.HPCRFuelPumpPerformanceTestView.1";
        private const string ModelProgId = "Torlalor.HPCRFuelPumpPerformanceTestModel.1";
        private const string Operation = "HPCR_FUEL_PUMP_PERFORMANCE_TEST";
        private const uint TestStatus = 0x00090001;
        private const uint EngineSpeed = 16782467;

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

        // Where the test's logs go: the HPCR tests' folders (named with backslashes, so under Mono
        // each is one folder of that name) under the application data folders.
        private static readonly string ExportFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Torlalor_Inc\CIC\Export");
        private static readonly string LogsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Valnero\INSITE\Logs");
        private const string CsvFiles = "HPCRFuelPumpPerformance-*.csv";
        private const string RawFiles = "HPCRFuelPumpPerformanceRawData-*.csv";

        /// <summary>
        /// The logs a test's end wrote are removed after each test.
        /// </summary>
        public void Dispose()
        {
            foreach (string file in new[] { Tuple.Create(ExportFolder, CsvFiles), Tuple.Create(LogsFolder, RawFiles) }
                .Where(logs => Directory.Exists(logs.Item1)).SelectMany(logs => Directory.GetFiles(logs.Item1, logs.Item2)))
            {
                File.Delete(file);
            }
        }

        private static bool IsTestActive(Form page)
        {
            return ((IECMTestPageOperation2)page).IsTestActive();
        }

        [Fact]
        public void HostOpensThePageWhichStartsTheTestOnTheEcmOnlyWithTheEngineOffAndStopsIt()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal("Inactive\nEngine Speed: 800 rpm", Status(page));

                // The engine runs: the start is refused before anything reaches the ECM.
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.Equal("The ignition must be on and the engine off.", Status(page));
                Assert.False(IsTestActive(page));

                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.True(PumpUntil(() => Status(page) == "Active: engage the starter\nEngine Speed: 0 rpm"), Status(page));
                Assert.True(IsTestActive(page));
                bool canExit;
                ((IECMTestPageOperation2)page).CanExitTest(out canExit);
                Assert.False(canExit);

                // The engine started: the page follows its speed; a second Start sends nothing.
                device.DataManager.SetParameterValue(EngineSpeed, "650", null);
                Assert.True(PumpUntil(() => Status(page).EndsWith("Engine Speed: 650 rpm")), Status(page));
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.StartsWith("Inactive\n", Status(page));
                Assert.False(IsTestActive(page));
            });
        }

        [Fact]
        public void TheEcmsResultEndsTheTestAndWritesItsRawDataAndCsvLog()
        {
            DateTime started = DateTime.Now.AddSeconds(-1);
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(PumpUntil(() => IsTestActive(page)));
                device.DataManager.SetParameterValue(TestStatus, "21", null);
                Assert.True(PumpUntil(() => Status(page).StartsWith("Test passed\n")), Status(page));
                Assert.False(IsTestActive(page));
                // The logs are written after the end is shown, while the ECM still runs.
                Assert.True(PumpUntil(() => NewFiles(ExportFolder, CsvFiles, started).Any()));
            });

            string csv = File.ReadAllText(NewFile(ExportFolder, CsvFiles, started)).Replace("\r", "");
            Assert.StartsWith("sep=,\n\"HPCR Fuel Pump Performance Test Results\"\n\"Date\",", csv);
            Assert.Contains("\"CSS Job ID\",\"N/A\"\n\"Test Status\",\"Test passed\"\n\"Parameter\",\"Value\",\"Unit\"\n\"Fuel Supply Pressure\",\"620\",\"kPa\"\n\"Pumping Element 1 Delivery\",\"98\",\"%\"\n", csv);
            Assert.EndsWith("\"Pumping Element 5 Delivery\",\"98\",\"%\"\n", csv);
            string[] raw = File.ReadAllLines(NewFile(LogsFolder, RawFiles, started));
            Assert.Equal(new[] { "sep=,", "590336,1520,1498,1533,1510,1527", "590592,212,208,215,210,209" }, raw);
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
                Assert.Equal("FailedToReadParameterData (48000)", CloseError());
            });

            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.True(PumpUntil(() => IsTestActive(page)));
                connection.Disconnect(false);
                Click(page, "Stop");
                Assert.True(IsTestActive(page));
                Assert.Contains("StopOperationFailed (15047)", CloseErrors());
            });
            Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
        }

        /// <summary>
        /// The one file of the pattern written since the test started.
        /// </summary>
        private static string NewFile(string folder, string pattern, DateTime since)
        {
            return NewFiles(folder, pattern, since).Single();
        }

        private static string[] NewFiles(string folder, string pattern, DateTime since)
        {
            return Directory.Exists(folder) ? Directory.GetFiles(folder, pattern).Where(file => File.GetLastWriteTime(file) >= since).ToArray() : new string[0];
        }

        /// <summary>
        /// The message of the one error the page shows; the error is closed.
        /// </summary>
        private static string CloseError()
        {
            return CloseErrors().Single();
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
