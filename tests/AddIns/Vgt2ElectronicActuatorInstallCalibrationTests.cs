using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 054, the VGT2 electronic actuator install and calibration (the part held the presenter: its
    /// model and page are written here), opened by the host example on a simulated ECM: Start runs
    /// the test operation on it, the technician confirms the procedure, which runs the operation
    /// again, and the status the ECM reports ends the step; Stop saves the log and IAC files.
    /// </summary>
    public class Vgt2ElectronicActuatorInstallCalibrationTests : IDisposable
    {
        private const string ViewProgId = "Torlalor.VGT2ElectronicActuatorInstallAndCalibrationView.1";
        private const string ModelProgId = "Torlalor.VGT2ElectronicActuatorInstallAndCalibrationModel.1";
        private const string Operation = "VGT2_ELECTRONIC_ACTUATOR_INSTALL_CALIBRATION";
        private const uint ActuatorFault = 0x00540001;
        private const string Inactive = "Test status Inactive. Test has not been initiated. Press Start Test button to initiate Test";
        private const string Installed = "Test status Installation Completed. Test completed successfully.";
        private const string Failed = "Test status Installation Failed. Test Failed. Check EAS board installation.";
        private const string Calibrated = "The test has completed successfully. Review the measured values for errors before cycling power to the engine.";

        // Where Stop saves the files: the log's folder is named with backslashes, so under Mono the
        // log is a file of that name beside it.
        private static readonly string LogFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        private static readonly string LogPrefix = @"Intelect\INSITE\Logs\10123456-";
        private static readonly string IacFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Torlalor_Inc\CIC\Export", "VGT2IAC.xml");

        public Vgt2ElectronicActuatorInstallCalibrationTests()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            File.Delete(IacFile);
            foreach (string log in Logs())
            {
                File.Delete(log);
            }
        }

        private static string[] Logs()
        {
            return Directory.GetFiles(LogFolder).Where(file => Path.GetFileName(file).StartsWith(LogPrefix, StringComparison.Ordinal)).ToArray();
        }

        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(300);
        }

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

        [Fact]
        public void HostOpensThePageWhichInstallsTheActuatorOnTheEcmAndStopSavesTheLogs()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal(Inactive, Status(page));

                Answer("OK");
                Click(page, "Start");
                Assert.True(PumpUntil(() => ControlRequests(device, Operation) == 2));
                Assert.True(PumpUntil(() => Find(page, "Start Test").Enabled));
                Assert.Equal(Installed, Status(page));
                C1FlexGrid results = FindGrid(page);
                Assert.Equal(new object[] { "Procedure", "Install" }, new[] { results[1, 0], results[1, 1] });
                Assert.Equal(new object[] { "Engine Serial Number", "10123456" }, new[] { results[3, 0], results[3, 1] });
                Assert.False(Find(page, "Install").Enabled);

                // The step ended on the ECM: Stop sends nothing, frees the procedure and saves the files.
                Click(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.True(Find(page, "Install").Enabled);
                Assert.Contains("Engine Serial Number,10123456", File.ReadAllText(Assert.Single(Logs())));
                Assert.Contains("Procedure=\"InstallSelected\"", File.ReadAllText(IacFile));
                Assert.Empty(CloseErrors());
            });
        }

        [Fact]
        public void ACancelledProcedureStopsTheTestAndAFailedOneIsRetried()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Cancelled, the test started on the ECM is stopped there.
                Answer("Cancel");
                Click(page, "Start");
                Assert.True(PumpUntil(() => ControlRequests(device, Operation) == 2));
                Assert.True(PumpUntil(() => Status(page) == Inactive));
                Click(page, "Stop");

                // A calibration the actuator fails; the retry runs it again.
                ((RadioButton)Find(page, "Calibrate")).Checked = true;
                device.DataManager.SetParameterValue(ActuatorFault, "1", null);
                Answer("OK");
                Click(page, "Start");
                Assert.True(PumpUntil(() => Status(page) == Failed && Find(page, "Start Test").Enabled));
                Click(page, "Stop");
                device.DataManager.SetParameterValue(ActuatorFault, "0", null);
                ((CheckBox)Find(page, "Retry")).Checked = true;
                Answer("OK");
                Click(page, "Start");
                Assert.True(PumpUntil(() => Status(page) == Calibrated));
                Assert.Equal(6, ControlRequests(device, Operation));
                Assert.Equal("5", device.DataManager.GetStringParameterValue(16832995));
            });
        }

        [Fact]
        public void AStartOnAConnectionThatIsLostIsRefusedAndReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                connection.Disconnect(false);
                Click(page, "Start");
                Assert.Equal(new[] { "FailedToReadTestStatusEnum" }, CloseErrors());
                Assert.Equal(0, ControlRequests(device, Operation));
            });
        }
    }
}
