/*
 * Drives the DEF dosing unit compatibility page through the shared OnPage helper, which hands each
 * test the open page, the simulated device and its connection. Grid and Row read cells by caption
 * and position, so assertions compare two-column rows as string arrays. One test seeds a parameter
 * on the device, clicks Get Data and waits for the button to be enabled again before reading the
 * grids. The other cuts the connection first, then checks that the grids fall back and that
 * exactly one error dialog is open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 108, DEF dosing unit compatibility: Get Data reads the dosing unit's information, the
    /// device's numbers and the calibration list from the simulated ECM and shows them; a read
    /// that fails shows "Not Available" and is reported once.
    /// </summary>
    public class DefDosingUnitCompatibilityTests
    {
        private const string ViewProgId = "Torlalor.DEFDosingUnitCompatibilityView.1";
        private const string ModelProgId = "Torlalor.DEFDosingUnitCompatibilityModel.1";
        /// <summary>
        /// Parameter id written on the device before Get Data, so the Dataset Revision row can be
        /// seen to change from empty to the written value.
        /// </summary>
        private const uint DatasetRevision = 0x01080103;

        private static C1FlexGrid Grid(Form page, string caption)
        {
            // The grid is taken as the first child of the control Find returns for the caption; a
            // different child order would make this cast throw.
            return (C1FlexGrid)Find(page, caption).Controls[0];
        }

        private static string[] Row(C1FlexGrid grid, int row)
        {
            // Convert.ToString turns a null cell into an empty string, which is why an unread
            // value row compares equal to an array ending in "".
            return new[] { Convert.ToString(grid[row, 0]), Convert.ToString(grid[row, 1]) };
        }

        [Fact]
        public void GetDataShowsTheDosingUnitAndTheCalibrationListOfTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid info = Grid(page, "Dosing Unit Information");
                C1FlexGrid calibration = Grid(page, "Calibration");
                Assert.Equal("DEF Dosing Unit Compatibility", page.Text);
                // Before any read the value cell is empty, so the later value 8 can only have come
                // from Get Data.
                Assert.Equal(new[] { "Dataset Revision", "" }, Row(info, 3));

                device.DataManager.SetParameterValue(DatasetRevision, "8", null);
                ((Button)Find(page, "Get Data")).PerformClick();
                // The button coming back enabled marks the end of the read; the result is asserted
                // so a read that never finishes fails the test.
                Assert.True(PumpUntil(() => Find(page, "Get Data").Enabled));
                Assert.Equal(new[] { "Application Identification", "4" }, Row(info, 1));
                Assert.Equal(new[] { "Certification Level", "2" }, Row(info, 2));
                Assert.Equal(new[] { "Dataset Revision", "8" }, Row(info, 3));
                Assert.Equal(new[] { "Supply Voltage (mV)", "24100" }, Row(info, 5));
                Assert.Equal(new[] { "Hardware Part Number", "5303467" }, Row(info, 7));
                Assert.Equal(new[] { "Software Part Number", "5318902" }, Row(info, 8));
                Assert.Equal(new[] { "Hardware Serial Number", "71234567" }, Row(info, 9));
                // Four rows: row 0 is the header, and rows 2 and 3 hold the list's entries checked
                // below.
                Assert.Equal(4, calibration.Rows.Count);
                Assert.Equal(new[] { "Application Identification", "Certification Level" }, Row(calibration, 0));
                Assert.Equal(new[] { "5", "2" }, Row(calibration, 2));
                Assert.Equal(new[] { "6", "1" }, Row(calibration, 3));
                // A successful read must leave no error dialog open.
                Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
            });
        }

        [Fact]
        public void GetDataOnALostConnectionShowsNotAvailableAndReportsItOnce()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The connection is dropped and the message loop pumped for 500 before Get Data,
                // so the page meets a lost connection when it reads.
                connection.Disconnect(true);
                Pump(500);
                ((Button)Find(page, "Get Data")).PerformClick();
                Assert.True(PumpUntil(() => Find(page, "Get Data").Enabled));
                Assert.Equal(new[] { "Application Identification", "Not Available" }, Row(Grid(page, "Dosing Unit Information"), 1));
                Assert.Equal(new[] { "Hardware Serial Number", "Not Available" }, Row(Grid(page, "Dosing Unit Information"), 9));
                // Only the header row is left in the calibration grid when the read fails.
                Assert.Equal(1, Grid(page, "Calibration").Rows.Count);
                ErrorDialog[] errors = Application.OpenForms.OfType<ErrorDialog>().ToArray();
                // Exactly one dialog with this message is expected, so failing reads must be
                // reported once rather than once per value.
                Assert.Equal(new[] { "The dosing unit's data could not be read from the ECM (error 48000)." }, errors.Select(error => error.Controls["lblMessage"].Text));
            });
        }
    }
}
