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
    /// 039, the aftertreatment engine-out NOx sensor test, opened by the host on the simulated ECM
    /// and started and stopped from the host's bar.
    /// </summary>
    public class AftEngineOutNoxSensorTestTests
    {
        private const string ViewProgId = "Torlalor.AftertreatmentEngineOutNOxSensorTestView.1";
        private const string ModelProgId = "Torlalor.JALNOTEC.AftertreatmentEngineOutNOxSensorTest.TestModel";
        private const string Operation = "AFT_ENGINE_OUT_NOX_SENSOR_TEST";
        private const uint EngineSpeed = 0x00120001;
        private const uint IntakeNOx = 16820129;
        private const uint TestStatus = 16827782;
        private const string Passed = "NOx sensor test: PASS";

        /// <summary>Pumps until the condition holds (or the time is up).</summary>
        private static bool Until(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end)
            {
                Pump(100);
            }
            return condition();
        }

        /// <summary>
        /// The export files the test has written: the code names the folder
        /// %AppData%\Torlalor_Inc\CIC\Export with backslashes, so under Mono the whole tail is the
        /// file's name in the folder above the application data folder.
        /// </summary>
        private static string[] ExportFiles()
        {
            string prefix = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Torlalor_Inc\\CIC\\Export\\INSST";
            string folder = Path.GetDirectoryName(prefix);
            return Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(prefix) + "*.csv") : new string[0];
        }

        private static void Start(Form page, string answer)
        {
            Answer(answer);
            ((Button)Find(page, "Start")).PerformClick();
            Pump(300);
        }

        [Fact]
        public void HostOpensTheNOxSensorTestWhichRunsOnTheEcmAndExportsItsLogWhenItPasses()
        {
            string[] before = ExportFiles();
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal("Aftertreatment Engine Out NOx Sensor Accuracy", Convert.ToString(grid[1, 0]));
                Assert.Equal("4", Convert.ToString(grid[1, 1]));
                Assert.Equal("%", Convert.ToString(grid[1, 2]));
                Assert.Equal("Aftertreatment Intake NOx", Convert.ToString(grid[3, 0]));
                Assert.Equal("410", Convert.ToString(grid[3, 1]));
                Assert.Equal("ppm", Convert.ToString(grid[3, 2]));
                Assert.NotNull(Find(page, "Test not running"));

                // The engine is stopped: the ECM runs the test, and the grid follows its values.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Start(page, "OK");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.NotNull(Find(page, "Test initiated"));
                device.DataManager.SetParameterValue(IntakeNOx, "395", null);
                Assert.True(Until(() => Convert.ToString(grid[3, 1]) == "395", 3000));

                // The ECM reports the pass: the page shows it and writes the test's log.
                device.DataManager.SetParameterValue(TestStatus, "9", null);
                Assert.True(Until(() => Find(page, Passed) != null, 3000));
                Assert.True(Until(() => ExportFiles().Except(before).Any(), 3000));
            });
            string export = ExportFiles().Except(before).Single();
            try
            {
                Assert.Matches(@"INSST10123456-\d{14}\.csv$", export);
                string[] lines = File.ReadAllLines(export);
                Assert.Equal("Aftertreatment Engine Out NOx Sensor Test", lines[0]);
                Assert.Contains("CSS Job Id,N/A", lines);
                Assert.Contains("ECM Code,2350101,", lines);
                Assert.Contains("Engine Serial Number,10123456,", lines);
                Assert.Contains("Status," + Passed, lines);
                Assert.Contains("Aftertreatment Engine Out NOx Sensor Accuracy,4,%", lines);
                Assert.Contains("Aftertreatment Intake NOx,395,ppm", lines);
            }
            finally
            {
                File.Delete(export);
            }
        }

        [Fact]
        public void NOxSensorTestStartsOnceConfirmedNotTwiceAndItsStopReachesTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);

                // Cancel on the precaution starts nothing.
                Start(page, "Cancel");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.NotNull(Find(page, "Test not running"));

                // Started; a second start while it runs is refused before anything is asked or sent.
                Start(page, "OK");
                Assert.NotNull(Find(page, "Test initiated"));
                Start(page, "OK");
                Assert.Equal(1, ControlRequests(device, Operation));

                ((Button)Find(page, "Stop")).PerformClick();
                Pump(300);
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(TestStatus));
                Assert.NotNull(Find(page, "Test not running"));
            });
        }

        [Fact]
        public void NOxSensorTestEndsWhenTheEcmReportsTheEngineRunningAndReportsAStartTheEcmCannotRun()
        {
            string[] before = ExportFiles();
            try
            {
                OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
                {
                    // The sample ECM's engine runs: it does not run the test, and the page says why.
                    Start(page, "OK");
                    Assert.Equal(1, ControlRequests(device, Operation));
                    Assert.True(Until(() => Find(page, "Engine speed detected: the test cannot run while the engine is running. Stop the engine, leave the key on and start the test again.") != null, 3000));

                    // The connection is lost: a start cannot reach the ECM and is reported.
                    connection.Disconnect(true);
                    Start(page, "OK");
                    Assert.Equal(1, ControlRequests(device, Operation));
                    Assert.True(Until(() => Find(page, "The ECM did not start the test.") != null, 3000));
                });
            }
            finally
            {
                foreach (string export in ExportFiles().Except(before))
                {
                    File.Delete(export);
                }
            }
        }
    }
}
