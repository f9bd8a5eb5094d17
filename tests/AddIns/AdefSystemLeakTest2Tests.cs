/*
 * Drives the ADEF leak test page through the host helpers. Each test points the registry's
 * Libraries path at a fresh temporary folder and opens the page on a simulated ECM through OnPage.
 * It then clicks Start and Stop and checks the grid, the text of the page's RichTextBox, the
 * control requests the ECM counted and the CSV export left in that folder. Between clicks, the
 * ECM's values are changed directly through the simulator's DataManager, and Pump or PumpUntil
 * gives the page's monitors time to react before asserting. Errors the page raises are read and
 * closed through ErrorShown so they do not hold up later steps.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Microsoft.Win32;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 095, ADEF system leak test v2: the page shows the test's values the simulated ECM holds,
    /// runs the test's operation on it and writes the export file of the engine details when the
    /// test ends.
    /// </summary>
    public class AdefSystemLeakTest2Tests
    {
        /// <summary>
        /// The host uses these ProgIds to create the page's view and model. Operation is the Data
        /// value the simulated ECM records for each of the test's control requests, as counted by
        /// ControlRequests.
        /// </summary>
        private const string ViewProgId = "Torlalor.ADEFSystemLeakTest2View.1";
        private const string ModelProgId = "Torlalor.ADEFSystemLeakTest2Model.1";
        private const string Operation = "ADEF_LEAK_TEST_V2";
        /// <summary>
        /// The Libraries value under this current-user key is set by OnTestPage, and one test adds
        /// a Project value; the whole key is deleted after each test.
        /// </summary>
        private const string PathsKey = @"SOFTWARE\Torlalor\Valnero\INSITE\6.0\System\Kernel\CS\Paths";
        /// <summary>
        /// These parameter tokens are written straight into the simulator's DataManager to change
        /// what the ECM reports to the page.
        /// </summary>
        private const int DefPressure = 16808328;
        private const int TestStatus = 16825952;

        /// <summary>
        /// A depth-first search returns the text of the first RichTextBox found under the control.
        /// A child without one yields null, so the ?? recurses into it and FirstOrDefault moves on
        /// to the next child.
        /// </summary>
        private static string Status(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => (control as RichTextBox)?.Text ?? Status(control)).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// The export files written in the INSITE folder: the export path is built with
        /// backslashes, so under Mono the folder "\Torlalor_Inc\CIC\Export" and the file
        /// "\Torlalor_Inc\CIC\Export\DEFLT-658-….csv" are both names in the INSITE folder itself.
        /// </summary>
        private static string[] Exports(string folder)
        {
            // The leading wildcard lets the match succeed although the file name begins with the
            // backslashed folder part; an empty array means no export was written.
            return Directory.GetFiles(folder, "*DEFLT-658-*.csv");
        }

        /// <summary>
        /// Runs a test on the page with the user's INSITE folder (the registry's Libraries path)
        /// in a folder of its own.
        /// </summary>
        private static void OnTestPage(Action<Form, Nemesis.ProtocolSimDevice, string> test)
        {
            // A new Guid-named folder under the temp path keeps each test's exports and library
            // files apart; it is stored with a trailing directory separator as the Libraries
            // value.
            string folder = Path.Combine(Path.GetTempPath(), "adef-" + Guid.NewGuid()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            // CreateSubKey opens the key if it already exists, so a Libraries value left from an
            // earlier run is overwritten.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PathsKey))
            {
                key.SetValue("Libraries", folder);
            }
            try
            {
                // The folder is handed to the test in place of the connection, which these tests
                // do not use.
                OnPage(ViewProgId, ModelProgId, (page, device, connection) => test(page, device, folder));
            }
            finally
            {
                // Cleanup runs even when OnPage fails. Passing false means DeleteSubKeyTree does
                // not throw if the key is already gone, and the recursive delete removes exports
                // and copied files alike.
                Registry.CurrentUser.DeleteSubKeyTree(PathsKey, false);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Returns the message of the one open ErrorDialog and closes it, or null when none is
        /// open; SingleOrDefault throws if two are open at once.
        /// </summary>
        private static string ErrorShown()
        {
            ErrorDialog dialog = Application.OpenForms.OfType<ErrorDialog>().SingleOrDefault();
            string message = dialog?.Controls["lblMessage"].Text;
            dialog?.Close();
            return message;
        }

        [Fact]
        public void PageShowsTheEcmValuesRunsTheTestOnItAndExportsTheEngineDetails()
        {
            OnTestPage((page, device, folder) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Row 0 is the header, so rows 1 to 3 hold the test counts, the DEF pressure and
                // the state, with columns for name, value and unit.
                Assert.Equal(new[] { "Test Counts", "0", "" }, Enumerable.Range(0, 3).Select(col => Convert.ToString(grid[1, col])));
                Assert.Equal(new[] { "DEF Pressure", "900", "kPa" }, Enumerable.Range(0, 3).Select(col => Convert.ToString(grid[2, col])));
                Assert.Equal("Off", Convert.ToString(grid[3, 1]));
                Assert.Equal("The test is not running.", Status(page));
                Assert.False(Find(page, "Stop").Enabled);

                ((Button)Find(page, "Start")).PerformClick();
                // The fixed pump gives the page time to poll. PumpUntil then waits up to ten
                // seconds more for the single control request, and the assert after it fails if
                // the request never came.
                Pump(2500);
                PumpUntil(() => ControlRequests(device, Operation) == 1);
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("The doser is priming...", Status(page));
                Assert.Equal("1", Convert.ToString(grid[1, 1]));
                Assert.Equal("The doser is priming...", Convert.ToString(grid[3, 1]));
                Assert.False(Find(page, "Start").Enabled);

                ((Button)Find(page, "Stop")).PerformClick();
                Pump(300);
                // Stop is sent as the same operation again, so it shows up as a second request of
                // that operation.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("The test is not running.", Status(page));
                Assert.Equal("Off", Convert.ToString(grid[3, 1]));
                Assert.True(Find(page, "Start").Enabled);

                // Single fails unless exactly one export was written when the test ended. The
                // entries at indices 2 and 3 are not checked, and one Name,Value pair per line
                // follows from index 5.
                string[] lines = File.ReadAllLines(Exports(folder).Single());
                Assert.Equal(new[] { "sep=,", "ADEF System Leak Test Results" }, lines.Take(2));
                Assert.Equal("CSS Job ID,N/A", lines[4]);
                Assert.Equal(new[] { "ECM Code,2350101", "Serial Number,10123456", "Engine Run Time,3600000", "Engine Distance,152340", "Test Status,INACTIVE" }, lines.Skip(5));
            });
        }

        [Fact]
        public void AStartIsRefusedOutsideTheDefPressureRangeOrWhileTheEcmReportsAnotherState()
        {
            OnTestPage((page, device, folder) =>
            {
                // The grid shows 700 afterwards, so the page has read the changed value by the
                // time it refuses the start.
                device.DataManager.SetParameterValue(DefPressure, "700", null);
                ((Button)Find(page, "Start")).PerformClick();
                Pump(300);
                Assert.StartsWith("The DEF pressure is outside the range", ErrorShown());
                Assert.Equal("700", Convert.ToString(FindGrid(page)[2, 1]));

                device.DataManager.SetParameterValue(DefPressure, "990", null);
                // 990 passes the pressure check, so only the status of 3 causes the second,
                // different refusal.
                device.DataManager.SetParameterValue(TestStatus, "3", null);
                ((Button)Find(page, "Start")).PerformClick();
                Pump(300);
                Assert.StartsWith("The ECM does not allow the test now", ErrorShown());
                Assert.Equal("The test cannot start now. Check the conditions and try again.", Status(page));

                // Neither refusal sent a control request or wrote an export.
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.True(Find(page, "Start").Enabled);
                Assert.Empty(Exports(folder));
            });
        }

        [Fact]
        public void TheEcmEndingTheTestStopsThePageWithoutAStopAndExportsItsStatus()
        {
            OnTestPage((page, device, folder) =>
            {
                ((Button)Find(page, "Start")).PerformClick();
                Pump(300);
                // The ECM itself moves TestStatus to 10. The page ends the run without sending a
                // stop, so only the start's request is counted, and the export's last line carries
                // the status name.
                device.DataManager.SetParameterValue(TestStatus, "10", null);
                Pump(2500);
                PumpUntil(() => Status(page) == "The doser did not prime in time: the DEF system may leak.");
                Assert.Equal("The doser did not prime in time: the DEF system may leak.", Status(page));
                Assert.True(Find(page, "Start").Enabled);
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("Test Status,DOSER_PRIME_TIMEOUT", File.ReadAllLines(Exports(folder).Single()).Last());
            });
        }

        [Fact]
        public void TheExportTakesTheEngineDetailsFromTheProjectStreamWhoseMappingFilesMustBeThere()
        {
            OnTestPage((page, device, folder) =>
            {
                string stream = Path.Combine(folder, "Project.txt");
                // Each whole line, token included, appears as the export value, as the final
                // assertion shows.
                File.WriteAllLines(stream, new[] { "16777346=2350999", "16785851=10999999", "16777244=7200", "16789270=160000" });
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PathsKey))
                {
                    key.SetValue("Project", stream);
                }

                ((Button)Find(page, "Start")).PerformClick();
                ((Button)Find(page, "Stop")).PerformClick();
                Pump(300);
                // Start and Stop are clicked with no pump between them. The missing mapping file
                // is reported as an error, yet an export is still written.
                Assert.StartsWith("The leak check file (ADEF_654_Leak_Check_ATT_2.xml) is missing", ErrorShown());
                // Without the mapping files, the export holds only the lines that come before the
                // engine details.
                Assert.Equal(5, File.ReadAllLines(Exports(folder).Single()).Length);
                // Deleted so that Single below finds only the export of the second run.
                File.Delete(Exports(folder).Single());

                // The libraries folder is built with a backslash too: its files are names in the
                // INSITE folder.
                string data = Path.Combine(UpdateManagerTests.RepositoryRoot(), "095_TorlalorINSITEAdefSystemLeakTest", "data");
                // Both mapping files are copied from the add-in's data folder in the repository.
                foreach (string file in new[] { "ADEF_654_Leak_Check_ATT_2.xml", "Mapped_Parameters_ADEF_ATT_2.xml" })
                {
                    File.Copy(Path.Combine(data, file), Path.Combine(folder, "Libraries\\" + file));
                }
                ((Button)Find(page, "Start")).PerformClick();
                ((Button)Find(page, "Stop")).PerformClick();
                Pump(300);
                // No dialog this time, and each engine detail is now taken from the Project stream
                // instead of the simulated ECM.
                Assert.Null(ErrorShown());
                Assert.Equal(new[] { "ECM Code,16777346=2350999", "Serial Number,16785851=10999999", "Engine Run Time,16777244=7200", "Engine Distance,16789270=160000", "Test Status,INACTIVE" },
                    File.ReadAllLines(Exports(folder).Single()).Skip(5));
            });
        }
    }
}
