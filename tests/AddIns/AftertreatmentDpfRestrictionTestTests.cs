/*
 * Tests that open the DPF restriction page through its host on a simulated ECM, with the user's
 * INSITE folder pointed into a fresh temporary folder through the registry. Each test chooses a
 * filter condition and answers the page's confirmation before Start. The tests check the request
 * count, the condition written to the ECM and the status shown. They then read the CSV log the
 * test writes from that folder. OnTestPage removes the registry key and the folder afterwards,
 * even when a test fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ECMTESTAPILib;
using Microsoft.Win32;
using Nemesis;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 015, the aftertreatment DPF restriction test, opened by the host example on a simulated ECM:
    /// the monitor grid follows the ECM, the test runs the ECM's operation under the chosen filter
    /// condition, and its log (thresholds, monitor packets, results) is written as a CSV file.
    /// </summary>
    public class AftertreatmentDpfRestrictionTestTests
    {
        private const string ViewProgId = "Torlalor.AftertreatmentDPFRestrictionTestView.1";
        private const string ModelProgId = "Torlalor.AftertreatmentDPFRestrictionTestModel.1";
        private const string Operation = "AFT_DPF_RESTRICTION_TEST";
        /// <summary>
        /// The current user's key whose Libraries value OnTestPage sets and then deletes.
        /// </summary>
        private const string PathsKey = @"SOFTWARE\Torlalor\Intelect\INSITE\6.0\System\Kernel\CS\Paths";
        private const uint TestStatus = 16825830;
        /// <summary>
        /// Start writes the chosen combo box index into this parameter: index 1 becomes "1" and
        /// index 0 becomes "0".
        /// </summary>
        private const uint FilterCondition = 16825884;

        private static string Status(Form page)
        {
            // The status text sits in the first child of the control found as "Test Status".
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(500);
        }

        private static void ChooseFilterCondition(Form page, int index)
        {
            // The combo box is the only one in the same container as its label. Single throws if
            // there are none or several.
            ComboBox conditions = (ComboBox)Find(page, "Diesel particulate filter:").Parent.Controls.OfType<ComboBox>().Single();
            conditions.SelectedIndex = index;
        }

        private static string ErrorShown()
        {
            // Unlike the waiting helpers in the other tests, this reads at once and returns null
            // when no error dialog is open.
            ErrorDialog dialog = Application.OpenForms.OfType<ErrorDialog>().FirstOrDefault();
            string message = dialog?.Controls["lblMessage"].Text;
            dialog?.Close();
            return message;
        }

        /// <summary>
        /// The test's logs in the user's INSITE folder: the log's path is built with backslashes,
        /// so under Mono "DPFRT\Aftertreatment_Diesel_Particulate_Filter_Restriction_Test_….csv"
        /// is a file name in the INSITE folder itself (beside an empty DPFRT folder).
        /// </summary>
        private static string[] Logs(string folder)
        {
            // The leading wildcard matches the backslashed name, which Mono keeps as one file name
            // in the folder.
            return Directory.GetFiles(folder, "*Aftertreatment_Diesel_Particulate_Filter_Restriction_Test_*.csv");
        }

        /// <summary>
        /// Runs a test on the page with the user's INSITE folder (the registry's Libraries path)
        /// in a folder of its own; given a file name, the Libraries path names a file there.
        /// </summary>
        private static void OnTestPage(Action<Form, ProtocolSimDevice, IConnection, string> test, string librariesFile = null)
        {
            // The trailing separator lets plain concatenation build the paths below and keeps the
            // Libraries value ending in a separator.
            string folder = Path.Combine(Path.GetTempPath(), "dpfr-" + Guid.NewGuid()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            string libraries = folder;
            if (librariesFile != null)
            {
                // Libraries then names a path below an existing empty file, so no folder can be
                // created under it.
                libraries = folder + librariesFile + Path.DirectorySeparatorChar;
                File.WriteAllText(folder + librariesFile, string.Empty);
            }
            // CreateSubKey opens the key or creates it; disposing it before the page opens writes
            // the value.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PathsKey))
            {
                key.SetValue("Libraries", libraries);
            }
            try
            {
                OnPage(ViewProgId, ModelProgId, (page, device, connection) => test(page, device, connection, folder));
            }
            finally
            {
                // The false argument keeps a missing key from throwing.
                Registry.CurrentUser.DeleteSubKeyTree(PathsKey, false);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PageFollowsTheEcmRunsTheTestUnderTheFilterConditionAndLogsItsResults()
        {
            OnTestPage((page, device, connection, folder) =>
            {
                // The pause gives the grid time to fill from the ECM before it is read.
                Pump(1500);
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(91, grid.Rows.Count);
                Assert.Equal(new[] { "BoostPress", "150", "kPa" }, Enumerable.Range(0, 3).Select(col => Convert.ToString(grid[16, col])));
                Assert.Equal(new[] { "Power take offSpeed", "0", "rpm" }, Enumerable.Range(0, 3).Select(col => Convert.ToString(grid[69, col])));

                // Index 1 is "After cleaning" and index 0 is "Before cleaning", as the logs
                // checked below show.
                ChooseFilterCondition(page, 1);
                Answer("OK");
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("1", device.DataManager.GetStringParameterValue(FilterCondition));
                Assert.Equal("Active", Status(page));
                Assert.True(((IECMTestPageOperation2)page).IsTestActive());

                // The grid follows the ECM, and the log takes a packet a second.
                device.DataManager.SetParameterValue(0x00150110, "163", null);
                Assert.True(PumpUntil(() => Convert.ToString(grid[16, 1]) == "163"));
                // The pause lets at least one more packet, one carrying the new boost pressure,
                // reach the log.
                Pump(1500);

                // The ECM ends the test with its result.
                device.DataManager.SetParameterValue(TestStatus, "21", null);
                // Status code 21 is shown as "Test passed", and the page then reports the test as
                // inactive.
                Assert.True(PumpUntil(() => Status(page) == "Test passed"));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());

                // Single: exactly one log is written for the run.
                string[] log = File.ReadAllLines(Logs(folder).Single());
                Assert.Equal("sep=,", log[0]);
                Assert.Contains("ECM Code,2350101", log);
                Assert.Contains("Engine Distance,152340,km", log);
                Assert.Contains("Filter Condition,After cleaning", log);
                Assert.Contains("DPF Restriction Differential Pressure Threshold Before Cleaning,25,kPa", log);
                Assert.Contains("DPF Restriction Flow Threshold After Cleaning,600,m³/h", log);
                // The header line names each packet column, so the value is looked up by column
                // name instead of by position.
                string[] columns = log.First(line => line.StartsWith("Packet,", StringComparison.Ordinal)).Split(',');
                Assert.Equal(92 + 2, columns.Length);
                // Packet rows are the only lines starting with a digit; the last one is read.
                string[] lastPacket = log.Last(line => char.IsDigit(line[0])).Split(',');
                Assert.Equal("163", lastPacket[Array.IndexOf(columns, "BoostPress")]);
                Assert.Contains("After cleaning,Test passed", log);
                Assert.Contains("Aftertreatment DPF Restriction Test Differential Pressure,14,kPa", log);
            });
        }

        [Fact]
        public void StartIsRefusedWithoutAFilterConditionOrWhenCancelledAndStopEndsTheTest()
        {
            OnTestPage((page, device, connection, folder) =>
            {
                // Without a chosen condition, Start sends nothing and the status asks for one.
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.StartsWith("Choose the condition", Status(page));

                ChooseFilterCondition(page, 0);
                Answer("Cancel");
                Click(page, "Start");
                Assert.Equal(0, ControlRequests(device, Operation));

                Answer("OK");
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(FilterCondition));
                Assert.Equal("Active", Status(page));

                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("Inactive", Status(page));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
                // Stop writes the log too, pairing the condition with the final status.
                Assert.Contains("Before cleaning,Inactive", File.ReadAllLines(Logs(folder).Single()));

                // Nothing runs any more: Stop sends nothing.
                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void ALogThatCannotBeWrittenAndAFailedOperationAreReported()
        {
            // The INSITE folder is a file: the log's folder cannot be made, the test still runs.
            OnTestPage((page, device, connection, folder) =>
            {
                ChooseFilterCondition(page, 1);
                Answer("OK");
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                // The log cannot be saved, but the operation was still sent and the test runs.
                Assert.Equal("FailedToSaveTestData (51003)", ErrorShown());
                Assert.Equal("Active", Status(page));
                Click(page, "Stop");
                Assert.Empty(Logs(folder));

                connection.Disconnect(true);
                Answer("OK");
                Click(page, "Start");
                // The error carries code 0, and the page leaves the test inactive.
                Assert.Equal("StartOperationFailed (0)", ErrorShown());
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
            }, "Libraries");
        }
    }
}
