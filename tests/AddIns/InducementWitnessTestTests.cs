using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors.Dialogs;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 109, the aftertreatment inducement witness test (contract only: its model, view and
    /// presenter are written here), opened by the host example on a simulated ECM: the page shows
    /// the inducement the ECM last witnessed and the response it reports, takes the test mode,
    /// time, inducement type and severity, and the host's Start and Stop run the test operation.
    /// </summary>
    public class InducementWitnessTestTests
    {
        private const string ViewProgId = "Torlalor.AftertreatmentInducementWitnessTestView.1";
        private const string ModelProgId = "Torlalor.AftertreatmentInducementWitnessTestModel.1";
        private const string Operation = "AFT_INDUCEMENT_WITNESS_TEST";
        private const uint TestStatus = 16827604;
        private const uint TestTimer = 16827629;
        private const string NotRunning = "The test is not running.";
        private const string ChooseInputs = "Choose the test mode, a test time up to the maximum test time and, for a manual test, the inducement type and severity.";

        private static string Status(Control page)
        {
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
        }

        private static void Choose(Form page, string name, int index)
        {
            ((ComboBox)page.Controls.Find(name, true)[0]).SelectedIndex = index;
        }

        private static void ChooseTime(Form page, int seconds)
        {
            ((DateTimePicker)page.Controls.Find("dtpTestTime", true)[0]).Value = DateTime.Today.AddSeconds(seconds);
        }

        [Fact]
        public void HostOpensThePageWhichRunsTheChosenInducementOnTheEcmUntilItsTimeRunsOut()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                Assert.Equal(NotRunning, Status(page));
                Assert.Equal("DEF Quality", Convert.ToString(grid[2, 1]));
                Assert.Equal("Least Severe", Convert.ToString(grid[3, 1]));

                // A manual test of DEF level at moderate severity, for 90 s.
                Choose(page, "cmbTestMode", 0);
                ChooseTime(page, 90);
                Choose(page, "cmbInducementType", 0);
                Choose(page, "cmbInducementSeverity", 1);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("Moderate severe inducement response active", Status(page));
                Assert.True(((IECMTestPageOperation2)page).IsTestActive());
                Assert.True(PumpUntil(() => Convert.ToString(grid[1, 1]) == "00:01:30" && Convert.ToString(grid[2, 1]) == "DEF Level" && Convert.ToString(grid[3, 1]) == "Moderate Severe"));

                // The ECM's timer runs out.
                device.DataManager.SetParameterValue(TestTimer, "0", null);
                device.DataManager.SetParameterValue(TestStatus, "6", null);
                Assert.True(PumpUntil(() => Status(page) == "The test time has expired."), Status(page));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());

                // A full test starts from the least severe response; Stop ends it.
                Choose(page, "cmbTestMode", 1);
                ChooseTime(page, 60);
                Click(page, "Start");
                Assert.Equal("Least severe inducement response active", Status(page));
                Click(page, "Stop");
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal(NotRunning, Status(page));
                Assert.Empty(Application.OpenForms.OfType<ErrorDialog>());
            });
        }

        [Fact]
        public void ATestTimeOverTheEcmsMaximumOrInputsMissingStartNothing()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Choose(page, "cmbTestMode", 1);
                Click(page, "Start");
                Assert.Equal(ChooseInputs, Status(page));

                // The sample ECM allows 600 s.
                ChooseTime(page, 601);
                Click(page, "Start");
                Assert.Equal(ChooseInputs, Status(page));
                Assert.Equal(0, ControlRequests(device, Operation));

                ChooseTime(page, 600);
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
            });
        }
    }
}
