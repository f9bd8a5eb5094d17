/*
 * Drives the shut-off valve solenoid actuator test page on a simulated ECM through its monitor
 * list, mode combo box and buttons, and checks the export files it leaves in the Export folder
 * under application data. Setting the engine speed to 0 lets Start Test become enabled, mode index
 * 0 leaves it disabled, and raising the speed again disables it. A run ends either by Stop Test or
 * by a test status the ECM reports, and both ways end with the copied message. The first test
 * compares the folder before and after to find its one new file; the last deletes every SOVSAT
 * file once the page is closed.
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
    /// 027, the JALNOTEC shut-off valve solenoid actuator test (the part held the presenter: its
    /// model, view and contract are written here), opened by the host example on a simulated ECM:
    /// the page shows the test status and the FDSS valve's current, resistance and status, runs the
    /// test in the mode chosen, and at the run's end writes the "SOVSAT" file and copies it to the PC.
    /// </summary>
    public class ShutOffValveSolenoidActuatorTestTests
    {
        private const string ViewProgId = "Torlalor.ShutOffValveSolenoidActuatorTestView.1";
        private const string ModelProgId = "Torlalor.ShutOffValveSolenoidActuatorTestModel.1";
        private const string Operation = "SHUT_OFF_VALVE_SOLENOID_ACTUATOR_TEST";
        private const uint EngineSpeed = 0x00120001;
        private const uint TestStatus = 16809089;
        private const string Copied = "The test data was copied to the PC.";

        private static T FindControl<T>(Control parent) where T : Control
        {
            // Depth-first search for the first control of type T anywhere under the parent, or
            // null when there is none.
            return parent.Controls.Cast<Control>().Select(control => control as T ?? FindControl<T>(control)).FirstOrDefault(found => found != null);
        }

        /// <summary>The value on the monitor row of the name; null while there is none.</summary>
        private static string Value(Control page, string name)
        {
            // Matches the item whose first-column text equals the name and returns its second
            // column.
            ListViewItem row = FindControl<ListView>(page).Items.Cast<ListViewItem>().FirstOrDefault(item => item.Text == name);
            return row == null ? null : row.SubItems[1].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static void ChooseMode(Form page, int mode)
        {
            // Setting the index directly raises SelectedIndexChanged, as a user's choice would.
            FindControl<ComboBox>(page).SelectedIndex = mode;
        }

        /// <summary>The engine stops; the ECM enables the test, and Start Test follows.</summary>
        private static void StopEngine(Form page, Nemesis.ProtocolSimDevice device)
        {
            device.DataManager.SetParameterValue(EngineSpeed, "0", null);
            Assert.True(PumpUntil(() => Find(page, "Start Test").Enabled));
        }

        private static string[] ExportedFiles()
        {
            // The folder the page exports to under the roaming application data folder; if the
            // folder does not exist, this counts as no files.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Torlalor_Inc\CIC\Export");
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "SOVSAT-*.csv") : new string[0];
        }

        [Fact]
        public void HostOpensThePageWhichRunsTheTestOnTheEcmAndCopiesItsFileToThePc()
        {
            // Files present before the run, so the one file this run writes can be told apart from
            // earlier exports.
            string[] before = ExportedFiles();
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The second argument makes a failed wait report the resistance actually shown.
                Assert.True(PumpUntil(() => Value(page, "FDSS Valve Resistance") == "6 Ω"), Value(page, "FDSS Valve Resistance"));
                Assert.Equal("Inactive", Value(page, "Test Status"));
                Assert.Equal("Closed", Value(page, "FDSS Valve Status"));

                StopEngine(page, device);
                ChooseMode(page, 1);
                Click(page, "Start Test");
                Assert.Equal(1, ControlRequests(device, Operation));
                // Asks the page itself, through IECMTestPageOperation2, whether the run is active,
                // apart from the monitor rows.
                Assert.True(((IECMTestPageOperation2)page).IsTestActive());
                Assert.True(PumpUntil(() => Value(page, "FDSS Valve Current") == "1850 mA" && Value(page, "FDSS Valve Status") == "Open"), Value(page, "FDSS Valve Current"));
                Assert.Equal("Active", Value(page, "Test Status"));

                Click(page, "Stop Test");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
                // The copy follows the stop, so the test waits for a control carrying the Copied
                // text.
                Assert.True(PumpUntil(() => Find(page, Copied) != null));
            });

            string[] written = ExportedFiles().Except(before).ToArray();
            Assert.Single(written);
            string[] lines = File.ReadAllLines(written[0]);
            // Mode index 1 was chosen, and the file records it as Manual override together with
            // the resistance the monitor showed.
            Assert.Contains("Test Mode,Manual override", lines);
            Assert.Contains("FDSS Valve Resistance,6 Ω", lines);
            File.Delete(written[0]);
        }

        [Fact]
        public void NoStartWithoutAModeOrWhileTheEcmDisablesTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // The engine runs: the ECM does not enable the test.
                Click(page, "Start");
                StopEngine(page, device);
                ChooseMode(page, 0);
                // Mode index 0 leaves Start Test disabled even while the ECM enables the test.
                Assert.False(Find(page, "Start Test").Enabled);
                Click(page, "Start");

                // The ECM disables the test: the mode chosen is cleared, and a new one starts nothing.
                ChooseMode(page, 2);
                device.DataManager.SetParameterValue(EngineSpeed, "800", null);
                Assert.True(PumpUntil(() => !Find(page, "Start Test").Enabled));
                Click(page, "Start");
                ChooseMode(page, 1);
                Click(page, "Start Test");
                // No request was sent during the whole test: neither the presses while the engine
                // ran nor those after the speed rose to 800 reached the ECM.
                Assert.Equal(0, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void TheEcmEndsTheRunAndAStartItDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                StopEngine(page, device);
                ChooseMode(page, 2);
                Click(page, "Start");
                Assert.True(((IECMTestPageOperation2)page).IsTestActive());
                // Test status 2 from the ECM ends the run without a Stop press; the request count
                // stays at 1, and the file is still copied.
                device.DataManager.SetParameterValue(TestStatus, "2", null);
                Assert.True(PumpUntil(() => Find(page, Copied) != null));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
                Assert.Equal(1, ControlRequests(device, Operation));

                connection.Disconnect(false);
                Click(page, "Start");
                // Once disconnected, Start fails and an error dialog names the failure and its
                // code; the test polls for the dialog rather than expecting it at once.
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<ErrorDialog>().Any(error => error.Controls["lblMessage"].Text == "StartOperationFailed (15046)")));
                // Closes the dialogs from an array copy, so Application.OpenForms does not change
                // while it is enumerated.
                foreach (ErrorDialog error in Application.OpenForms.OfType<ErrorDialog>().ToArray())
                {
                    error.Close();
                }
            });
            // Deletes every SOVSAT export after OnPage returns, older ones included.
            foreach (string file in ExportedFiles())
            {
                File.Delete(file);
            }
        }
    }
}
