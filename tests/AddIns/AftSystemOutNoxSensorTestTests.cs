using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using VSPrinter8Lib;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 159, the aftertreatment system out NOx sensor test: the page shows the sensor's values the
    /// simulated ECM holds, runs the test's operation on it, follows the status the ECM reports and
    /// writes, saves and prints the result summary.
    /// </summary>
    public class AftSystemOutNoxSensorTestTests
    {
        private const string ViewProgId = "Torlalor.AFTSystemOutNOxSensorTestView.1";
        private const string ModelProgId = "Torlalor.AFTSystemOutNOxSensorTestModel";
        private const string Operation = "AFT_SYSTEM_OUT_NOX_SENSOR_TEST";
        private const uint EngineSpeed = 0x00120001;
        private const uint TestStatus = 16828156;

        /// <summary>
        /// The summary report's name: the report folder is relative and its path is built with
        /// backslashes, so under Mono the folder "Torlalor_Inc\CIC\Export" and the file
        /// "Torlalor_Inc\CIC\Export\ONSST-….csv" are both names in the current folder.
        /// </summary>
        private static readonly string Report = @"Torlalor_Inc\CIC\Export\ONSST-2350101-10123456 (" + DateTime.Today.GetDateTimeFormats('d')[0].Replace("/", "-") + ")";

        private static string Status(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => (control as RichTextBox)?.Text ?? Status(control)).FirstOrDefault(found => found != null);
        }

        private static C1FlexGrid Results(Control page)
        {
            return (C1FlexGrid)Find(page, "Results").Controls.Cast<Control>().Single(control => control is C1FlexGrid);
        }

        private static string[] Row(C1FlexGrid grid, int row)
        {
            return Enumerable.Range(0, 3).Select(col => Convert.ToString(grid[row, col])).ToArray();
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        /// <summary>
        /// Waits until the page shows the expected text (the ECM's status comes with its monitor),
        /// then asserts it.
        /// </summary>
        private static void Shows(string expected, Func<string> shown)
        {
            PumpUntil(() => shown() == expected);
            Assert.Equal(expected, shown());
        }

        private static string ErrorShown()
        {
            PumpUntil(() => Application.OpenForms.OfType<ErrorDialog>().Any());
            ErrorDialog dialog = Application.OpenForms.OfType<ErrorDialog>().FirstOrDefault();
            string message = dialog?.Controls["lblMessage"].Text;
            dialog?.Close();
            return message;
        }

        /// <summary>
        /// Clicks Save Report and answers the file dialog: saves to the given file, or cancels
        /// (null). The name the dialog suggested.
        /// </summary>
        private static string SaveAs(Form page, string fileName)
        {
            string suggested = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form != page && form.Modal);
                if (dialog != null)
                {
                    timer.Stop();
                    ComboBox name = dialog.Controls.OfType<ComboBox>().Single(box => box.Text.StartsWith("ONSST-"));
                    suggested = name.Text;
                    if (fileName != null)
                    {
                        name.Text = fileName;
                    }
                    ((Button)Find(dialog, fileName == null ? "Cancel" : "Save")).PerformClick();
                }
            };
            timer.Start();
            Click(page, "Save Report");
            return suggested;
        }

        /// <summary>
        /// Runs a test on the page with the current folder, where the summary reports land, in a
        /// folder of its own.
        /// </summary>
        private static void OnTestPage(Action<Form, Nemesis.ProtocolSimDevice, Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection, string> test)
        {
            string folder = Path.Combine(Path.GetTempPath(), "sonox-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                OnPage(ViewProgId, ModelProgId, (page, device, connection) => test(page, device, connection, folder));
            }
            finally
            {
                Environment.CurrentDirectory = current;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void HostOpensTheNoxSensorTestWhichRunsAndStopsItOnTheEcmAndWritesTheSummary()
        {
            OnTestPage((page, device, connection, folder) =>
            {
                C1FlexGrid monitors = FindGrid(page);
                Assert.Equal(new[] { "Parameter", "Value", "Units" }, Row(monitors, 0));
                Assert.Equal(new[] { "Aftertreatment Outlet NOx", "35", "ppm" }, Row(monitors, 1));
                Assert.Equal(new[] { "Aftertreatment System Out NOx Accuracy", "3", "%" }, Row(Results(page), 1));
                Assert.Equal("The test is not running.", Status(page));

                // The engine is stopped; the test runs on the ECM.
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Shows("The test is active.", () => Status(page));
                device.DataManager.SetParameterValue(16820174, "41", null);
                Shows("41", () => Convert.ToString(monitors[1, 1]));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Shows("The test is not running.", () => Status(page));

                // The test did not pass: the summary is written as text only.
                Assert.False(File.Exists(Path.Combine(folder, Report + ".csv")));
                string[] lines = File.ReadAllLines(Path.Combine(folder, Report + ".txt"));
                Assert.Equal("After Treatment System Out NOx Sensor Test Record", lines[0].Trim());
                Assert.Contains(lines, line => line.StartsWith("ECM Code") && line.EndsWith("2350101"));
                Assert.Contains(lines, line => line.StartsWith("Serial Number") && line.EndsWith("10123456"));
                Assert.Contains(lines, line => line.StartsWith("Engine Hours") && line.EndsWith("1000.0"));
                Assert.Contains(lines, line => line.Trim() == "Test Status: The test is not running.");
                Assert.Contains(lines, line => line.StartsWith("Aftertreatment Outlet NOx ") && line.Contains(" 41 "));
                Assert.Equal("Engine hours: 1000", lines.Last().Trim());
            });
        }

        [Fact]
        public void APassTheEcmReportsEndsTheTestShowsItsResultsAndWritesTheSummaryAsCsvToo()
        {
            OnTestPage((page, device, connection, folder) =>
            {
                device.DataManager.SetParameterValue(EngineSpeed, "0", null);
                Click(page, "Start");
                Shows("The test is active.", () => Status(page));

                // The ECM ends the test with its result; the results grid shows what it measured.
                device.DataManager.SetParameterValue(16828164, "4", null);
                device.DataManager.SetParameterValue(TestStatus, "9", null);
                Shows("The NOx sensor passed the test.", () => Status(page));
                Shows("4", () => Convert.ToString(Results(page)[1, 1]));

                // Stop sends nothing to the ended test and writes the summary of the pass.
                Click(page, "Stop");
                Assert.Equal(1, ControlRequests(device, Operation));
                string csv = File.ReadAllText(Path.Combine(folder, Report + ".csv"));
                Assert.Equal(csv, File.ReadAllText(Path.Combine(folder, Report + ".txt")));
                Assert.Contains("Test Status: The NOx sensor passed the test.", csv);
            });
        }

        [Fact]
        public void TheEcmEndsATestWithTheEngineRunningAndAStartWithoutTheConnectionIsRefused()
        {
            OnTestPage((page, device, connection, folder) =>
            {
                // The sample engine runs (800 rpm): the ECM reports engine speed and ends the test.
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                PumpUntil(() => Status(page).StartsWith("The test was stopped: engine speed was detected."));
                Assert.StartsWith("The test was stopped: engine speed was detected.", Status(page));
                Click(page, "Stop");
                Assert.Equal(1, ControlRequests(device, Operation));

                connection.Disconnect(true);
                PumpUntil(() => !connection.IsConnected);
                Click(page, "Start");
                Assert.StartsWith("Check connection failed", ErrorShown());
                Assert.StartsWith("Check connection failed", Status(page));
                Assert.Equal(1, ControlRequests(device, Operation));

                // Stop still writes the summary; the serial it cannot read is named 0000.
                Click(page, "Stop");
                Assert.True(File.Exists(Path.Combine(folder, Report.Replace("-2350101-10123456", "--0000") + ".txt")));
            });
        }

        [Fact]
        public void TheSummaryIsPreviewedPrintedAndSavedWhereTheUserChooses()
        {
            OnTestPage((page, device, connection, folder) =>
            {
                Click(page, "Print Preview");
                Form preview = Application.OpenForms.Cast<Form>().Single(form => form.Text == "Aftertreatment System Out NOx Sensor Test" && form != page);
                VSPrinter printer = preview.Controls.Cast<Control>().SelectMany(control => control.Controls.Cast<Control>()).OfType<VSPrinter>().Single();
                Assert.StartsWith("After Treatment System Out NOx Sensor Test Record", printer.Text.Trim());
                Assert.Contains("Aftertreatment System Out NOx Accuracy", printer.Text);

                ((Button)Find(preview, "Print")).PerformClick();
                Assert.Equal(printer.Text, File.ReadAllText(printer.OutputFile));
                File.Delete(printer.OutputFile);
                ((Button)Find(preview, "Close")).PerformClick();

                // Save Report suggests the summary's name; cancelled, nothing is saved.
                Assert.Equal(Path.GetFileName(Report.Replace('\\', '/')) + ".csv", SaveAs(page, null));
                Assert.Empty(Directory.GetFileSystemEntries(folder));
                string chosen = Path.Combine(folder, "summary.csv");
                SaveAs(page, chosen);
                string[] lines = File.ReadAllLines(chosen);
                Assert.Equal("After Treatment System Out NOx Sensor Test Record", lines[0].Trim());
                Assert.Contains(lines, line => line.Trim() == "TEST RECORD");
            });
        }
    }
}
