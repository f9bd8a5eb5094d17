/*
 * Checks the dual fueling table override page against the simulated ECM through OnPage. StatusArea
 * finds the page's rich text box and strips carriage returns, so the expected text built by Shows
 * uses bare line feeds. The tests press Start and Stop and compare the status text with the count
 * of control requests on the device. Changing the feature type or status parameter moves the page
 * into other states, and a sample file without the operation makes the ECM refuse the start.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 075, dual fueling table override: the page shows the feature type and the override's status
    /// the simulated ECM reports, Start and Stop run the override's operation on the ECM, a start
    /// the ECM's state refuses sends nothing, and an operation the ECM does not take is reported.
    /// </summary>
    public class DualFuelingTableOverrideTests
    {
        private const string ViewProgId = "Torlalor.DualFuelingTableOverrideView.1";
        private const string ModelProgId = "Torlalor.DualFuelingTableOverrideModel.1";
        private const string Operation = "DUAL_FUELING_TABLE_OVERRIDE";
        /// <summary>
        /// Status value 3 written here shows as ECM Faults.
        /// </summary>
        private const uint Status = 0x00750001;
        /// <summary>
        /// Feature type values written here: 0 shows Off, 2 Prestart and 3 Both.
        /// </summary>
        private const uint FeatureType = 0x00750002;

        private static string StatusArea(Control parent)
        {
            RichTextBox status = FindStatus(parent);
            // Removing \r lets the comparison hold whether the box stores CRLF or LF line ends.
            return status.Text.Replace("\r", string.Empty);
        }

        private static RichTextBox FindStatus(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as RichTextBox ?? FindStatus(control)).FirstOrDefault(found => found != null);
        }

        private static string Shows(string type, string status)
        {
            // Shows("Off", "Inactive") gives the feature type line, a line feed and then the
            // override status line.
            return "Dual Fueling Table Feature Type: " + type + "\nDual Fueling Table Override Status: " + status;
        }

        private static void Press(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        [Fact]
        public void PageShowsTheEcmStatusAndStartAndStopRunTheOverrideOnTheEcm()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Assert.Equal("Dual Fueling Table Override", page.Text);
                Assert.NotNull(Find(page, "Instructions"));
                Assert.Equal(Shows("Periodic", "Inactive"), StatusArea(page));

                Press(page, "Start");
                // Each accepted Start or Stop adds one request for the operation, so the count
                // goes 1, 2, then 3.
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal(Shows("Periodic", "Active"), StatusArea(page));
                Press(page, "Stop");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal(Shows("Periodic", "Inactive"), StatusArea(page));

                // The ECM ends a running override: the page follows it and offers Start again.
                device.DataManager.SetParameterValue(FeatureType, "3", null);
                Press(page, "Start");
                device.DataManager.SetParameterValue(Status, "3", null);
                // The wait also needs Find to return the Start button, so the page offering Start
                // again is part of the condition.
                Assert.True(PumpUntil(() => StatusArea(page) == Shows("Both", "ECM Faults") && Find(page, "Start") != null));
                Assert.Equal(3, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void AStartIsRefusedWhileTheFeatureIsOffOrTheEcmReportsFaults()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                device.DataManager.SetParameterValue(FeatureType, "0", null);
                Press(page, "Start");
                // StartsWith is used because the refusal adds its explanation after the two status
                // lines.
                Assert.StartsWith(Shows("Off", "Inactive") + "\nThe override cannot start", StatusArea(page));

                device.DataManager.SetParameterValue(FeatureType, "2", null);
                device.DataManager.SetParameterValue(Status, "3", null);
                Press(page, "Start");
                Assert.StartsWith(Shows("Prestart", "ECM Faults") + "\nThe override cannot start", StatusArea(page));
                // Neither refused start sent a request.
                Assert.Equal(0, ControlRequests(device, Operation));
                Assert.NotNull(Find(page, "Start"));
            });
        }

        [Fact]
        public void AStartTheEcmDoesNotTakeIsReported()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                string cbf = Path.GetTempFileName();
                try
                {
                    string[] sample = File.ReadAllLines(Path.Combine(UpdateManagerTests.RepositoryRoot(), "170_NemesisCore", "data", "Sample.cbf"));
                    // Without the operation's line the ECM does not take the start.
                    File.WriteAllLines(cbf, sample.Where(line => !line.StartsWith("OPERATION;" + Operation + ";", StringComparison.Ordinal)));
                    device.DataManager.LoadCbfFile(cbf);
                    Press(page, "Start");
                    // Single requires exactly one error dialog to be open.
                    ErrorDialog error = Application.OpenForms.OfType<ErrorDialog>().Single();
                    Assert.Equal("The ECM did not start the override.", error.Controls["lblMessage"].Text);
                    error.Close();
                    // The status stays Inactive because the ECM did not take the start.
                    Assert.Equal(Shows("Periodic", "Inactive"), StatusArea(page));
                    Assert.NotNull(Find(page, "Start"));
                }
                finally
                {
                    // The finally removes the file even when an assertion above fails.
                    File.Delete(cbf);
                }
            });
        }
    }
}
