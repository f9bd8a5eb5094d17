/*
 * Drives the DEF doser air valve override page through the host on a simulated ECM. Tests choose a
 * valve mode and click Start or Stop, then read the grid, the status box and the ECM's parameters.
 * ECM-side changes are made with SetEcmValue, which pumps long enough for the page's monitors to
 * pick them up. Progress is measured by counting the ECM's logged requests for the operation.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using ECMTESTAPILib;
using Nemesis;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 022, the AFT DEF doser air valve override test, opened by the host example on a simulated
    /// ECM: the valve mode chosen on the page reaches the ECM with the test operation, and the
    /// statuses the ECM reports are shown.
    /// </summary>
    public class DefDoserAirValveOverrideTestTests
    {
        private const string ViewProgId = "Torlalor.AftertreatmentDEFDoserAirValveOverrideTestView.1";
        private const string ModelProgId = "Torlalor.AftertreatmentDEFDoserAirValveOverrideTestModel.1";
        /// <summary>
        /// The operation name whose logged requests ControlRequests counts.
        /// </summary>
        private const string Operation = "AFT_DEF_DOSER_AIR_VALVE_OVERRIDE_TEST";
        /// <summary>
        /// The caption shared by the warning form that Warning looks up.
        /// </summary>
        private const string Title = "AFT DEF Doser Air Valve Override Test";
        /// <summary>
        /// ECM parameter tokens: Status is written by the tests, Mode is read to see which valve
        /// mode reached the ECM, and DefPressure is changed to move the monitor.
        /// </summary>
        private const uint Status = 2228226;
        private const uint Mode = 2228227;
        private const uint DefPressure = 16808328;

        private static string StatusText(Form page)
        {
            // The status text is the first child of the "Test Status" container.
            return Find(page, "Test Status").Controls[0].Text;
        }

        private static void Click(Form page, string button)
        {
            ((Button)Find(page, button)).PerformClick();
            Pump(500);
        }

        /// <summary>
        /// Pumps after choosing so a running test can send the new mode before the caller asserts.
        /// </summary>
        private static void Choose(Form page, string mode)
        {
            ((RadioButton)Find(page, mode)).Checked = true;
            Pump(500);
        }

        private static Form Warning()
        {
            // Returns null when no open form has the caption, which the priming assertion relies
            // on.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == Title);
        }

        private static void SetEcmValue(ProtocolSimDevice device, uint token, string value)
        {
            device.DataManager.SetParameterValue(token, value, null);
            // The two-second pump gives the page's monitors time to read the changed value.
            Pump(2000);
        }

        [Fact]
        public void HostOpensThePageWhichShowsTheEcmsValuesAndRunsTheTestWithTheChosenValveMode()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                C1FlexGrid grid = FindGrid(page);
                // Grid rows 2 and 3 hold DEF pressure and engine speed, each as name, value and
                // unit.
                Assert.Equal(new object[] { "DEF Pressure", "900", "kPa" }, new[] { grid[2, 0], grid[2, 1], grid[2, 2] });
                Assert.Equal(new object[] { "Engine Speed", "800", "rpm" }, new[] { grid[3, 0], grid[3, 1], grid[3, 2] });
                Assert.Equal("The test is not running.", StatusText(page));

                // Choosing a mode before Start sends nothing. Start then writes "2" for Partially
                // Opened, while "Opened" later writes "0" and the default writes "1".
                Choose(page, "Partially Opened");
                Assert.Equal(0, ControlRequests(device, Operation));
                Click(page, "Start");
                Assert.Equal(1, ControlRequests(device, Operation));
                Assert.Equal("2", device.DataManager.GetStringParameterValue(Mode));
                Assert.Equal("The test is active.", StatusText(page));
                Assert.True(((IECMTestPageOperation2)page).IsTestActive());

                // A new mode goes to the running test at once; a second Start sends nothing.
                Choose(page, "Opened");
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.Equal("0", device.DataManager.GetStringParameterValue(Mode));
                // A second Start while running leaves the count at 2.
                Click(page, "Start");
                Assert.Equal(2, ControlRequests(device, Operation));

                // The monitors follow the ECM while the test runs.
                SetEcmValue(device, DefPressure, "650");
                Assert.Equal("650", Convert.ToString(grid[2, 1]));

                // Stop adds one request; a second Stop adds none.
                Click(page, "Stop");
                Assert.Equal(3, ControlRequests(device, Operation));
                Assert.Equal("The test is not running.", StatusText(page));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
                Click(page, "Stop");
                Assert.Equal(3, ControlRequests(device, Operation));
            });
        }

        [Fact]
        public void TheEcmsStatusesAreShownWithTheWarningWhileItWaitsForTheEngineAndAnEndingStatusStopsTheTest()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                Click(page, "Start");
                Assert.Equal("1", device.DataManager.GetStringParameterValue(Mode));

                // Status "15" shows the engine wait text and opens the warning. "2" shows priming
                // and closes it. "14" ends the test.
                SetEcmValue(device, Status, "15");
                Assert.Equal("Waiting for the engine to run.", StatusText(page));
                Assert.NotNull(Warning());

                SetEcmValue(device, Status, "2");
                Assert.Equal("The DEF doser is priming.", StatusText(page));
                Assert.Null(Warning());

                SetEcmValue(device, Status, "14");
                // Carriage returns are stripped so the two-line text compares equal whichever line
                // ending the box uses.
                Assert.Equal("The test is complete." + "\n" + "Turn the key off and on again before the next test.", StatusText(page).Replace("\r", ""));
                // The count rises from 1 to 2 with no Stop clicked, so the ending status alone
                // makes the page send the operation again.
                Assert.Equal(2, ControlRequests(device, Operation));
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
            });
        }

        [Fact]
        public void AStartThatCannotReachTheEcmIsReportedAndTheTestDoesNotRun()
        {
            OnPage(ViewProgId, ModelProgId, (page, device, connection) =>
            {
                // Disconnecting before Start makes the start fail; Single requires exactly one
                // error dialog, found by its type name.
                connection.Disconnect(true);
                Click(page, "Start");
                Assert.False(((IECMTestPageOperation2)page).IsTestActive());
                Form error = Application.OpenForms.Cast<Form>().Single(form => form.GetType().Name == "ErrorDialog");
                Assert.Contains("StartOperationFailed", error.Controls[0].Text);
                error.Close();
            });
        }
    }
}
